using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character's parts and makeup, and where it stands.
/// </summary>
public class unit : MonoBehaviour
{
    public Vector3 m_target_pos;
    public Quaternion m_target_angle;

    public Dictionary<string, int> m_parts = new Dictionary<string, int>();
    public string m_lip_gloss;
    public string m_eye_brow;
    public string m_eye_shadow;

    public void change_part(string part, int index)
    {
        m_parts[part] = index;
        Debug.Log(name + ": part " + part + " " + index);
    }

    public void setLipGloss(string res)
    {
        m_lip_gloss = res;
        Debug.Log(name + ": lip gloss " + res);
    }

    public void setEyeBrow(string res)
    {
        m_eye_brow = res;
        Debug.Log(name + ": eyebrow " + res);
    }

    public void setEyeShadow(string res)
    {
        m_eye_shadow = res;
        Debug.Log(name + ": eye shadow " + res);
    }
}
