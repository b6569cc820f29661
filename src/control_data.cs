using UnityEngine;

/// <summary>
/// A recorded track of one point per step.
/// </summary>
public class control_data
{
    public void clear()
    {
    }

    public void save(string path)
    {
    }

    public void load(string path)
    {
    }

    public void set_value(int index, Vector3 value)
    {
    }

    public Vector3 get_value(int index)
    {
        return Vector3.zero;
    }
}
