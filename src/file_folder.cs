using System.IO;
using UnityEngine;

/// <summary>
/// The folder panel of saved files: a cell under "root" for each file, named and labelled after
/// it, and the button "bt_close". Choosing a cell loads its look. The caller's page is hidden
/// while it is up.
/// </summary>
public class file_folder : MonoBehaviour
{
    public GameObject m_file_res;
    public float m_offsetY = -80f;

    private eFileType m_type;
    private GameObject m_callTarget;

    public void openFileFolder(eFileType type, GameObject callTarget)
    {
        m_type = type;
        m_callTarget = callTarget;
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(false);
        }
        GameObject root = transform.Find("root").gameObject;
        sys._instance.remove_child(root);
        string[] files = Directory.GetFiles(FileManager._instance.getFolder(type));
        System.Array.Sort(files);
        for (int i = 0; i < files.Length; i++)
        {
            GameObject cell = Instantiate(m_file_res);
            cell.name = Path.GetFileName(files[i]);
            cell.transform.parent = root.transform;
            cell.transform.localPosition = new Vector3(0, m_offsetY * i, 0);
            cell.transform.Find("Label").GetComponent<UILabel>().text = cell.name;
            cell.SetActive(true);
        }
        gameObject.SetActive(true);
    }

    void click(GameObject obj)
    {
        if (obj.name == "bt_close")
        {
            close();
        }
        else if (obj.transform.parent == transform.Find("root"))
        {
            close();
            MakeupPage._instance.loadMakeupData(File.ReadAllText(Path.Combine(FileManager._instance.getFolder(m_type), obj.name)));
        }
    }

    void close()
    {
        gameObject.SetActive(false);
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(true);
        }
    }
}
