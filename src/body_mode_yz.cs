using UnityEngine;

public class body_mode_yz : MonoBehaviour
{
    public GameObject m_root;
    public GameObject m_point;
    public GameObject m_body;
    public BoxCollider m_box_collider;

    string m_name = "body_mode_yz";
    int m_index = 0;
    bool m_start = false;
    Vector3 m_pos = Vector3.zero;
    control_data m_control_data = new control_data();

    /// <summary>
    /// 重置
    /// </summary>
    public void actReset(bool isPlay)
    {
        m_point.transform.localPosition = Vector3.zero;
        m_start = isPlay;
        m_index = 0;
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void actStop()
    {
        m_start = false;
        m_index = 0;
    }
    /// <summary>
    /// 暂停
    /// </summary>
    public void actPause()
    {
        m_start = false;
    }
    /// <summary>
    /// 继续
    /// </summary>
    public void actContinue()
    {
        m_start = true;
    }
    /// <summary>
    /// 初始化脚本数据
    /// </summary>
    public void initActData()
    {
        m_control_data.clear();
        actReset(false);
    }

    /// <summary>
    /// 写数据
    /// </summary>
    /// <param name="path"></param>
    public void writeData(string path)
    {
        m_control_data.save(path);
        m_index = 0;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="path"></param>
    public void loadData(string path)
    {
        m_control_data.load(path);
        m_index = 0;
    }

    void update_body()
    {
        // Eases toward the control point at 5 per second, so one touch makes a smooth turn instead
        // of a jump.
        m_pos += (m_point.transform.localPosition - m_pos) * Time.deltaTime * 5f;
        Vector3 ang = m_body.transform.localEulerAngles;
        // x drives y rotation at three times and y drives z rotation at six times a second (one
        // tenth and one fifth a frame at 30 frames a second), so turning is gentler than tilting.
        ang.y += m_pos.x * Time.deltaTime * 3f;
        ang.z += m_pos.y * Time.deltaTime * 6f;        
        m_body.transform.localEulerAngles = ang;
    }
    void FixedUpdate()
    {
        if (!m_start)
            return;
        bool edit = false;

        // Touches are taken only while the collider is active; when it is hidden the stored track
        // plays.
        if (m_box_collider.gameObject.activeSelf)
        {
            for (int i = 0; i < 2; i++)
            {
                // Up to two pointers are checked; the first one hitting the collider within 2
                // units is recorded for this step.
                if (sys._instance.get_mouse_button(i))
                {
                    Vector3 pos = m_root.transform.position;
                    Ray ray = UICamera.currentCamera.ScreenPointToRay(sys._instance.get_mouse_position(i));
                    RaycastHit hit_info;

                    if (m_box_collider.Raycast(ray, out hit_info, 2f))
                    {
                        // 获取局部坐标
                        pos = m_root.transform.InverseTransformPoint(hit_info.point);
                        m_point.transform.localPosition = pos;
                        // save local pos
                        m_control_data.set_value(m_index, pos);
                        edit = true;
                        break;
                    }
                }
            }
        }

        if (!edit)
        {
            // Steps without input play back the stored sample at the same index, keeping recording
            // and playback in step.
            m_point.transform.localPosition = m_control_data.get_value(m_index);

        }

        m_index++;
    }
    void LateUpdate()
    {
        update_body();
    }

}
