using UnityEngine;

/// <summary>
/// The folder panel of saved files.
/// </summary>
public class file_folder : MonoBehaviour
{
    public void openFileFolder(eFileType type, GameObject callTarget)
    {
    }
}
