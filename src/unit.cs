using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character's parts and makeup, and where it stands.
/// </summary>
public class unit : MonoBehaviour, IMessage
{
    public Vector3 m_target_pos;
    public Quaternion m_target_angle;

    public Dictionary<string, int> m_parts = new Dictionary<string, int>();
    public string m_lip_gloss;
    public string m_eye_brow;
    public string m_eye_shadow;

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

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

    /// <summary>
    /// "use_item": a lip gloss, eyebrow or eye shadow is put on (the lenses go through sys.use_item alone).
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (message.m_type == "use_item")
        {
            s_t_item item = (s_t_item)message.m_object[0];
            if (item.type == 15)
            {
                setLipGloss(item.res);
            }
            else if (item.type == 16)
            {
                setEyeBrow(item.res);
            }
            else if (item.type == 17)
            {
                setEyeShadow(item.res);
            }
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }
}
