/*
 * Holds one adjustable pose part. For each entry of m_range, x and y are the two limits and z
 * stores where the matching m_add component sits between them, with m_range_name's character at
 * the same index picking the axis. reset puts the offsets back to zero, and refresh recomputes z
 * from the current offsets.
 */
using System.Collections.Generic;
using UnityEngine;

public class pose_value
{ 
    public Transform m_obj;

    public Vector3 m_base;
    public Vector3 m_add;
    public Vector3 m_pos = new Vector3(0, 0, 0);
    public List<Vector3> m_range = new List<Vector3>();

    public string m_name;
    public string m_range_name;

    /// <summary>
    /// The character at index picks the m_add axis; any other character leaves m_add unchanged.
    /// </summary>
    void setADD(int index,float value)
    {
        if (m_range_name[index] == 'x')
        {
            m_add.x = value;
        }
        else if (m_range_name[index] == 'y')
        {
            m_add.y = value;
        }
        else if (m_range_name[index] == 'z')
        {
            m_add.z = value;
        }
    }
    float getADD(int index)
    {
        if (m_range_name[index] == 'x')
        {
            return m_add.x;
        }
        else if (m_range_name[index] == 'y')
        {
            return m_add.y;
        }
        else if (m_range_name[index] == 'z')
        {
            return m_add.z;
        }
        return 0;
    }

    public void reset()
    {
        for (int i = 0; i < m_range.Count; i++)
        {
            float f_range = Mathf.Abs(m_range[i].y - m_range[i].x);
            Vector3 temp = m_range[i];
            // z = -y / |y - x|. For range (-30, 30) that is -30 / 60 = -0.5, and the value written
            // below is -0.5 * 60 + 30 = 0.
            temp.z = -m_range[i].y / f_range;
            m_range[i] = temp;
            // Only the first three entries write back, one per component of m_add.
            if (i < 3)
            {
                setADD(i, temp.z * f_range + m_range[i].y);
            }
        }
    }

    public void refresh()
    {
        for (int i=0; i < m_range.Count; i++)
        {
            float f_range = Mathf.Abs(m_range[i].y - m_range[i].x);
            Vector3 temp = m_range[i];
            // Same mapping as in reset: an offset of 15 in range (-30, 30) gives (15 - 30) / 60 =
            // -0.25. Every entry indexes m_range_name, so it needs at least m_range.Count
            // characters.
            temp.z = (getADD(i) - m_range[i].y)  / f_range;
            m_range[i] = temp;
        }
    }
}
