/*
 * Steers a head's look-at target from a point on a touch pad, recording or replaying that point
 * once per physics step. While started, FixedUpdate stores the local ray hit of the first pressed
 * button, 0 then 1, at the current index, or otherwise replays the stored value; the index
 * advances every step. LateUpdate eases a smoothed copy toward the point and scales it onto the
 * look-at target.
 */
using UnityEngine;

public class head_mode : MonoBehaviour
{
    public GameObject m_root;
    public GameObject m_point;
    public GameObject m_head_lookat;
    public BoxCollider m_box_collider;

    string m_name = "head_mode";
    int m_index = 0;
    bool m_start = false;
    Vector3 m_pos = Vector3.zero;
    /// <summary>
    /// Per-step recorded points; save, load, reset and stop all rewind m_index so playback restarts
    /// at step zero.
    /// </summary>
    control_data m_control_data = new control_data();

    /// <summary>
    /// 重置
    /// </summary>
    public void actReset(bool isPlay)
    {
        // The look-at target is zeroed together with the point and the eased position so the head
        // starts facing forward.
        m_head_lookat.transform.localPosition = Vector3.zero;
        m_point.transform.localPosition = Vector3.zero;
        m_pos = Vector3.zero;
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

    void update_head()
    {
        // Closes a deltaTime*10 fraction of the gap each frame, about one sixth at 60 frames a
        // second; above 0.1 s a frame the step passes the point.
        m_pos += (m_point.transform.localPosition - m_pos) * Time.deltaTime * 10f;
        Vector3 target = m_head_lookat.transform.localPosition;
        // Dividing by 300 turns a settled pad x of 150 into a target x of 0.5; z keeps its value.
        target.x = m_pos.x / 300f;
        target.y = m_pos.y / 300f;        
        m_head_lookat.transform.localPosition = target;
    }
    void FixedUpdate()
    {
        if (!m_start)
            return;
        bool edit = false;

        if (m_box_collider.gameObject.activeSelf)
        {
            for (int i = 0; i < 2; i++)
            {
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
                        // The first button whose ray hits wins, so button 1 is not tested once
                        // button 0 hits.
                        break;
                    }
                }
            }
        }

        if (!edit)
        {
            m_point.transform.localPosition = m_control_data.get_value(m_index);

        }

        m_index++;
    }
    /// <summary>
    /// Runs after every Update in the frame, so the target follows this frame's point.
    /// </summary>
    void LateUpdate()
    {
        update_head();
    }

}
