/*
 * Holds camera references and preset poses for the character view. SetCameraPos and ReSetCameraPos
 * save and restore this transform's local position. moveCamForTarot sets fixed poses for this
 * transform and for the child camera m_cam. resetCam and MoveCamForMakeup shift m_cam by the same
 * offset in opposite directions and set the same fixed rotation.
 */
using UnityEngine;

/// <summary>
/// 实现缩放、旋转、移动
/// </summary>
public class CharacterCameraCtrl : MonoBehaviour
{
    public static CharacterCameraCtrl _instance = null;

    public Camera m_PhotoCamera;
    public GameObject m_cam;

    private Vector3 ResetPos;
    public Vector3 m_angle = Vector3.zero;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    private void OnDestroy()
    {
        if (_instance == this)
        {
            // When the registered instance is destroyed it clears the static reference, so a later
            // instance can register.
            Destroy(gameObject);
            _instance = null;
        }
        StopAllCoroutines();
    }

    /// <summary>
    /// 记录现在相机位置。
    /// </summary>
    public void SetCameraPos()
    {
        // Only one position is stored and each call overwrites it. Restoring before any save sets
        // the position to zero.
        ResetPos = transform.localPosition;
    }

    /// <summary>
    /// 将相机摄像机设置成记录的位置。
    /// </summary>
    public void ReSetCameraPos()
    {
        transform.localPosition = ResetPos;
    }

    public void resetCam()//重置相机位置
    {
        // Adds the offset that MoveCamForMakeup subtracts, so a makeup move followed by this call
        // returns m_cam to its earlier local position. The rotation is set in world space.
        m_cam.transform.localPosition = (m_cam.transform.localPosition += new Vector3(0.055f, -0.06f, 0.504f));
        m_cam.transform.eulerAngles = new Vector3(17.02219f, -175.5533f, 0f);
    }

    public void moveCamForTarot()
    {
        transform.localPosition = new Vector3(0f, 1.462f, 0.001f);
        // Also records the zero rotation in m_angle.
        transform.eulerAngles = m_angle = new Vector3(0f, 0f, 0f);

        m_cam.transform.localPosition = new Vector3(0f, 0f, 1.15f);
        m_cam.transform.eulerAngles = new Vector3(21.86f, 180f, 0f);
    }

    public void MoveCamForMakeup()//给化妆用的
    {
        m_cam.transform.localPosition = (m_cam.transform.localPosition -= new Vector3(0.055f, -0.06f, 0.504f));
        m_cam.transform.eulerAngles = new Vector3(17.02219f, -175.5533f, 0f);
    }

}
