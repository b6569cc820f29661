using UnityEngine;

/// <summary>
/// The share and import panels of a code.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager _instance;

    void Awake()
    {
        _instance = this;
    }

    public void openSharePanel(eFileType type, GameObject callTarget)
    {
    }

    public void openImportPanel(eFileType type, GameObject callTarget)
    {
    }
}
