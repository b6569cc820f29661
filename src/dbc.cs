using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text table from Resources "txt/" + name: UTF-8, tab-separated, the first line the column
/// names.
/// </summary>
public class dbc
{
    private List<string[]> m_rows = new List<string[]>();

    public void load_txt(string name, int arg)
    {
        string[] lines = Resources.Load<TextAsset>("txt/" + name).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line != string.Empty)
            {
                m_rows.Add(line.Split('\t'));
            }
        }
    }

    /// <summary>
    /// Number of data rows.
    /// </summary>
    public int get_y()
    {
        return m_rows.Count;
    }

    /// <summary>
    /// Column x of data row y.
    /// </summary>
    public string get(int x, int y)
    {
        return m_rows[y][x];
    }
}
