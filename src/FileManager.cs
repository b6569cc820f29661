using System.IO;
using UnityEngine;

/// <summary>
/// The file panels: save dialog and folder. The files of a type are kept in their own folder
/// under Application.persistentDataPath.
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

    public string getFolder(eFileType type)
    {
        string path = Path.Combine(Application.persistentDataPath, type.ToString());
        Directory.CreateDirectory(path);
        return path;
    }
}
