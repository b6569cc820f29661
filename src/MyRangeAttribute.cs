/*
 * Attribute that carries a min, a max and an optional label for a serialized field through Unity's
 * PropertyAttribute.
 */
using UnityEngine;

public class MyRangeAttribute : PropertyAttribute
{
    public float min;
    public float max;
    public string label;

    public MyRangeAttribute(float min, float max, string label = "")
    {
        this.min = min;
        this.max = max;
        this.label = label;
    }
}
