/*
 * Oscillates the object upward from the local position captured each time it is enabled.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{
    /// <summary> 默认速度 </summary>
    public float speed = 0.01f;
    /// <summary> 默认运行半径，10f可以限制起在半径为10的范围内运动 </summary>
    public float xRadius = 10f;
    public float yRadius = 10f;
    private Vector3 oldPos;

    private void OnEnable()
    {
        oldPos = transform.localPosition;
    }

    void Update()
    {
        // PingPong bounces between 0 and the radius, and the rate scales with oldPos itself. With
        // speed 0.01 and oldPos.x of 200, x moves at 2 units a second. An axis at 0 stays still.
        transform.localPosition = new Vector3(oldPos.x + Mathf.PingPong(Time.time * speed * oldPos.x, xRadius), (oldPos.y + Mathf.PingPong(Time.time * speed * oldPos.y, yRadius)), oldPos.z);
    }
}
