using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// A recorded track of one point per step; saved as plain text, one "x y z" line a sample.
/// </summary>
public class control_data
{
    List<Vector3> m_values = new List<Vector3>();

    public void clear()
    {
        m_values.Clear();
    }

    public void save(string path)
    {
        StringBuilder text = new StringBuilder();
        foreach (Vector3 v in m_values)
        {
            text.Append(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}\n", v.x, v.y, v.z));
        }
        File.WriteAllText(path, text.ToString());
    }

    public void load(string path)
    {
        m_values.Clear();
        foreach (string line in File.ReadAllLines(path))
        {
            string[] f = line.Split(' ');
            m_values.Add(new Vector3(float.Parse(f[0], CultureInfo.InvariantCulture), float.Parse(f[1], CultureInfo.InvariantCulture), float.Parse(f[2], CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// Steps skipped before the index keep what was played there: the last sample.
    /// </summary>
    public void set_value(int index, Vector3 value)
    {
        while (m_values.Count <= index)
        {
            m_values.Add(get_value(m_values.Count));
        }
        m_values[index] = value;
    }

    /// <summary>
    /// Past the recorded end, the last sample; with none recorded, zero.
    /// </summary>
    public Vector3 get_value(int index)
    {
        if (m_values.Count == 0)
        {
            return Vector3.zero;
        }
        return m_values[index < m_values.Count ? index : m_values.Count - 1];
    }
}
