/*
 * Keeps the reward boxes on screen: a pool of 16 instances placed on shuffled grid slots, plus up
 * to three super boxes. RandomGuiPostran builds the slots once, then clears the roots and refills
 * the pool at start and again on resume from pause. Time spent away becomes boxes through
 * InitGameRewardDia and InitGameRewardGood, which call UpdateReward to split the amount over
 * pooled boxes. Each RandomReward reports back through AddGameReward, AddGoodReward and
 * PushInstance to get replaced or pooled. m_posSelect is the next free slot in m_pos, and pool
 * creation and super boxes share it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomReward_gui : MonoBehaviour
{
    public int m_select = 4;
    public GameObject m_boothRes;  //随机框
    public GameObject m_boothSuperGood;  //超级红包实例
    bool m_bIsDressPart = false;       //处理整理的状态
    public GameObject DiaRoot;  //钻石红包的父物体
    public GameObject GoodRoot; //普通红包的父物体
    public GameObject GoodSuperRoot;  //超级红包的父物体
    int m_HmaxCount = 0;
    /// <summary>
    /// CreateInstance and both AddSuperReward overloads increment this, and opening a super box
    /// decrements it.
    /// </summary>
    int m_posSelect = 0;
    readonly Queue<GameObject> m_pool = new Queue<GameObject>();
    List<Vector3> m_pos = new List<Vector3>();
    public static RandomReward_gui _instance;
    bool isPause;

    private List<int> m_awardIndices = new List<int>();
    private void Awake()
    {
        // The first instance stays as _instance, and later ones do not replace it.
        if (_instance == null)
        {
            _instance = this;
        }
    }
    void Start()
    {
        RandomGuiPostran();

    }

    private void OnApplicationPause(bool pause)
    {
        // Pausing sets isPause, and the next resume rebuilds the pool and the super boxes.
        if (pause)
        {
            isPause = true;
            Debug.Log("111");

        }
        else if (!pause && isPause)
        {
            Debug.Log("000");
            RandomGuiPostran();

        }
    }

    /// <summary>
    /// 对Count个节点，每次生成最多12个
    /// </summary>
    /// <param name="Count">根节点个数</param>
    /// <returns></returns>
    public List<int> GainAward(int Count)
    {
        int Max=12;

        // Stops after Max distinct indices; each call starts a new list, so every index is below
        // this call's Count.
        if (Count<12)
        {
            Max = Count;
        }

        m_awardIndices = new List<int>();
        int temp_count = m_awardIndices.Count;


        while (temp_count < Max)
        {
            int index = UnityEngine.Random.Range(0, Count);
            if (!m_awardIndices.Contains(index))
            {
                m_awardIndices.Add(index);
                temp_count++;
            }
        }
        return m_awardIndices;
    }


    #region 数组洗牌(shuffle)的通用方法

    /// <summary>
    /// 数组洗牌(shuffle)的通用方法
    /// </summary>
    /// <typeparam name="T">数组类型</typeparam>
    /// <param name="list">需要洗牌的数组</param>
    /// <returns></returns>
    private List<T> RandomSort<T>(List<T> list)
    {
        // Each item is inserted at any of the Count + 1 places, the end included, so every order
        // is equally likely.
        System.Random random = new System.Random();
        List<T> newList = new List<T>();
        foreach (T item in list)
        {
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;
    }
    #endregion

    /// <summary>
    /// time is raised to at least 10. Saved diamonds are multiplied by 10 to turn them back into
    /// time units, so time 100 with 5 saved gives 150, which becomes one box of 15 diamonds. The
    /// saved total is then cleared.
    /// </summary>
    public void InitGameRewardDia(int time)
    {
        Debug.Log("离开时间" + time);
        if (time < 10)
        {
            time = 10;
        }
        if (PlayerPrefs.HasKey("GameRewardDia"))
        {
            int value = time + PlayerPrefs.GetInt("GameRewardDia") * 10;
            Debug.Log("上次剩余砖石" + PlayerPrefs.GetInt("GameRewardDia"));
            UpdateReward(value, RewardTag.dia);
        }
        else
        {
            UpdateReward(time, RewardTag.dia);
        }
        PlayerPrefs.SetInt("GameRewardDia", 0);
    }
    /// <summary>
    /// Saved affection adds one to one with time, so 100 saved plus 50 gives 150. With nothing
    /// saved and no time, a 2-point box follows after 2 seconds instead.
    /// </summary>
    public void InitGameRewardGood(int time)
    {
        if (time < 0)
        {
            time = 0;
        }
        if (PlayerPrefs.HasKey("GameRewardGood"))
        {
            if (PlayerPrefs.GetInt("GameRewardGood") == 0 && time == 0)
            {
                StartCoroutine(AddGameRewardGood());
                return;
            }
            int value = time + PlayerPrefs.GetInt("GameRewardGood");
            Debug.Log("上次剩余好感" + PlayerPrefs.GetInt("GameRewardGood"));
            UpdateReward(value, RewardTag.good);
        }
        else if (time > 0)
        {
            UpdateReward(time, RewardTag.good);
        }
        else
        {
            StartCoroutine(AddGameRewardGood());
        }
        PlayerPrefs.SetInt("GameRewardGood", 0);
    }

    /// <summary>
    /// Waits and retries in 2-second steps until normal runtime, then adds a 2-point affection box.
    /// </summary>
    public IEnumerator AddGameRewardGood()
    {
        yield return new WaitForSeconds(2);
        if (ManagerCtrl.IsGameNormalRuntime)
        {
            UpdateReward(2, RewardTag.good);
        }
        else
        {
            StartCoroutine(AddGameRewardGood());
        }
    }




    /// <summary>
    /// A root holds at most 6 boxes. An empty root gets a box after the delay. Otherwise the
    /// integer test total/40 &gt;= count needs, on average, a full box per box: diamond boxes
    /// holding 40 and 30 give 70/40 = 1 &lt; 2, so no new box is added.
    /// </summary>
    public void AddGameReward(bool isDia)
    {
        if (isDia)
        {
            if (DiaRoot.GetComponentsInChildren<RandomReward>().Length >= 6)
            {
                return;
            }
            if (DiaRoot.GetComponentsInChildren<RandomReward>().Length < 1)
            {
                // Passes 15 time units, which UpdateReward turns into 15/10 = 1 diamond.
                StartCoroutine(WeitAddRandom(15, 15, RewardTag.dia));
                return;
            }
            int total = 0;
            foreach (RandomReward reward in DiaRoot.GetComponentsInChildren<RandomReward>())
            {
                total += reward.num;
            }
            if (total / 40 >= DiaRoot.GetComponentsInChildren<RandomReward>().Length)
            {
                StartCoroutine(WeitAddRandom(15, 15, RewardTag.dia));
            }
        }

        else
        {
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length >= 6)
            {
                return;
            }

            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length < 1)
            {
                StartCoroutine(WeitAddRandom(2, 1, RewardTag.good));
                return;
            }
            int total = 0;
            foreach (RandomReward reward in GoodRoot.GetComponentsInChildren<RandomReward>())
            {
                total += reward.num;
            }
            if (total / 600 >= GoodRoot.GetComponentsInChildren<RandomReward>().Length)
            {
                StartCoroutine(WeitAddRandom(2, 1, RewardTag.good));
            }
        }
    }
    public void AddGoodReward()
    {
        StartCoroutine(AddReward());
    }

    /// <summary>
    /// Applies the same rule to affection boxes. While not in normal runtime, it retries every 2
    /// seconds.
    /// </summary>
    public IEnumerator AddReward()
    {
        if (ManagerCtrl.IsGameNormalRuntime)
        {
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length >= 6)
            {
                yield break;
            }
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length < 1)
            {
                StartCoroutine(WeitAddRandom(2, 1, RewardTag.good));
                yield break;
            }
            int total = 0;
            foreach (RandomReward reward in GoodRoot.GetComponentsInChildren<RandomReward>())
            {
                total += reward.num;
            }
            if (total / 600 >= GoodRoot.GetComponentsInChildren<RandomReward>().Length)
            {
                StartCoroutine(WeitAddRandom(2, 1, RewardTag.good));
            }
        }
        else
        {
            yield return new WaitForSeconds(2);
            StartCoroutine(AddReward());
        }
    }
    /// <summary>
    /// The rule is checked again after the wait, because boxes may have been paid out or added in
    /// the meantime.
    /// </summary>
    IEnumerator WeitAddRandom(float time, int num, RewardTag tag, bool isdia = true)
    {
        yield return new WaitForSeconds(time);
        int total = 0;
        GameObject Root;
        int value;
        if (tag == RewardTag.dia)
        {
            Root = DiaRoot;
            value = 40;
        }
        else
        {
            Root = GoodRoot;
            value = 600;
        }
        foreach (RandomReward reward in Root.GetComponentsInChildren<RandomReward>())
        {
            total += reward.num;
        }
        if (total / value >= Root.GetComponentsInChildren<RandomReward>().Length)
        {
            UpdateReward(num, tag);
        }
    }
    /// <summary>
    /// Splits num across ceil(num/full) boxes, at most 6 and at least 1. All boxes but the last are
    /// full; e.g. 1500 affection gives 600, 600 and 300.
    /// </summary>
    void UpdateReward(int num, RewardTag tag)
    {
        // A full diamond box holds 40 diamonds, that is 400 time units at 10 a diamond; a full
        // affection box holds 600.
        int full = tag == RewardTag.dia ? 400 : 600;
        // For 1000 diamond time units, count is ceil(1000/400) = 3. The boxes get 40, then 40,
        // then the rest, 200/10 = 20. For 5000 affection, count is capped at 6 and the last box
        // gets 2000, which Init clamps to 600.
        int count = (int)Math.Ceiling((double)num / full);
        if (count > 6)
            count = 6;
        if(count <= 0)
        {
            count = 1;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject box = GetObject();
            box.transform.localScale = Vector3.one;
            if (i == count - 1)
            {
                if (tag == RewardTag.dia)
                {
                    // Diamond amounts arrive in time units and are divided by 10 here. Affection
                    // is passed unchanged.
                    box.GetComponent<RandomReward>().Init(i, tag, num / 10);
                    box.transform.SetParent(DiaRoot.transform);
                }
                else
                {
                    box.GetComponent<RandomReward>().Init(i, tag, num);
                    box.transform.SetParent(GoodRoot.transform);
                }
                break;
            }

            num -= full;
            if (num > 0)
            {
                if (tag == RewardTag.dia)
                {
                    box.GetComponent<RandomReward>().Init(i, tag, 40);
                    box.transform.SetParent(DiaRoot.transform);
                }
                else
                {
                    box.GetComponent<RandomReward>().Init(i, tag, full);
                    box.transform.SetParent(GoodRoot.transform);
                }
            }
        }
    }
    /// <summary>
    /// Deactivates the box and queues it for reuse. A null object is ignored.
    /// </summary>
    public void PushInstance(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(false);
            m_pool.Enqueue(obj);
        }
    }
    public GameObject GetObject()
    {
        GameObject obj = m_pool.Count > 0 ? m_pool.Dequeue() : null;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// 创建并初始化当前位置
    /// </summary>
    private GameObject CreateInstance()
    {
        GameObject obj = Instantiate(m_boothRes);
        obj.transform.SetParent(GoodRoot.transform);
        obj.transform.localPosition = m_pos[m_posSelect];
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localEulerAngles = new Vector3(0, 0, 0);
        obj.SetActive(false);
        m_posSelect++;
        return obj;
    }
    /// <summary>
    /// 随机GUI的位置
    /// </summary>
    public  void RandomGuiPostran()
    {
        //获取屏幕的宽度
        if (m_pos.Count == 0)
        {
            float boardWidth = sys._instance.m_phoneViewWid;

            //获取GUI的最大宽度
            float MaxWidth = boardWidth - 80;
            m_HmaxCount = (int)(MaxWidth / 100);  //最大的宽的数量  

            //获取GUI的最大长度
            float MaxHeight = sys._instance.m_phoneViewHegith - 80;
            int rowCount = (int)(MaxHeight / 100);  //最大的高的数量



            m_pos.Clear();

            int i = 1;
            int num = 0;
            for (; i < rowCount; ++i)
            {
                for (int k = 1; k < m_HmaxCount; ++k)
                {
                    m_pos.Add(new Vector3(UnityEngine.Random.Range(-10, 10) + 100 * k, UnityEngine.Random.Range(-10, 10) + 110 * i, 0));
                    num++;
                }
            }
            RandomRewardManager._instance.SetRandomGuiPostran(false);
        }
        // Each later call empties the three roots, resets the slot index, reshuffles the slots and
        // creates 16 fresh pool instances.
        sys._instance.remove_child(DiaRoot);
        sys._instance.remove_child(GoodRoot);
        sys._instance.remove_child(GoodSuperRoot);
        m_posSelect = 0;
 
        m_pool.Clear();
        m_pos = RandomSort(m_pos);

        for (int i = 0; i < 16; i++)
        {
            GameObject temp = CreateInstance();
            temp.SetActive(false);
            m_pool.Enqueue(temp);
        }
        //如果有已经保存的超级红包
        if (PlayerPrefs.HasKey("SuperRewardNum"))
        {
            // The saved count is zeroed before the loop because AddSuperReward counts it back up,
            // up to three children.
            int num = PlayerPrefs.GetInt("SuperRewardNum");
            PlayerPrefs.SetInt("SuperRewardNum", 0);
            for (int i = 0; i < num; i++)
            {
                AddSuperReward();
            }
        }        
    }

    /// <summary>
    /// 增加超级红包
    /// </summary>
    public void AddSuperReward()
    {
        if (GoodSuperRoot.transform.childCount >= 3)
        {
            return;
        }
        GameObject box = Instantiate(m_boothSuperGood);
        box.transform.SetParent(GoodSuperRoot.transform);
        box.transform.localPosition = m_pos[m_posSelect];
        box.transform.localScale = new Vector3(1, 1, 1);
        box.transform.localEulerAngles = new Vector3(0, 0, 0);
        box.name = "AddSuperGood";
        box.SetActive(true);
        m_posSelect++;
        if (PlayerPrefs.HasKey("SuperRewardNum"))
        {
            PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("SuperRewardNum", 1);
        }
    }
    /// <summary>
    /// Places the box at the given position, yet still advances m_posSelect.
    /// </summary>
    public void AddSuperReward(Vector3 pos)
    {
        if (GoodSuperRoot.transform.childCount >= 3)
        {
            return;
        }
        GameObject box = Instantiate(m_boothSuperGood);
        box.transform.SetParent(GoodSuperRoot.transform);
        box.transform.localPosition = pos;
        box.transform.localScale = new Vector3(1, 1, 1);
        box.transform.localEulerAngles = new Vector3(0, 0, 0);
        box.name = "AddSuperGood";
        box.SetActive(true);
        m_posSelect++;
        if (PlayerPrefs.HasKey("SuperRewardNum"))
        {
            PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("SuperRewardNum", 1);
        }
    }
    /// <summary>
    /// Gives back one slot and lowers the saved count before the super reward panel opens.
    /// </summary>
    public void OnClickSuperGood()
    {
        m_posSelect--;
        GoodSuperRandom._instance.Init();
        PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") - 1);
    }
    void OnClick(GameObject obj)
    {
        if (obj.name == "AddSuperGood")
        {
            m_posSelect--;  
            // The last placed super box moves into the opened one's slot, so the slot given back is free.
            foreach (Transform box in GoodSuperRoot.transform)
                if (box.localPosition == m_pos[m_posSelect]) box.localPosition = obj.transform.localPosition;
            GoodSuperRandom._instance.Init();
            Destroy(obj);
            PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") - 1);
        }
    }

    /// <summary>
    /// Calls add_scale_anim on every child of the three roots. ShowAllObj passes the last two
    /// arguments reversed and uses 0.6 instead of 0.5.
    /// </summary>
    public void hideAllObj()
    {
        foreach (Transform temp in DiaRoot.transform)
        {
            sys._instance.add_scale_anim(temp.gameObject, 0.5f, 1, 0);
        }
        foreach (Transform temp in GoodRoot.transform)
        {
            sys._instance.add_scale_anim(temp.gameObject, 0.5f, 1, 0);
        }
        foreach (Transform temp in GoodSuperRoot.transform)
        {
            sys._instance.add_scale_anim(temp.gameObject, 0.5f, 1, 0);
        }

    }

    public void ShowAllObj()
    {
        foreach (Transform temp in DiaRoot.transform)
        {
            sys._instance.add_scale_anim(temp.gameObject, 0.6f, 0, 1);
        }
        foreach (Transform temp in GoodRoot.transform)
        {
            sys._instance.add_scale_anim(temp.gameObject, 0.6f, 0, 1);
        }
        foreach (Transform temp in GoodSuperRoot.transform)
        {
            sys._instance.add_scale_anim(temp.gameObject, 0.6f, 0, 1);
        }
    }
}
