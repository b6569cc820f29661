using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character's face-shape sliders.
/// </summary>
public class edit_face : MonoBehaviour
{
    public Dictionary<int, float> m_dicEditValue = new Dictionary<int, float>();

    public void update_face()
    {
    }
}
