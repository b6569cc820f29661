/*
 * Blinks the colons in its UILabel once a second and can set two clock hands.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 写完Lable不需要了，但是未来可以用来控制上面时间的使用
/// </summary>
public class LableBlinking : MonoBehaviour
{
    public Transform m_hour;
    public Transform m_minute;

    private void Start()
    {
        // The two repeating calls are half a second apart: at 0.5 s colons become spaces, at 1 s
        // spaces become colons, and the cycle repeats.
        InvokeRepeating("UpdateBlinking", 0.5f, 1f);
        InvokeRepeating("UpdateBlinking2", 1f, 1f);
    }
    public void UpdateTimeRot(int hour, int minute)
    {
        // Each hour is 30 degrees and each minute 6, negative about z. Example: 15:20 sets the
        // hour hand to -90 and the minute hand to -120.
        m_hour.localRotation = Quaternion.Euler(0f, 0f, -(hour % 12) * 30);
        m_minute.localRotation = Quaternion.Euler(0f, 0f, -(minute % 60) * 6);
    }


    void UpdateBlinking()
    {
        transform.GetComponent<UILabel>().text = transform.GetComponent<UILabel>().text.Replace(":", " ");
    }
    void UpdateBlinking2()
    {
        // Turns every space in the label into a colon, not just the spaces made by UpdateBlinking.
        transform.GetComponent<UILabel>().text = transform.GetComponent<UILabel>().text.Replace(" ", ":");
    }

}
