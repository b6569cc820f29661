/// <summary>
/// One value per HoldingPageManager page field, named the same.
/// </summary>
public enum HoldingPopup
{
    select,
    memories,
    album,
    showroom,
    gift,
}
