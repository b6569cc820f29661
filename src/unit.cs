using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character's parts and makeup, and where it stands. Wears an item's res ("hair13": part
/// "hair", style 13) on "Autonomy_item_part", the saved outfit (the "sz_" slots of the clothes) on
/// "Reset_Dress"; "stop_Undate_Dress" holds the outfit until "start_Undate_Dress".
/// </summary>
public class unit : MonoBehaviour, IMessage
{
    static readonly int[] m_clothesTypes = { 1, 3, 5, 6, 10, 40, 50 };

    public Vector3 m_target_pos;
    public Quaternion m_target_angle;

    public Dictionary<string, int> m_parts = new Dictionary<string, int>();
    public string m_lip_gloss;
    public string m_eye_brow;
    public string m_eye_shadow;
    public bool m_updateDress = true;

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

    void wear(string res)
    {
        string part = res.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        change_part(part, int.Parse(res.Substring(part.Length)));
    }

    /// <summary>
    /// The dress messages, and "use_item": a lip gloss, eyebrow or eye shadow is put on (the lenses
    /// go through sys.use_item alone).
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (message.m_type == "start_Undate_Dress" || message.m_type == "stop_Undate_Dress")
        {
            m_updateDress = message.m_type == "start_Undate_Dress";
        }
        else if (message.m_type == "Autonomy_item_part" && m_updateDress)
        {
            wear(message.m_string[0].ToString());
        }
        else if (message.m_type == "Reset_Dress" && m_updateDress)
        {
            foreach (int type in m_clothesTypes)
            {
                if (game_player._instance.has_value("sz_" + type))
                {
                    wear(game_data._instance.get_t_item(game_player._instance.get_value_int("sz_" + type)).res);
                }
            }
        }
        else if (message.m_type == "use_item")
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
