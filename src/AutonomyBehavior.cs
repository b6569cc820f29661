/*
 * Builds a pool of actions the player can do now and plays one at random through BehaviorManager.
 * Entries come from owned items of one item type whose value_0 holds a script, and from compose
 * recipes whose item demands the backpack meets. Each entry becomes a ClothesData holding the
 * script string and its duration. The pool is filled only in the constructor, so later inventory
 * changes do not reach it unless a new instance is made.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain record of one playable entry; only the id, script and time constructor is used here, so
/// index stays 0.
/// </summary>
public class ClothesData
{
    public int index;
    public int DataID;
    public string DataRes;
    public int time;
    public ClothesData()
    {

    }
    public ClothesData(int index, int id, string res)
    {
        this.index = index;
        this.DataID = id;
        this.DataRes = res;
    }
    public ClothesData(int index, int id, string res, int time)
    {
        this.index = index;
        this.DataID = id;
        this.DataRes = res;
        this.time = time;
    }
    public ClothesData( int id, string res, int time)
    {
        this.DataID = id;
        this.DataRes = res;
        this.time = time;
    }
}

public class AutonomyBehavior
{
    List<ClothesData> BehaviorList = new List<ClothesData>();
    public AutonomyBehavior()
    {
        BuildBehaviorList();
    }

    public void PlayAutonomyBehavior()
    {
        RandomBehavior();
    }

    void RandomBehavior()
    {
        if (BehaviorList.Count == 0)
        {
            return;
        }

        // Random.Range with int arguments excludes the upper bound, so with 3 entries index is 0,
        // 1 or 2; an empty pool returns above and plays nothing.
        int index = Random.Range(0, BehaviorList.Count);

        Debug.Log(string.Format("播放随机动作：{0} ", BehaviorList[index]));

        // DataRes is passed on as a director name, which UpdateAction plays only when it splits by
        // commas into at least two parts.
        BehaviorManager._instance.UpdateAction(BehaviorList[index].DataRes, BehaviorList[index].time);
    }

    void BuildBehaviorList()
    {
        BehaviorList.Clear();

        //我拥有的物品
        AllCanDoBehavior(30);
        //我拥有的通用动作
        AllCanDoGeneralBehavior();
        //我拥有的动作
        AllCanDoBehavior();
    }

    /// <summary>
    /// 我拥有的物品
    /// </summary>
    /// <param name="type"></param>
    void AllCanDoBehavior(int type)
    {
        List<int> list = game_data._instance.get_itemList(type);

        for (int i = 0; i < list.Count; i++)
        {
            int itemID = list[i];

            s_t_item itemData = game_data._instance.get_t_item(itemID);

            // While m_review is 1, items with isSexy above zero are left out of the pool.
            if (game_data._instance.m_review == 1 && itemData.isSexy > 0)
            {
                continue;
            }

            //快活值 不是0
            int _num = game_player._instance.get_item_num(itemID.ToString());

            // An item counts only when at least one is owned and value_0 names a script; null,
            // empty and "0" all mean no script.
            if (_num > 0 && itemData.value_0 != null && itemData.value_0 != string.Empty && itemData.value_0 != "0")
            {
                BehaviorList.Add(new ClothesData(itemData.id, itemData.value_0, itemData.resDuration));
            }
        }
    }

    /// <summary>
    /// 我拥有的动作-通用
    /// </summary>
    void AllCanDoGeneralBehavior()
    {
    }

    /// <summary>
    /// 我拥有的动作
    /// </summary>
    void AllCanDoBehavior()
    {
        List<int> composeIds = game_data._instance.get_composeList();

        for (int i = 0; i < composeIds.Count; i++)
        {
            int id = composeIds[i];

            s_t_compose composeData = game_data._instance.get_t_compose(id);

            if (FindItemNum(composeData))
            {
                BehaviorList.Add(new ClothesData(composeData.id, composeData.playBehavior, composeData.behaviorTime));
            }
        }
    }

    /// <summary>
    /// 判断背包是否有相应组合道具
    /// </summary>
    /// <param name="_s_item"></param>
    /// <returns></returns>
    bool FindItemNum(s_t_compose _s_item)
    {
        // All five demand/value pairs must pass, and the first that fails returns false. Example:
        // a slot needing 2 of an item passes with 3 owned and fails with 1.
        if (!HasEnoughItem(_s_item.demand_0, _s_item.value_0))
        {
            return false;
        }

        if (!HasEnoughItem(_s_item.demand_1, _s_item.value_1))
        {
            return false;
        }

        if (!HasEnoughItem(_s_item.demand_2, _s_item.value_2))
        {
            return false;
        }

        if (!HasEnoughItem(_s_item.demand_3, _s_item.value_3))
        {
            return false;
        }

        if (!HasEnoughItem(_s_item.demand_4, _s_item.value_4))
        {
            return false;
        }

        return true;
    }
    
    bool HasEnoughItem(int itemId, int num)
    {
        // A required count of 0 marks an unused slot, so its item id is never looked up.
        if (num == 0)
        {
            return true;
        }
        //所需物品数量
        int _num = game_player._instance.get_item_num(itemId.ToString());

        if (_num >= num)
        {
            return true;
        }
        return false;
    }

}
