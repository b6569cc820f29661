using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

/// <summary>
/// Scene utilities: UI tweens, sound, the prompt (child "prompt"), the two-button dialog (through
/// select_dialog_box), pointer input, the phone view size and the share-code codec.
/// </summary>
public class sys : MonoBehaviour
{
    public static sys _instance;

    public float m_phoneViewWid;
    public float m_phoneViewHegith;

    void Awake()
    {
        _instance = this;
        m_phoneViewWid = Screen.width;
        m_phoneViewHegith = Screen.height;
    }

    /// <summary>
    /// Slide-in: the object starts at its position plus the offset and moves back to where it is.
    /// </summary>
    public void add_pos_anim(GameObject obj, float time, Vector3 offset, float delay)
    {
        Vector3 to = obj.transform.localPosition;
        StartCoroutine(tween(obj, time, delay, t => obj.transform.localPosition = to + offset * (1 - t)));
    }

    public void add_alpha_anim(GameObject obj, float time, float from, float to, float delay)
    {
        UISprite sprite = obj.GetComponent<UISprite>();
        StartCoroutine(tween(obj, time, delay, t => sprite.alpha = from + (to - from) * t));
    }

    public void add_scale_anim(GameObject obj, float time, float from, float to, float delay = 0f)
    {
        StartCoroutine(tween(obj, time, delay, t => obj.transform.localScale = Vector3.one * (from + (to - from) * t)));
    }

    public void add_rot_anim(GameObject obj, float time, Vector3 from, Vector3 to, float delay)
    {
        StartCoroutine(tween(obj, time, delay, t => obj.transform.localEulerAngles = from + (to - from) * t));
    }

    /// <summary>
    /// Sets the start value at once, waits the delay, then moves to the end value over the time.
    /// Stops when the object is destroyed.
    /// </summary>
    IEnumerator tween(GameObject obj, float time, float delay, Action<float> set)
    {
        set(0);
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            if (obj == null)
            {
                yield break;
            }
            set(t / time);
            yield return null;
        }
        if (obj != null)
        {
            set(1);
        }
    }

    public void play_sound(string path)
    {
        Debug.Log("sound: " + path);
    }

    public void stop_sound()
    {
        Debug.Log("sound: stop");
    }

    /// <summary>
    /// Shows the text on the "prompt" label for two seconds; a new prompt restarts the two seconds.
    /// </summary>
    public void prompt_dialog_box(string text)
    {
        Debug.Log(text);
        GameObject prompt = transform.Find("prompt").gameObject;
        prompt.GetComponent<UILabel>().text = text;
        prompt.SetActive(true);
        CancelInvoke("hide_prompt");
        Invoke("hide_prompt", 2f);
    }

    void hide_prompt()
    {
        transform.Find("prompt").gameObject.SetActive(false);
    }

    /// <summary>
    /// Two-button dialog: select_dialog_box shows it ("show_select_dialog"); its first button posts
    /// message0, the second message1.
    /// </summary>
    public void Select_dialog_box(string title, string text, string button0, string button1, s_message message0, s_message message1, object arg6, object arg7, bool flag)
    {
        s_message message = new s_message();
        message.m_type = "show_select_dialog";
        message.m_string.AddRange(new string[] { title, text, button0, button1 });
        message.m_object.Add(message0);
        message.m_object.Add(message1);
        cmessage_center._instance.add_message(message);
    }

    public void remove_child(GameObject parent)
    {
        foreach (Transform child in parent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Equips the item in its type's slot ("sz_" + type) and tells the pages with "use_item".
    /// </summary>
    public void use_item(s_t_item item, bool flag1, bool flag2 = false)
    {
        game_player._instance.set_value_int("sz_" + item.type, item.id);
        s_message message = new s_message();
        message.m_type = "use_item";
        message.m_object.Add(item);
        message.m_ints.Add(item.id);
        cmessage_center._instance.add_message(message);
    }

    public bool get_mouse_button(int index)
    {
        return Input.GetMouseButton(index);
    }

    public Vector3 get_mouse_position(int index)
    {
        return Input.mousePosition;
    }

    /// <summary>
    /// UTF-8 text, gzipped, as base64.
    /// </summary>
    public static string Gzip_data(string data)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        MemoryStream ms = new MemoryStream();
        using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
        {
            gz.Write(bytes, 0, bytes.Length);
        }
        return Convert.ToBase64String(ms.ToArray());
    }

    /// <summary>
    /// Back from Gzip_data. A code that is not one gives "", which loadMakeupData refuses.
    /// </summary>
    public static string Dec_date(string data)
    {
        try
        {
            using (StreamReader reader = new StreamReader(new GZipStream(new MemoryStream(Convert.FromBase64String(data)), CompressionMode.Decompress), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        catch (Exception)
        {
            return "";
        }
    }
}
