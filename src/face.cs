using UnityEngine;

/// <summary>
/// The character's voice and expressions.
/// </summary>
public class face : MonoBehaviour
{
    public float m_max_speak;

    /// <summary>
    /// Plays the voice and returns its length in seconds.
    /// </summary>
    public float girlBroadcast(string sound)
    {
        return 0f;
    }

    public void set_expression(int index, float weight)
    {
    }
}
