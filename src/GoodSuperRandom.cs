/*
 * Runs a timed bonus round for the good-feeling value. Init starts ReadyTime, which fills a
 * 3600-point pool, shows a countdown and then turns on the 15-second timer that Update drives
 * through Timer2. Each press on AddGood takes 20 points from the pool, or 30 with a 15 percent
 * chance, and adds them through TrainValueManager. Each press also shrinks the big icon as the
 * pool empties and spawns two short-lived reward objects. The round ends when the pool runs out or
 * the timer reaches zero; both paths stop the timer and call HightFeelGUI(1).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

public class GoodSuperRandom : MonoBehaviour
{
    public static GoodSuperRandom _instance;
    /// <summary>
    /// 好感度预置体
    /// </summary>
    public GameObject m_good;
    public GameObject m_goodBig;
    public GameObject GoodSuper;
    public GameObject readyTime;
    /// <summary>
    /// 显示Timer
    /// </summary>
    public UILabel m_TimeLabel;
    /// <summary>
    /// 显示数字
    /// </summary>
    public UILabel m_NumLabel;
    /// <summary>
    /// 超级奖励界面
    /// </summary>
    public GameObject m_SuperReward;
    /// <summary>
    /// 最大好感度数值
    /// </summary>
    public int goodReward;
    /// <summary>
    /// Seconds left in the round, and whether Update counts them down. ReadyTime sets both, and
    /// each path that ends the round clears isUpdateTime.
    /// </summary>
    private float second;
    private bool isUpdateTime;

    private void Awake()
    {
        _instance = this;
    }

    private void select(GameObject obj)
    {
        if (obj.gameObject.name == "AddGood")
        {
            int value;
            // Range(0, 100) returns 0 to 99, so 15 of the 100 values award 30.
            if (UnityEngine.Random.Range(0, 100) < 15)
            {
                value = 30;
            }
            else
            {
                value = 20;
            }
            // The round continues only while the pool is strictly larger than the award. An equal
            // or smaller pool awards what remains and ends the round: with 25 left, a roll of 30
            // awards 25.
            if (goodReward > value)
            {
                goodReward -= value;
                // The scale runs from 2 at a full pool of 3600 down toward 1; with 1800 left it is
                // 1.5.
                float num = goodReward / 3600f;
                m_goodBig.transform.localScale = new Vector3(num + 1, num + 1, num + 1);
                GoodSuper.transform.GetComponent<Animator>().SetTrigger("IsTouch");
            }
            else
            {
                value = goodReward;
                m_goodBig.SetActive(false);
                // The big icon is hidden now and turned on again 0.6 s later, when the reward
                // panel is hidden.
                StartCoroutine(ManagerCtrl._instance.DelayFunc(0.6f, () => {
                    m_SuperReward.SetActive(false);
                    m_goodBig.SetActive(true);
                }));
                TrainMainPage._instance.HightFeelGUI(1);
                goodReward = 0;
                isUpdateTime = false;
            }
            InstantiateReward(2, m_good);
            // The award is added on the last press as well, where value has been cut to the
            // remaining pool.
            TrainValueManager._instance.AddValue(value, TrainValueTag.GoodFeeling, 1);
            StartCoroutine(ManagerCtrl._instance.DelayFunc(3f, () => {
                TrainMainPage._instance.UpdateLevel();
            }));

            m_NumLabel.text = goodReward.ToString();
        }
    }

    /// <summary>
    /// 准备时间
    /// </summary>
    /// <returns></returns>
    public IEnumerator ReadyTime()
    {
        readyTime.SetActive(true);
        goodReward = 3600;
        m_NumLabel.text = 3600.ToString();
        m_SuperReward.SetActive(true);
        second = 15f;
        // The label shows whole seconds mod 60, then hundredths: 15 s shows 15:00 and 3.5 s shows
        // 03:50.
        m_TimeLabel.text = string.Format("{0:D2}:{1:D2}", (int)second % 60, (int)(second%1 *100 % 100 ));
        m_goodBig.transform.localScale = Vector3.one * 2;
       
        int time = 3;
        // The countdown shows 3, 2 and 1 one second apart, then the sign_02 text for 0.8 s, before
        // the timer starts.
        while (time > 0)
        {
            readyTime.transform.Find("BG/Time").GetComponent<UILabel>().text = time.ToString();
            readyTime.transform.Find("BG/Time").GetComponent<Animator>().SetTrigger("IsTrigger");
            yield return new WaitForSeconds(1f);
            time--;
        }
        readyTime.transform.Find("BG/Time").GetComponent<UILabel>().text = game_data._instance.get_t_language("sign_02");
        readyTime.transform.Find("BG/Time").GetComponent<Animator>().SetTrigger("IsTrigger");
        yield return new WaitForSeconds(0.8f);
        readyTime.SetActive(false);

        isUpdateTime = true;
    }

    public void Init()
    {
        StartCoroutine(ReadyTime());
        TrainMainPage._instance.HightFeelGUI(6);
    }
    /// <summary>
    /// 计时器2
    /// </summary>
    void Timer2()
    {
        second -= Time.deltaTime;
        if (second <= 0)
        {
            isUpdateTime = false;
            // Clamping to zero before the last label update makes the final frame show 00:00.
            second = 0;
            m_SuperReward.SetActive(false);
            TrainMainPage._instance.HightFeelGUI(1);
        }
        m_TimeLabel.text = string.Format("{0:D2}:{1:D2}", (int)second % 60, (int)(second % 1 * 100 % 100));
    }
    void Update()
    {
        if (isUpdateTime)
        {
            Timer2();
        }
    }
    /// <summary>
    /// 实例化奖励
    /// </summary>
    private void InstantiateReward(int num, GameObject obj)
    {
        // A count of zero or less still spawns one object, and each copy destroys itself after 3.5
        // s.
        if (num <= 0) num = 1;
        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(obj);
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.SetActive(true);
            Destroy(go, 3.5f);
        }
    }
}
