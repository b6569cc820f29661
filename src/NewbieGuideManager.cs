/*
 * Runs the tutorial overlay from cmessage_center messages. UI prefabs from Resources ui/UIPrefab/
 * are loaded into the holding parent m_Hide and moved to the highlighted parent m_Highlight and
 * back. A prefab named hend points at targets, and an event button is laid over them.
 * Click_UI_Action places that button and stores the function message and script to send next. A
 * click or Click_NewbieGuide_Button then sends them through ClickNewbieGuideButton, which hides
 * the button, mask and speak box. Show_MainGUI ends the tutorial by destroying this object.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;

public class NewbieGuideManager : MonoBehaviour, IMessage
{
    //遮罩框
    [SerializeField]
    Transform m_Mask;
    //高亮界面
    [SerializeField]
    Transform m_Highlight;
    //隐藏的界面
    [SerializeField]
    Transform m_Hide;
    //说话!
    [SerializeField]
    Transform m_SpeakBox;
    [SerializeField]
    Transform m_Speak;
    //消息宿主
    [SerializeField]
    Transform m_EventButton;
    //下一步触发的功能
    string NextFunctionName;
    //下一步触发剧情
    string NextScriptName;

    private void Awake()
    {

    }

    void Start()
    {
        // Messages are handled from Start until OnDestroy removes the handler.
        cmessage_center._instance.add_handle(this);
    }

    private void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }
    /// <summary>
    /// 事件宿主
    /// </summary>
    /// <param name="obj"></param>
    void click(GameObject obj)
    {
        if (obj.name == "EventButton")
        {
            ClickNewbieGuideButton();
        }
    }

    IEnumerator OpenUI(string name)
    {

        // Waits for the asynchronous load, then parents with worldPositionStays false so the
        // prefab keeps its own local layout under m_Highlight.
        ResourceRequest request = Resources.LoadAsync<GameObject>(string.Format("{0}{1}{2}", "ui/", "UIPrefab/", name));

        yield return request;

        GameObject popup = Instantiate(request.asset) as GameObject;

        popup.transform.SetParent(m_Highlight, false);
    }

    /// <summary>
    /// 隐藏遮罩
    /// </summary>
    void HideNewbieGuideMask()
    {
        // The mask is activated first so its Animator can play HideMask, and it is switched off
        // after a DelayFunc delay of 1.
        m_Mask.gameObject.SetActive(true);
        m_Mask.GetComponent<Animator>().SetTrigger("HideMask");
        StartCoroutine(ManagerCtrl._instance.DelayFunc(1, delegate
        {
            m_Mask.gameObject.SetActive(false);
        }));

    }

    void RemoveAllUI()
    {
        //清理屏幕上的高亮UI
        foreach (Transform item in m_Highlight)
        {
            // Destroy takes effect at the end of the frame, so removing children while iterating
            // over them does not disturb the loop.
            Destroy(item.gameObject);
        }
        //删除隐藏的功能
        foreach (Transform item in m_Hide)
        {
            Destroy(item.gameObject);
        }
    }

    void HideSpeakBox()
    {
        m_SpeakBox.gameObject.SetActive(false);
    }

    void ClickNewbieGuideButton()
    {
        // The function message is sent even when no script is set, but only a set script goes on
        // to hide the button, mask and speak box. Example: after Click_UI_Action with ["Btn", "F",
        // "g,s"], a click sends type F, then play_director with g and s, then hides all three.
        if (NextFunctionName != null && NextFunctionName != "0")
        {
            //启动下一小节的功能
            s_message m = new s_message();
            m.m_type = NextFunctionName;
            cmessage_center._instance.add_message(m);
            NextFunctionName = null;
        }

        if (NextScriptName != null)
        {
            string[] scriptname = NextScriptName.Split(',');

            if (scriptname.Length > 1)
            {
                //启动下一段剧情
                s_message message = new s_message();
                message.m_type = "play_director";
                message.m_string.Add(scriptname[0]);
                message.m_string.Add(scriptname[1]);
                cmessage_center._instance.add_message(message);
            }
            NextScriptName = null;
        }
        else
        {
            return;
        }
        m_EventButton.gameObject.SetActive(false);
        //退出遮罩
        HideNewbieGuideMask();
        //隐藏对话框
        HideSpeakBox();

    }

    Transform FindUIButton(string name)
    {
        Transform btn;

        // Looks in m_Hide before m_Highlight. In each it tries the instantiated name with Unity's
        // "(Clone)" suffix before the plain one, and returns null when neither holds it.
        btn = m_Hide.Find(name + "(Clone)");

        if (btn != null)
            return btn;

        btn = m_Hide.Find(name);

        if (btn != null)
            return btn;

        btn = m_Highlight.Find(name + "(Clone)");

        if (btn != null)
            return btn;

        btn = m_Highlight.Find(name);

        if (btn != null)
            return btn;
        //找不到就应该去创建
        return null;
    }

    #region 接口定义
    void IMessage.message(s_message message)
    {
        if (message.m_type == "Show_NewbieGuide_Mask")
        {//显示遮罩
            m_Mask.gameObject.SetActive(true);
            m_Mask.GetComponent<Animator>().SetTrigger("ShowMask");
        }
        else if (message.m_type == "Hide_NewbieGuide_Mask")
        {//隐藏遮罩
            HideNewbieGuideMask();

        }
        else if (message.m_type == "Load_UI_button")
        {
            // m_string[0] names the prefab, which goes into m_Hide. Only with a single argument
            // does it slide in from x -100 and fade in; any second argument skips the animation.
            ResourceRequest request = Resources.LoadAsync<GameObject>(string.Format("{0}{1}{2}", "ui/", "UIPrefab/", message.m_string[0].ToString()));
            GameObject popup = Instantiate(request.asset) as GameObject;

            popup.transform.SetParent(m_Hide, false);

            if (message.m_string.Count < 2)
            {
                sys._instance.add_pos_anim(popup.gameObject, 0.5f, new Vector3(-100, 0), 0);

                sys._instance.add_alpha_anim(popup.gameObject, 0.5f, 0.1f, 1, 0);
            }
        }
        else if (message.m_type == "Load_Highlight_UI_Button")
        {
            // After a DelayFunc delay of 0.1, the prefab goes into m_Highlight and is reset to
            // local origin and unit scale before the same optional animation.
            StartCoroutine(ManagerCtrl._instance.DelayFunc(0.1f, delegate
            {
                ResourceRequest request = Resources.LoadAsync<GameObject>(string.Format("{0}{1}{2}", "ui/", "UIPrefab/", message.m_string[0].ToString()));

                GameObject popup = Instantiate(request.asset) as GameObject;

                popup.transform.SetParent(m_Highlight, false);

                popup.transform.localPosition = Vector3.zero;
                popup.transform.localScale = Vector3.one;
                popup.SetActive(true);

                if (message.m_string.Count < 2)
                {
                    sys._instance.add_pos_anim(popup.gameObject, 0.5f, new Vector3(-100, 0), 0);

                    sys._instance.add_alpha_anim(popup.gameObject, 0.5f, 0.1f, 1, 0);
                }
            }));

        }
#region Load_hend_UI_Button
        else if (message.m_type == "Load_hend_UI_Button")
        {
            StartCoroutine(ManagerCtrl._instance.DelayFunc(0.1f, delegate
            {
                // Transform.Find with a plain name searches direct children only, so the target
                // must sit directly under m_Highlight; if it is missing, no hand is created.
                Transform btn = m_Highlight.Find(message.m_string[0].ToString());
                if (btn == null)
                {
                    btn = m_Highlight.Find(message.m_string[0].ToString() + "(Clone)");
                }
                if (btn == null)
                {
                    return;
                }
                //加载小手
                GameObject hend = Resources.Load<GameObject>("ui/UIPrefab/hend");
                GameObject shou = GameObject.Instantiate<GameObject>(hend);
                shou.transform.SetParent(m_Highlight, false);
                // The hand shares the target's parent, so copying localPosition puts it on the
                // target.
                shou.transform.localPosition = btn.localPosition;

                // Optional offset "x,y,z", parsed with invariant culture. Example: a target at
                // (100,50,0) with "10,-20,0" puts the hand at (110,30,0).
                if (message.m_string.Count >= 2)
                {

                    string[] temp = (message.m_string[1] as string).Split(',');
                    Vector3 posVector3;
                    posVector3 = new Vector3();
                    posVector3.x = float.Parse(temp[0], CultureInfo.InvariantCulture);
                    posVector3.y = float.Parse(temp[1], CultureInfo.InvariantCulture);
                    posVector3.z = float.Parse(temp[2], CultureInfo.InvariantCulture);
                    shou.transform.localPosition += posVector3;
                }
                // Optional third argument "x,y,z" rotates the hand by those Euler angles in
                // degrees.
                if (message.m_string.Count >= 3)
                {
                    string[] temp = (message.m_string[2] as string).Split(',');
                    Vector3 rotation;
                    rotation = new Vector3();
                    rotation.x = float.Parse(temp[0], CultureInfo.InvariantCulture);
                    rotation.y = float.Parse(temp[1], CultureInfo.InvariantCulture);
                    rotation.z = float.Parse(temp[2], CultureInfo.InvariantCulture);
                    shou.transform.Rotate(rotation);
                }


            }));
        }

#endregion
        else if (message.m_type == "Remove_All_UI")
        {
            RemoveAllUI();
        }
        else if (message.m_type == "Remove_hend_UI")
        {
            // Removes the first hand found; each message removes at most one.
            Transform hend = m_Highlight.Find("hend(Clone)");
            if (hend != null)
            {
                Destroy(hend.gameObject);
            }

        }
        //相应功能
        else if (message.m_type == "Highlight_UI_Button")
        {
            Transform btn;
            // m_string[0] is the parent object's name, with empty or "0" meaning m_Hide;
            // m_string[1] is the element, tried with the "(Clone)" suffix first.
            if (message.m_string[0].ToString() == string.Empty || message.m_string[0].ToString() == "0")
            {
                btn = m_Hide.Find(message.m_string[1].ToString() + "(Clone)");

                if (!btn)
                {
                    btn = m_Hide.Find(message.m_string[1].ToString());
                }
            }
            else
            {
                btn = GameObject.Find(message.m_string[0].ToString()).transform.Find(message.m_string[1].ToString());
            }

            if (btn != null)
            {
                btn.gameObject.SetActive(false);

                // worldPositionStays true keeps the element where it was on screen when it moves
                // under m_Highlight.
                btn.transform.SetParent(m_Highlight, true);

                btn.gameObject.SetActive(true);
            }
            else
            {
                // Fallback when the lookup failed: the plain name is tried once more in m_Hide.
                Transform btn1 = m_Hide.Find(message.m_string[1].ToString());

                if (btn1 != null)
                {
                    btn1.gameObject.SetActive(false);

                    btn1.transform.SetParent(m_Highlight, true);

                    btn1.gameObject.SetActive(true);
                }

            }
        }

        //隐藏功能按钮
        else if (message.m_type == "Hide_UI_Button")
        {
            Transform btn = m_Highlight.Find(message.m_string[0].ToString() + "(Clone)");
            if (btn != null)
            {
                btn.gameObject.SetActive(false);

                // Moved back with worldPositionStays false, so it keeps its local coordinates
                // under m_Hide rather than its screen position.
                btn.transform.SetParent(m_Hide, false);

                btn.gameObject.SetActive(true);
            }
            else
            {
                Transform btn1 = m_Highlight.Find(message.m_string[0].ToString());

                if (btn1 != null)
                {
                    btn1.gameObject.SetActive(false);

                    btn1.transform.SetParent(m_Hide, false);

                    btn1.gameObject.SetActive(true);
                }

            }
        }
        //响应检测到的点击事件
        else if (message.m_type == "Click_UI_Action")
        {
            Transform btn = m_Highlight.Find(message.m_string[0].ToString() + "(Clone)");
            // Scale is reset each time so a previous step's scale argument does not carry over.
            m_EventButton.transform.localScale = Vector3.one;
            if (btn != null)
            {
                m_EventButton.transform.localPosition = btn.localPosition;
            }
            else
            {
                Transform btn1 = m_Highlight.Find(message.m_string[0].ToString());

                if (btn1 != null)
                {
                    m_EventButton.transform.localPosition = btn1.localPosition;
                }
                else
                {
                    //说明文字第一个参数 肯定可能是固定坐标
                    string[] p = (message.m_string[0] as string).Split(',');

                    // Only a value with at least three comma parts is used as a position;
                    // otherwise the button stays where it was.
                    if (p.Length >= 3)
                    {
                        Vector3 posVector3;
                        posVector3 = new Vector3();
                        posVector3.x = float.Parse(p[0], CultureInfo.InvariantCulture);
                        posVector3.y = float.Parse(p[1], CultureInfo.InvariantCulture);
                        posVector3.z = float.Parse(p[2], CultureInfo.InvariantCulture);
                        m_EventButton.transform.localPosition = posVector3;
                    }
                }
            }

            // m_string[1] is required. The script in m_string[2] and the scale "x,y,z" in
            // m_string[3] are optional, and an omitted script leaves NextScriptName unchanged.
            NextFunctionName = message.m_string[1].ToString();

            if (message.m_string.Count >= 3)
            {
                NextScriptName = message.m_string[2].ToString();
            }

            if (message.m_string.Count >= 4)
            {
                string[] p = (message.m_string[3] as string).Split(',');

                if (p.Length >= 3)
                {
                    Vector3 scale;
                    scale = new Vector3();
                    scale.x = float.Parse(p[0], CultureInfo.InvariantCulture);
                    scale.y = float.Parse(p[1], CultureInfo.InvariantCulture);
                    scale.z = float.Parse(p[2], CultureInfo.InvariantCulture);
                    m_EventButton.transform.localScale = scale;
                }
            }

            m_EventButton.gameObject.SetActive(true);

        }
        //响应点击任意地方时间
        else if (message.m_type == "Click_NewbieGuide_Button")
        {
            if (message.m_string.Count > 0)
            {
                // An optional first argument, parsed with invariant culture, is the delay passed
                // to DelayFunc before the click is run.
                StartCoroutine(ManagerCtrl._instance.DelayFunc(float.Parse(message.m_string[0].ToString(), CultureInfo.InvariantCulture), delegate
                {
                    ClickNewbieGuideButton();
                }));
            }
            else
            {
                ClickNewbieGuideButton();
            }

        }
        //添加背包道具
        else if (message.m_type == "Add_Shop_Item")
        {
            int id;

            // Arguments are prefab, slot index and item id; an id that does not parse becomes 0.
            int.TryParse(message.m_string[2].ToString(), out id);

            StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate
            {
                ResourceRequest request = Resources.LoadAsync<GameObject>(string.Format("{0}{1}{2}", "ui/", "UIPrefab/", message.m_string[0].ToString()));

                GameObject popup = Instantiate(request.asset) as GameObject;
                popup.name = id.ToString();

                GameObject package_ins = popup.gameObject;

                //包子位置上移动画
                Vector3 final_pos = package_ins.transform.position;

                // The position is set before parenting, and SetParent keeps local values, so this
                // becomes the local position under m_Highlight. Example: y 10 and index 2 give 10
                // + (10×2 + 20) = 50; y 0 gives 20 for any index.
                final_pos.y = final_pos.y + (final_pos.y * int.Parse(message.m_string[1].ToString()) + 20);

                package_ins.transform.position = final_pos;

                package_ins.transform.SetParent(m_Highlight, false);

                package_ins.GetComponent<pack_res>().InitNewbieGuide(id);

                // The slot index times 0.1 staggers each item's slide and fade: index 3 gets 0.3.
                sys._instance.add_pos_anim(package_ins.gameObject, 0.5f, new Vector3(-100, 0), int.Parse(message.m_string[1].ToString()) * 0.1f);

                sys._instance.add_alpha_anim(package_ins.gameObject, 0.5f, 0.1f, 1, int.Parse(message.m_string[1].ToString()) * 0.1f);
            }));
        }
        //新手指导购买道具
        else if (message.m_type == "Open_Buy_Dialog")
        {
            ResourceRequest request = Resources.LoadAsync<GameObject>("ui/UIPrefab/" + message.m_string[0].ToString());

            GameObject dialog = Instantiate(request.asset) as GameObject;

            dialog.transform.SetParent(m_Hide, false);
            // m_string[1] is the item id; the dialog opens for that item with null and false as
            // its other arguments.
            s_t_item _s_item = game_data._instance.get_t_item(int.Parse(message.m_string[1].ToString()));
            dialog.GetComponent<buy_dialog_box>().openDialog(_s_item, null, false);

        }
        else if (message.m_type == "New_BieGuide_PayItem")
        {
            s_t_item _s_item = game_data._instance.get_t_item(int.Parse(message.m_string[0].ToString()));
            // Grants one of the item directly and shows its name followed by a localized tip.
            game_player._instance.add_item(_s_item.id, 1);

            sys._instance.prompt_dialog_box(_s_item.name + game_data._instance.get_t_language("label_random_tips89"));
        }
        else if (message.m_type == "Show_MainGUI")
        {
            StartCoroutine(ManagerCtrl._instance.DelayFunc(0.8f, delegate
            {
                // Destroy with a delay of 1 second keeps this object alive while the
                // HideNewbieGuideMask call after it starts.
                Destroy(this.gameObject, 1);

                HideNewbieGuideMask();
            }));
        }
    }

	void IMessage.net_message(s_net_message message)
    {
    }
    #endregion
}
