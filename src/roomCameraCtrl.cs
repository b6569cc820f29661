/*
 * Drives the room camera picker: it opens a panel that marks the world camera's position on a UI
 * map and switches cameras by button name. OpenGUI hides the calling button, shows the panel and
 * places the marker from main_cam's local x and z. OnClick either asks CameraManager to select the
 * main camera, or, for close or any other button, restores the training main GUI and the calling
 * button. For any button other than close and main_cam, the button's name is passed on as the
 * camera to select. OpenGUI relies on Start having set main_cam.
 */
using UnityEngine;

public class RoomCameraCtrl : MonoBehaviour, IMessage
{
    public GameObject m_gui;
    public CameraManager camera;
    GameObject m_callTarget = null;//打开该界面的按钮

    public static RoomCameraCtrl _instance;
    void Awake()
    {
        // A second instance removes only this component, not its game object.
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;
    }
    Transform main_cam;//世界
    public Transform mainCa_Pos;//UI上
    public float value;
    void Start()
    {
        cmessage_center._instance.add_handle(this);

        // Sets the scale between the camera's world position and the marker's position on the map
        // panel.
        value = 28;
        // main_cam is found under the CameraManager's transform and must exist before OpenGUI
        // runs.
        main_cam = camera.transform.Find("main_cam");
    }
    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    void OnClick(GameObject obj)
    {
        // Closing or picking a room returns to the training main GUI and shows the calling button
        // again; choosing main_cam keeps the picker open.
        if (obj.name == "close")
        {
            TrainMainPage._instance.m_gui.SetActive(true);
            m_gui.SetActive(false);
            if (m_callTarget != null)
            {
                m_callTarget.SetActive(true);
                m_callTarget = null;
            }
        }
        else if (obj.name == "main_cam")
        {

            StartCoroutine(camera.SelectMainCamera());
        }
        else
        {
            TrainMainPage._instance.m_gui.SetActive(true);
            m_gui.SetActive(false);
            if (m_callTarget != null)
            {
                m_callTarget.SetActive(true);
                m_callTarget = null;
            }
            // The clicked button's name is the camera id passed to SelectCamera.
            StartCoroutine(camera.SelectCamera(obj.name));
        }
    }


    #region im

    public GameObject OpenGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            // The caller is hidden while the picker is open and shown again when the picker
            // closes.
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_gui.SetActive(true);

        //根据 main_cam 坐标的 X,Z 轴乘以一定比例 算出 main_cam 在UI界面上的位置
        float x = main_cam.localPosition.x * -value;
        // Both axes are negated and scaled: main_cam at local x 2, z -1 puts the marker at (-56,
        // 28).
        float z = main_cam.localPosition.z * -value;
        mainCa_Pos.localPosition = new Vector3(x, z, 0);
        return m_gui;
    }

    public void message(s_message message)
    {

    }
    public  void net_message(s_net_message message)
    {

    }
    #endregion
}
