/// <summary>
/// Shop kinds: NULL is 0, then SHOP, MAKEUP and Mystrcal count up as 1, 2 and 3.
/// </summary>
public enum eShopType
{
    NULL = 0,
    SHOP,
    MAKEUP,
    Mystrcal,
}
