/// <summary>
/// Kinds of saved file; save_file passes its only member, MAKEUP, to getFolder.
/// </summary>
public enum eFileType
{
    MAKEUP,
}
