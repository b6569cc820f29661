using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character's face-shape sliders, kept in PlayerPrefs "editRoles" + index. There are eleven,
/// "Face00".."Face10" in a share code, as its two-digit names call for.
/// </summary>
public class edit_face : MonoBehaviour
{
    public int m_count = 11;
    public Dictionary<int, float> m_dicEditValue = new Dictionary<int, float>();

    void Awake()
    {
        for (int i = 0; i < m_count; i++)
        {
            m_dicEditValue[i] = PlayerPrefs.GetFloat("editRoles" + i, 0f);
        }
    }

    /// <summary>
    /// Applies the slider values to the face and keeps them.
    /// </summary>
    public void update_face()
    {
        for (int i = 0; i < m_dicEditValue.Count; i++)
        {
            PlayerPrefs.SetFloat("editRoles" + i, m_dicEditValue[i]);
        }
        Debug.Log(name + ": face " + string.Join(" ", m_dicEditValue.Values));
    }
}
