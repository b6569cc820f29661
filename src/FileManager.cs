using UnityEngine;

/// <summary>
/// The file panels: save dialog and folder.
/// </summary>
public class FileManager : MonoBehaviour
{
    public static FileManager _instance;
    public save_file m_save;
    public file_folder m_folder;

    void Awake()
    {
        _instance = this;
    }
}
