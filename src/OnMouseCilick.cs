using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls m_MethodName on m_DelegateTarget when a collider named "ball" is hit by a click or touch.
/// </summary>
public class OnMouseCilick : MonoBehaviour
{
    public MonoBehaviour m_DelegateTarget;

    public string m_MethodName;

    int m_fingerCount;

    List<EventDelegate> m_list = new List<EventDelegate>();

    // Use this for initialization
    void Start()
    {
        //这是角色专用
        EventDelegate tEvent = new EventDelegate();
        tEvent.target = m_DelegateTarget;
        tEvent.methodName = m_MethodName;
        m_list.Add(tEvent);
    }

    // Update is called once per frame
    void Update()
    {
        Ray tMouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (isClick() && Physics.Raycast(tMouseRay, out hitInfo))
        {
            Debug.Log(hitInfo.collider.name);
            if (hitInfo.collider.name == "ball")
            {
                EventDelegate.Execute(m_list);
                sys._instance.stop_sound();
            }
        }

        // Store the touch count after the check, so isClick can see fingers lifted since the last
        // frame.
        m_fingerCount = Input.touchCount;
    }

    /// <summary>
    /// The Windows editor counts a held mouse button, so it fires every frame. The desktop player
    /// fires once, on the frame the mouse button is released; other platforms on the frame a
    /// finger lifts.
    /// </summary>
    bool isClick()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButton(0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            return Input.GetMouseButtonUp(0);
        }
        else
        {
            return Input.touchCount < m_fingerCount;
        }
    }
}
