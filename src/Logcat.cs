using UnityEngine;
using UnityEngine.UI;

public class Logcat : MonoBehaviour
{
    // 输出到设备上显示日志
    // 把所有的Debug.Log内容输出到屏幕上的UI Text上，便于测试
    public UILabel text;
    public delegate void logDele(string msg);
    /// <summary>
    /// Shared by every Logcat. Each instance adds its own handler in Awake and removes it in
    /// OnDestroy, so one Log call writes to all living ones.
    /// </summary>
    public static event logDele logEvent;
    public void Awake()
    {
        // 鉴于这个是一种工具，所以写到Awake里面，哪个类要调用打印，在哪个类中写Awake()函数
        logEvent += ShowLog;
    }

    public void OnDestroy()
    {
        logEvent -= ShowLog;
    }

    public static void Log(string msg)
    {
        if (logEvent != null)
        {
            logEvent(msg);
        }
    }

    private void ShowLog(string msg)
    {
        if (text != null)
        {
            // Text 文本换行要用 \n，换一行写一行这也太费劲了，不然在一行显示
            text.text = text.text + "\n" + msg;
        }
    }
}
