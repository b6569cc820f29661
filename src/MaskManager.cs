/*
 * Fades a full-screen mask sprite in and out. m_alpha.x holds the alpha shown now and m_alpha.y
 * the target, with -1 meaning no fade is running. maskIn aims at 1 and maskOut at 0, and each
 * frame Update moves x toward the target by Time.deltaTime / m_fadeSeconds and writes it to the
 * UISprite. Callbacks given to maskIn run once a fade in finishes, and a "cam_mask" message can
 * also start either fade.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskManager : MonoBehaviour, IMessage
{
    public static MaskManager _instance = null;

    public GameObject m_gui;

    /// <summary>
    /// Set by maskIn and maskOut and cleared when a fade ends; Update moves the alpha only while it
    /// is true.
    /// </summary>
    bool m_update = false;

    /// <summary>
    /// Seconds for a full fade; only a "cam_mask" message changes it.
    /// </summary>
    float m_fadeSeconds = 1f;

    // 这个一东一西是交替使用的。
    Vector2 m_alpha = new Vector2();

    /// <summary>
    /// Filled by maskIn, then run and emptied by eventCut when a fade in reaches its target.
    /// </summary>
    List<EventDelegate> m_eventList = new List<EventDelegate>();


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        m_alpha.y = -1;
    }

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            Destroy(gameObject);
            _instance = null;
        }
    }

    /// <summary>
    /// Clears callbacks left from an earlier maskIn, so only the newest target runs.
    /// </summary>
    public void maskIn(EventDelegate target = null)
    {
        m_eventList.Clear();

        /**
		 * 点击Mask按钮切换场景之后，Mask被隐藏过快的问题。
		 * 原因：隐藏Mask是在Anime中定义的，根source.m_aniEvent.AddEvent推算，始终是一个固定的1秒。
		 * 而点击Mask按钮切换场景时也传入了一个EventDelegate，Anime中也会调用，所以短时间内执行了两次隐藏Mask
		 */
        if (target != null)
        {
            m_eventList.Add(target);
        }
        m_alpha.y = 1;
        m_gui.SetActive(true);

        m_update = true;
        Debug.Log("mask ui set maskIn");
    }

    /// <summary>
    /// With a target of 0, Update fades down and hides m_gui once the alpha reaches 0.
    /// </summary>
    public void maskOut()
    {
        m_alpha.y = 0;
        m_gui.SetActive(true);

        m_update = true;
        Debug.Log("mask ui set maskOut");
    }

    void eventCut()
    {
        EventDelegate.Execute(m_eventList);
        m_eventList.Clear();
    }

    void IMessage.net_message(s_net_message message)
    {
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "cam_mask")
        {
            string type = (string)message.m_string[0];
            // A full 0 to 1 fade takes m_fadeSeconds. Zero would make the step infinite.
            m_fadeSeconds = float.Parse((string)message.m_string[1]);
            if (type == "black_in")
            {
                m_alpha.y = 1f;
                m_gui.SetActive(true);
                // maskIn(null) also drops any callbacks still waiting from an earlier maskIn.
                maskIn(null);
            }
            else if (type == "black_out")
            {
                m_alpha.y = 0f;
                m_gui.SetActive(true);
                maskOut();
            }
        }
    }

    void Update()
    {
        if (!m_gui.activeSelf)
        {
            return;
        }

        if (m_update)
        {
            // Both values at zero means there is nothing to show, for example maskOut called while
            // already clear, so the mask hides at once.
            if (m_alpha.y == 0 && m_alpha.x == 0)
            {
                Debug.Log("mask ui set false");
                m_gui.SetActive(false);
                m_update = false;
            }

            // Fading out with m_fadeSeconds 0.5 at 60 frames a second, each step is about 0.033,
            // so alpha 1 reaches 0 after about 30 frames; the mask then hides and the target
            // returns to -1.
            if (m_alpha.x > m_alpha.y)
            {
                m_alpha.x -= Time.deltaTime / m_fadeSeconds;
                if (m_alpha.x <= 0)
                {
                    Debug.Log("mask ui set false");
                    m_gui.SetActive(false);
                    m_update = false;
                    m_alpha.x = 0;
                    m_alpha.y = -1f;
                }
            }
            else if (m_alpha.x < m_alpha.y || m_alpha.y == 1)
            {
                m_alpha.x += Time.deltaTime / m_fadeSeconds;
                // Fade in, also when already covered. Clamp to the target, go idle, then fire the
                // callbacks. The callbacks come last so they may start a new fade.
                if (m_alpha.x > m_alpha.y)
                {
                    m_alpha.x = m_alpha.y;
                    m_update = false;
                    m_alpha.y = -1f;
                    eventCut();
                }
            }

            // Skipped on the frame the mask was just hidden.
            if (m_gui.activeSelf)
            {
                Color color = m_gui.GetComponent<UISprite>().color;
                color.a = m_alpha.x;
                m_gui.GetComponent<UISprite>().color = color;
            }
        }
    }
}
