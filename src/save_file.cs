using System.IO;
using UnityEngine;

/// <summary>
/// The save dialog of a look: the child "dialog" with the name field "name" and the buttons
/// "bt_ok" and "bt_close". The caller's page is hidden while it is up.
/// </summary>
public class save_file : MonoBehaviour
{
    public static save_file _instance;

    private GameObject m_callTarget;

    void Awake()
    {
        _instance = this;
    }

    public void openMakeupDialog(GameObject callTarget)
    {
        m_callTarget = callTarget;
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(false);
        }
        transform.Find("dialog/name").GetComponent<UILabel>().text = string.Empty;
        transform.Find("dialog").gameObject.SetActive(true);
    }

    /// <summary>
    /// bt_ok saves the current share code as a file named after the look; a blank name saves nothing.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.name == "bt_ok")
        {
            string name = transform.Find("dialog/name").GetComponent<UILabel>().text;
            if (name == string.Empty)
            {
                return;
            }
            File.WriteAllText(Path.Combine(FileManager._instance.getFolder(eFileType.MAKEUP), name), MakeupPage._instance.getMakeupData());
            close();
        }
        else if (obj.name == "bt_close")
        {
            close();
        }
    }

    void close()
    {
        transform.Find("dialog").gameObject.SetActive(false);
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(true);
        }
    }
}
