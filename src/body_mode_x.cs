using UnityEngine;

public class body_mode_x : MonoBehaviour
{
    public GameObject m_root;
    public GameObject m_point;
    public GameObject m_body;
    public BoxCollider m_box_collider;

    string m_name = "body_mode_x";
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
        // Clearing the recording before resetting means playback starts from empty data rather
        // than an older take.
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
        // Eases the smoothed position toward the control point at a rate of 5 per second, removing
        // jitter from touches.
        m_pos += (m_point.transform.localPosition - m_pos) * Time.deltaTime * 5f;
        Vector3 ang = m_body.transform.localEulerAngles;
        // Tilts around x by six times the smoothed x offset a second (one fifth a frame at 30 frames
        // a second), so a held offset keeps rotating the body.
        ang.x -= m_pos.x * Time.deltaTime * 6f;        
        m_body.transform.localEulerAngles = ang;
    }
    void FixedUpdate()
    {
        if (!m_start)
            return;
        bool edit = false;

        // Recording is possible only while the touch area is active; otherwise the stored track
        // plays back.
        if (m_box_collider.gameObject.activeSelf)
        {
            for (int i = 0; i < 2; i++)
            {
                // Checks two pointers; the first whose ray hits the collider within 2 units is
                // recorded and the second is skipped.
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
            // Frames without a touch replay the stored value for this step, so recording and
            // playback share one index per fixed step.
            m_point.transform.localPosition = m_control_data.get_value(m_index);

        }

        // The index advances every fixed step, so the same data replays at the same physics rate
        // it was recorded at.
        m_index++;
    }
    void LateUpdate()
    {
        update_body();
    }

}
