using UnityEngine;

/// <summary>
/// The character's parts and makeup, and where it stands.
/// </summary>
public class unit : MonoBehaviour
{
    public Vector3 m_target_pos;
    public Quaternion m_target_angle;

    public void change_part(string part, int index)
    {
    }

    public void setLipGloss(string res)
    {
    }

    public void setEyeBrow(string res)
    {
    }

    public void setEyeShadow(string res)
    {
    }
}
