using UnityEngine;

/// <summary>
/// The character's voice and expressions: one expression shows at a time, at its weight.
/// </summary>
public class face : MonoBehaviour
{
    public float m_max_speak = 30f;
    public int m_expression;
    public float m_expression_weight;

    /// <summary>
    /// Plays the voice and returns its length in seconds: 0, as no voice clip ships.
    /// </summary>
    public float girlBroadcast(string sound)
    {
        sys._instance.play_sound(sound);
        return 0f;
    }

    public void set_expression(int index, float weight)
    {
        m_expression = index;
        m_expression_weight = weight;
    }
}
