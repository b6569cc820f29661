/* 
 * 处理红包随机框的脚本
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled reward box of one of two kinds. A diamond box caps at 40 and an affection box caps at
/// 600. num grows on a timer and shows in the label and the hourglass height. A click pays num out,
/// and the box goes back to RandomReward_gui's pool after 3.4 seconds.
/// </summary>
public class RandomReward : MonoBehaviour {

    public GameObject m_BG;            //背景框
    public GameObject m_Addgood;       //生成的随机框为红色
    public GameObject m_Adddia;        //生成的随机框为绿色
    public GameObject m_good;          //红色的宝箱
    public GameObject m_dia;           //绿色的宝箱
    public int num;                    //当前的随机数大小
    public UISprite m_warte;        //砂漏贴图
    public Transform m_aura;
    bool isNumOverflow = false;            //数字是否超过最大值，一旦超过最大值，实例红包框的个数不再加
    int index = 0;  //动态贴图的下标
    /// <summary>
    /// Holds six sprite names. Init refills them for the box's kind, and UpdateAnimation cycles
    /// them every 0.2 seconds.
    /// </summary>
    string[] SpList = new string[6];    //动态贴图的数组
    /// <summary>
    /// Init clamps num to the kind's cap and shows the aura when the cap is reached. A negative num
    /// starts recycling and sets no growth timer.
    /// </summary>
    public void Init(int index, RewardTag tag, int num = 1)
    {
        transform.localScale = Vector3.one;
        m_BG.SetActive(true);
        m_dia.SetActive(false);
        m_good.SetActive(false);
        isNumOverflow = false;
        // The object is reused from the pool, so timers left from earlier use are cancelled before
        // new ones start.
        CancelInvoke("AddRandomNum");
        CancelInvoke("UpdateAnimation");
        this.num = num;
        if (tag == RewardTag.dia)
        {
            for(int i = 0; i < 6; i++)
            {
                SpList[i] = string.Format("ty_blueyt{0}", i + 1);
            }
            m_aura.gameObject.SetActive(false);
            if (this.num >= 40)
            {
                this.num = 40;
                m_aura.gameObject.SetActive(true);
            }
            else if (this.num < 0)
            {
                StartCoroutine(RecycleAfterDelay(true));
            }
            m_Addgood.gameObject.SetActive(false);
            m_Adddia.gameObject.SetActive(true);
            m_Adddia.GetComponentInChildren<UILabel>().text = this.num.ToString();
            // Diamonds grow by 1 every 15 seconds, and affection by 1 every 2 seconds; a box going
            // back to the pool does not grow.
            if (this.num >= 0)
                InvokeRepeating("AddRandomNum", 15, 15);
            Vector3 temp = m_warte.transform.localPosition;
            // The hourglass y maps 0 to the cap onto -90 to 0, so 20 diamonds gives 20/40*90-90 =
            // -45.
            temp.y = this.num / 40.0f * 90 - 90;
            m_warte.transform.localPosition = temp;
        }
        else
        {
            for(int i = 0; i < 6; i++)
            {
                SpList[i] = string.Format("ty_pinkyt{0}", i + 1);
            }
            m_aura.gameObject.SetActive(false);
            if (this.num >= 600)
            {
                this.num = 600;
                m_aura.gameObject.SetActive(true);
            }
            else if (this.num < 0)
            {
                StartCoroutine(RecycleAfterDelay(false));
            }
            m_Addgood.gameObject.SetActive(true);
            m_Adddia.gameObject.SetActive(false);
            m_Addgood.GetComponentInChildren<UILabel>().text = this.num.ToString();
            if (this.num >= 0)
                InvokeRepeating("AddRandomNum", 2, 2);
            Vector3 temp = m_warte.transform.localPosition;
            temp.y = this.num / 600.0f * 90 - 90;
            m_warte.transform.localPosition = temp;
        }
        InvokeRepeating("UpdateAnimation", 0.2f, 0.2f);
    }
    private void OnDestroy()
    {
    }
    /// <summary>
    /// On pause, num is added to the saved total for the visible kind and the box is destroyed. For
    /// example, num 100 with 50 saved stores 150. InitGameRewardDia and InitGameRewardGood read
    /// these totals back.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (m_Addgood.activeSelf)
            {
               PlayerPrefs.SetInt("GameRewardGood", num+= PlayerPrefs.GetInt("GameRewardGood"));
               Destroy(gameObject);
            }
            else
            {
               PlayerPrefs.SetInt("GameRewardDia", num+= PlayerPrefs.GetInt("GameRewardDia"));
               Destroy(gameObject);
            }
        }      
    }
    /// <summary>
    /// Affection grows only while ManagerCtrl.IsGameNormalRuntime is true, and diamonds grow
    /// without that check. On reaching the cap, the timer stops. isNumOverflow limits the request
    /// for another box to one per Init.
    /// </summary>
    void AddRandomNum()
    {
      if (m_Addgood.activeSelf && ManagerCtrl.IsGameNormalRuntime)
        {
            num+=1;
            Vector3 temp = m_warte.transform.localPosition;
            temp.y = num / 600.0f * 90 - 90;
            m_warte.transform.localPosition = temp;
            if (num >= 600)
            {
                num = 600;
                CancelInvoke("AddRandomNum");
                if (!isNumOverflow)
                {
                    isNumOverflow = true;
                    transform.parent.parent.GetComponent<RandomReward_gui>().AddGameReward(false);
                }
                m_aura.gameObject.SetActive(true);
            }
            m_Addgood.GetComponentInChildren<UILabel>().text = num.ToString();
        }
        else if (m_Adddia.activeSelf )
        {
                num +=1;
                Vector3 temp = m_warte.transform.localPosition;
                temp.y = num / 40.0f * 90 - 90;
                m_warte.transform.localPosition = temp;
                if (num >= 40)
                {
                    num = 40;
                CancelInvoke("AddRandomNum");
                if (!isNumOverflow)
                    {
                        isNumOverflow = true;
                        transform.parent.parent.GetComponent<RandomReward_gui>().AddGameReward(true);
                    }
                    m_aura.gameObject.SetActive(true);
                }
                m_Adddia.GetComponentInChildren<UILabel>().text = num.ToString();
            }
        }
    /// <summary>
    /// For AddGood, the coin count is num/100 with a minimum of one, so 350 affection spawns 3
    /// coins.
    /// </summary>
    void select(GameObject obj)               //随机框点击事件
    {
        if (obj.gameObject.name == "AddGood")
        {
            m_BG.SetActive(false);
            InstantiateReward(num / 100, m_good);
            // The 3 second delay lets the coin animation play before the value is added, reading
            // num at that moment; the paid value then leaves the box, so a pause does not save it.
            StartCoroutine(ManagerCtrl._instance.DelayFunc(3f, () =>
            {
                TrainValueManager._instance.AddValue(num, TrainValueTag.GoodFeeling);
                num = 0;
                TrainMainPage._instance.UpdateLevel();
            }));
            StartCoroutine(RecycleAfterDelay(false));
        }
        else if (obj.gameObject.name == "AddDia")
        {
            m_BG.SetActive(false);
            // Diamonds are paid at once, unlike affection. For example, 40 diamonds spawn 4 gems.
            InstantiateReward(num/10, m_dia);
            InitTalkingData._instance.AddDie(num);
            game_player._instance.add_dia(num);
            num = 0;
            StartCoroutine(RecycleAfterDelay(true));
        }
        else if (obj.gameObject.name == "AddDiaNewbie")
        {
            // The newbie box pays a fixed 40 and labels it +40. Destroy(this, 0.6f) removes this
            // component, not its GameObject.
            num = 40;
            m_dia.SetActive(true);
            game_player._instance.add_dia(num);
            m_dia.transform.Find("1/Label").GetComponent<UILabel>().text = string.Format("{0}{1}", "+", num.ToString());
            m_BG.SetActive(false);
            s_message mess = new s_message();
            mess.m_type = "Click_NewbieGuide_Button";
            mess.m_string.Add("0.8");
            cmessage_center._instance.add_message(mess);
            Destroy(this, 0.6f);
            num = 0;
        }
        // Sent after every name, matched or not. PromptPage hides the speech box on this message.
        s_message message1 = new s_message();
        message1.m_type = "Hide_SpeakBox";
        cmessage_center._instance.add_message(message1);
    }

    /// <summary>
    /// Growth stops first, so a box waiting to leave does not change. After it is pooled, the
    /// grandparent's RandomReward_gui is asked for a replacement of the same kind.
    /// </summary>
    IEnumerator RecycleAfterDelay(bool isdia)           //3.4秒后回收随机框
    {
        CancelInvoke("AddRandomNum");
        yield return new WaitForSeconds(3.4f);
       num = 0;
        transform.parent.parent.GetComponent<RandomReward_gui>().PushInstance(gameObject);

        if (isdia)
        {
            transform.parent.parent.GetComponent<RandomReward_gui>().AddGameReward(isdia);
        }
        else
        {
            transform.parent.parent.GetComponent<RandomReward_gui>().AddGoodReward();
        }
    }

    public void UpdateAnimation()
    {
        m_warte.spriteName = SpList[index];
        index++;
        if (index >= 6)
        {
            index = 0;
        }
    }

    /// <summary>
    /// The parameter num hides the field. The clones are children of this box and are destroyed at
    /// 3.7 seconds.
    /// </summary>
    void InstantiateReward(int num, GameObject obj)
    {
        if(num <= 0)
        {
            num = 1;
        }
        for (int i = 0; i < num; ++i)
        {
            GameObject temp = GameObject.Instantiate(obj);
            temp.transform.SetParent(transform);
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            temp.transform.localEulerAngles = Vector3.zero;
            temp.SetActive(true);
            Destroy(temp, 3.7f);
        }
    }
}
