using UnityEngine;

/// <summary>
/// Screen metrics for the UI.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager _instance;
    public int Device_Width;

    void Awake()
    {
        _instance = this;
        Device_Width = Screen.width;
    }

    /// <summary>
    /// Width to height as x:9 in tenths: 160 for 16:9, 189 for 18.9:9.
    /// </summary>
    public int ScreenRatio()
    {
        return Screen.width * 90 / Screen.height;
    }
}
