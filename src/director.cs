using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scenes ("group,scene"): each step of the scene in txt/scene.txt (group, scene, delay,
/// type, args split by "|") is posted to the message centre at its delay. Holds the scene's units;
/// the character "girl01" is made in Awake, with the root "temp" for the scenes' temporary props.
/// </summary>
public class director : MonoBehaviour, IMessage
{
    public static director _instance;

    public string m_scene;

    dbc m_steps = new dbc();
    Dictionary<string, GameObject> m_units = new Dictionary<string, GameObject>();
    Transform m_temp;

    void Awake()
    {
        _instance = this;
        GameObject girl = new GameObject();
        girl.name = "girl01";
        girl.transform.SetParent(transform);
        girl.AddComponent<unit>();
        girl.AddComponent<face>();
        girl.AddComponent<edit_face>();
        m_units[girl.name] = girl;
        m_temp = new GameObject("temp").transform;
        m_temp.SetParent(transform);
        m_steps.load_txt("scene", 0);
    }

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    public GameObject get_unit(string name)
    {
        return m_units[name];
    }

    /// <summary>
    /// A new scene takes the place of the current one; steps of the old one still waiting are
    /// posted all the same, so a scene's step that hands the view back is not lost. A scene with
    /// no steps is an animation only.
    /// </summary>
    public void play_director(string key)
    {
        Debug.Log("director: " + key);
        m_scene = key;
        for (int i = 0; i < m_steps.get_y(); i++)
        {
            if (m_steps.get(0, i) + "," + m_steps.get(1, i) == key)
            {
                StartCoroutine(play_step(i));
            }
        }
    }

    IEnumerator play_step(int row)
    {
        yield return new WaitForSeconds(float.Parse(m_steps.get(2, row)));
        s_message message = new s_message();
        message.m_type = m_steps.get(3, row);
        if (m_steps.get(4, row) != string.Empty)
        {
            message.m_string.AddRange(m_steps.get(4, row).Split('|'));
        }
        cmessage_center._instance.add_message(message);
    }

    public void girl01PlayStandby()
    {
        play_director("game,standby");
    }

    public void remove_TempObject()
    {
        foreach (Transform item in m_temp)
        {
            Destroy(item.gameObject);
        }
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "play_director")
        {
            play_director(message.m_string[0] + "," + message.m_string[1]);
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }
}
