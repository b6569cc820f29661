/*
 * Drives a face expression from a point on a touch pad, recording or replaying that point once per
 * physics step. While started, FixedUpdate stores the local ray hit on the box collider at the
 * current index while button 0 hits it, and otherwise moves the point to the stored value; the
 * index advances every step. Update then enlarges the face marker nearest the point and passes its
 * index and a closeness weight to m_face.
 */
using UnityEngine;
using System.Collections.Generic;

public class face_mode : MonoBehaviour
{
    public GameObject m_root;
    public GameObject m_point;
    public face m_face;
    public BoxCollider m_box_collider;

    int m_index = 0;
    bool m_start = false;
    public static face_mode m_instance;
    /// <summary>
    /// Radius of the marker ring, and the distance at which update_face's expression weight reaches
    /// zero.
    /// </summary>
    public float m_max = 220f;
    /// <summary>
    /// List position i is the expression index passed to set_expression when marker i is nearest.
    /// </summary>
    public List<GameObject> m_faces = new List<GameObject>();
    control_data m_control_data = new control_data();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < m_faces.Count; i++)
        {
            Vector3 pos = m_faces[i].transform.localPosition;
            // Angle is i*45 - 22.5 degrees measured from +y toward +x; for i = 0 and m_max 220
            // that is -22.5 degrees, giving x ≈ -84.2 and y ≈ 203.3.
            pos.x = Mathf.Sin((i * 45 - 22.5f) / 180f * Mathf.PI) * m_max;
            pos.y = Mathf.Cos((i * 45 - 22.5f) / 180f * Mathf.PI) * m_max;
            m_faces[i].transform.localPosition = pos;
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void actReset(bool isPlay)
    {
        m_point.transform.localPosition = Vector3.zero;
        m_start = isPlay;
        m_index = 0;

        m_face.set_expression(0, 0);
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

    void update_face()
    {
        // Ties keep the earlier marker because the comparison is strict.
        float min_dis = 10000f;
        int min_index = 0;

        for (int i = 0; i < m_faces.Count; i++)
        {
            float d = (m_faces[i].transform.localPosition - m_point.transform.localPosition).magnitude;
            if (d < min_dis)
            {
                min_dis = d;
                min_index = i;
            }

            // Each marker goes back to unit scale so only the current nearest one stays enlarged.
            Vector3 v = m_faces[i].transform.localScale;
            v.x = 1f;
            v.y = 1f;
            v.z = 1f;
            m_faces[i].transform.localScale = v;
        }

        m_faces[min_index].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        // Weight is 1 - distance / m_max: 55 units from the nearest marker with m_max 220 gives
        // 0.75, on the marker gives 1, and beyond m_max it goes negative.
        m_face.set_expression(min_index, 1 - min_dis / m_max);
    }
    void FixedUpdate()
    {
        if (!m_start)
            return;
        bool edit = false;

        if (m_box_collider.gameObject.activeSelf)
        {
            {
                // Only button 0 is tested here, and hits farther than 2 units along the ray are
                // ignored.
                if (sys._instance.get_mouse_button(0))
                {
                    Vector3 pos = m_root.transform.position;
                    Ray ray = UICamera.currentCamera.ScreenPointToRay(sys._instance.get_mouse_position(0));
                    RaycastHit hit_info;

                    if (m_box_collider.Raycast(ray, out hit_info, 2f))
                    {
                        // 获取局部坐标
                        pos = m_root.transform.InverseTransformPoint(hit_info.point);
                        m_point.transform.localPosition = pos;
                        // save local pos
                        m_control_data.set_value(m_index, pos);
                        edit = true;
                    }
                }
            }
        }

        if (!edit)
        {
            m_point.transform.localPosition = m_control_data.get_value(m_index);

        }

        // Advances once per physics step, so recordings follow the fixed timestep rather than the
        // frame rate.
        m_index++;
    }
    /// <summary>
    /// Runs every frame regardless of m_start, so the expression also tracks a paused or stopped
    /// point.
    /// </summary>
    void Update()
    {
        update_face();
    }
}
