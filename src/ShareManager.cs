using UnityEngine;

/// <summary>
/// The share and import panels of a code: "share" shows the current code on its label "code";
/// "import" takes one in its field "input" and "bt_ok" imports it. "bt_close" closes either. The
/// caller's page is hidden while a panel is up.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager _instance;

    private GameObject m_callTarget;

    void Awake()
    {
        _instance = this;
    }

    public void openSharePanel(eFileType type, GameObject callTarget)
    {
        open(callTarget);
        transform.Find("share/code").GetComponent<UILabel>().text = MakeupPage._instance.getMakeupData();
        transform.Find("share").gameObject.SetActive(true);
    }

    public void openImportPanel(eFileType type, GameObject callTarget)
    {
        open(callTarget);
        transform.Find("import/input").GetComponent<UILabel>().text = string.Empty;
        transform.Find("import").gameObject.SetActive(true);
    }

    void open(GameObject callTarget)
    {
        m_callTarget = callTarget;
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(false);
        }
    }

    /// <summary>
    /// A refused code keeps the import panel up.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.name == "bt_ok")
        {
            if (MakeupPage._instance.loadMakeupData(transform.Find("import/input").GetComponent<UILabel>().text))
            {
                close();
            }
        }
        else if (obj.name == "bt_close")
        {
            close();
        }
    }

    void close()
    {
        transform.Find("share").gameObject.SetActive(false);
        transform.Find("import").gameObject.SetActive(false);
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(true);
        }
    }
}
