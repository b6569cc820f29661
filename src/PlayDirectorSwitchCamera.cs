/*
 * Listens on the message center and switches which child camera rig is active.
 * "Switching_Scene_Camera" turns off every child, turns on the one whose name matches, and makes
 * that child's "Camera" the photo camera. "Switching_Player_Camera" moves m_player under the named
 * child and, after half a second, sets its target position and angle from optional "x,y,z"
 * strings. It registers with the message center in Start and unregisters in OnDestroy.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

public class PlayDirectorSwitchCamera : MonoBehaviour, IMessage
{
    public GameObject m_player;
    private List<Transform> m_Cameras = new List<Transform>();

    private void Awake()
    {
        // Collects only direct children, once; their names are the keys that messages use.
        foreach (Transform child in transform)
            m_Cameras.Add(child);
    }

    private void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    private void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    private void SwitchingCamera(object _name)
    {
        // All rigs are turned off first, so an unknown name leaves none active and the photo
        // camera reference unchanged.
        foreach (Transform child in m_Cameras)
            child.gameObject.SetActive(false);

        Transform chosen = m_Cameras.Find(x => x.name == _name.ToString());
        if (chosen != null)
        {
            chosen.gameObject.SetActive(true);
            // Requires a child named "Camera" with a Camera component under the chosen rig.
            CharacterCameraCtrl._instance.m_PhotoCamera = chosen.transform.Find("Camera").GetComponent<Camera>();
        }
    }

    private void SwitchingCamera(object _name, object _position, object _angle)//切换动作镜头时有位置和角度的情况
    {
        // Unlike the one-argument overload, this does not turn any rig on or off.
        Transform chosen = m_Cameras.Find(x => x.name == _name.ToString());
        // m_player is activated even when no rig matches the name.
        m_player.SetActive(true);

        if (chosen != null)
        {
            // SetParent keeps the world position by default, so the player stays in place until
            // the delayed targets apply.
            m_player.transform.SetParent(chosen);
            if (_position != null)
            {
                // Position and angle are applied after 0.5 s. Each is a "x,y,z" string read with
                // float.Parse in the invariant culture, so the decimal separator is always '.'.
                StartCoroutine(ManagerCtrl._instance.DelayFunc(0.5f,() =>
                {
                    string[] pos = ((string)_position).Split(',');
                    m_player.GetComponent<unit>().m_target_pos = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
                }));
            }
            if (_angle != null)
            {
                StartCoroutine(ManagerCtrl._instance.DelayFunc(0.5f, () =>
                {
                    string[] ang = ((string)_angle).Split(',');
                    // The three values are Euler angles in degrees.
                    m_player.GetComponent<unit>().m_target_angle = Quaternion.Euler(new Vector3(float.Parse(ang[0], CultureInfo.InvariantCulture), float.Parse(ang[1], CultureInfo.InvariantCulture), float.Parse(ang[2], CultureInfo.InvariantCulture)));
                }));
            }
        }
    }

    void IMessage.message(s_message message)
    {
        // Each message carries the rig name first. For player switches, the position and angle
        // strings are optional second and third entries, passed as null when absent.
        if (message.m_type == "Switching_Scene_Camera")
        {
            SwitchingCamera(message.m_string[0]);
        }
        else if(message.m_type == "Switching_Player_Camera")
        {
            SwitchingCamera(message.m_string[0],
                message.m_string.Count > 1 ? message.m_string[1] : null,
                message.m_string.Count > 2 ? message.m_string[2] : null);
        }
    }

    /// <summary>
    /// Network messages are ignored.
    /// </summary>
    void IMessage.net_message(s_net_message message)
    {
    }
}
