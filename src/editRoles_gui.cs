using UnityEngine;

/// <summary>
/// The face sliders page: under "root" a slider "slider" + index for each face value of the
/// character, its label showing the value, and the button "bt_close". Moving a slider calls
/// setEditValue with "index value". The caller's page is hidden while it is up.
/// </summary>
public class editRoles_gui : MonoBehaviour
{
    private GameObject m_callTarget;

    edit_face face()
    {
        return director._instance.get_unit("girl01").GetComponent<edit_face>();
    }

    public void openEditRoles(GameObject callTarget)
    {
        m_callTarget = callTarget;
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(false);
        }
        foreach (var pair in face().m_dicEditValue)
        {
            transform.Find("root/slider" + pair.Key).GetComponent<UILabel>().text = pair.Value.ToString();
        }
        gameObject.SetActive(true);
    }

    public void setEditValue(string value)
    {
        string[] arr = value.Split(' ');
        int index = int.Parse(arr[0]);
        edit_face tFace = face();
        tFace.m_dicEditValue[index] = float.Parse(arr[1]);
        tFace.update_face();
        transform.Find("root/slider" + index).GetComponent<UILabel>().text = tFace.m_dicEditValue[index].ToString();
    }

    void click(GameObject obj)
    {
        if (obj.name == "bt_close")
        {
            gameObject.SetActive(false);
            if (m_callTarget != null)
            {
                m_callTarget.SetActive(true);
            }
        }
    }
}
