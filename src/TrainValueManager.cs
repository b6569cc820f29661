using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the character's values: hunger, thirst, fatigue, cleanliness and affection, kept in
/// PlayerPrefs as "TrainValue" + tag. A new game starts with the needs full and no affection. Time
/// away is split into the managers' segments: hunger, thirst and cleanliness lose ceil(length / 15)
/// a segment, fatigue gains a third of a positive segment and loses a ninth of a negative one.
/// </summary>
public class TrainValueManager : MonoBehaviour, IMessage
{
    public static TrainValueManager _instance;

    // What one food, drink or bath item raises its value by.
    const int ItemValue = 50;

    HungerManager m_hunger = new HungerManager();
    ThirstManager m_thirst = new ThirstManager();
    FatigueManager m_fatigue = new FatigueManager();
    CleanlinessManager m_cleanliness = new CleanlinessManager();
    GoodFeelingManager m_goodFeeling = new GoodFeelingManager();
    Dictionary<TrainValueTag, BasisValue> m_values;

    void Awake()
    {
        _instance = this;
        m_hunger.Init(Load(TrainValueTag.Hunger, 100));
        m_thirst.Init(Load(TrainValueTag.Thirst, 100));
        m_fatigue.Init(Load(TrainValueTag.Fatigue, 100));
        m_cleanliness.Init(Load(TrainValueTag.Cleanliness, 100));
        m_goodFeeling.Init(Load(TrainValueTag.GoodFeeling, 0));
        m_values = new Dictionary<TrainValueTag, BasisValue> {
            { TrainValueTag.Hunger, m_hunger }, { TrainValueTag.Thirst, m_thirst }, { TrainValueTag.Fatigue, m_fatigue },
            { TrainValueTag.Cleanliness, m_cleanliness }, { TrainValueTag.GoodFeeling, m_goodFeeling } };
    }

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    int Load(TrainValueTag tag, int value)
    {
        return PlayerPrefs.GetInt("TrainValue" + tag, value);
    }

    void Save()
    {
        foreach (KeyValuePair<TrainValueTag, BasisValue> value in m_values)
        {
            PlayerPrefs.SetInt("TrainValue" + value.Key, value.Value.GetValue());
        }
    }

    public int GetValue(TrainValueTag tag)
    {
        return m_values[tag].GetValue();
    }

    public void AddValue(int value, TrainValueTag tag, int arg = 0)
    {
        m_values[tag].AddValue(value);
        Save();
    }

    public void RunTimeCleanlinessValue()
    {
        if (UseItem(TrainValueTag.Cleanliness, 24))
        {
            BehaviorManager._instance.PlayCleanlinessBehavior();
        }
    }

    public void RunTimeHungerSnacksValue()
    {
        if (UseItem(TrainValueTag.Hunger, 22, 20))
        {
            BehaviorManager._instance.PlayhungerBehavior();
        }
    }

    public void RunTimeThirstValue()
    {
        if (UseItem(TrainValueTag.Thirst, 21))
        {
            BehaviorManager._instance.PlayThirstBehavior();
        }
    }

    /// <summary>
    /// Uses the first owned item of the types, in order: one fewer, handed to the behaviour, and
    /// its value raised.
    /// </summary>
    bool UseItem(TrainValueTag tag, params int[] types)
    {
        foreach (int type in types)
        {
            foreach (int id in game_data._instance.get_itemList(type))
            {
                if (game_player._instance.get_item_num(id.ToString()) > 0)
                {
                    game_player._instance.cost_item(id, 1);
                    BehaviorManager._instance.SetUseItemData(game_data._instance.get_t_item(id));
                    AddValue(ItemValue, tag);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Lessens the value by the cost of the segments, when there is one.
    /// </summary>
    void Lessen(BasisValue value, List<int> segments)
    {
        int cost = 0;
        foreach (int segment in segments)
        {
            cost += (int)Math.Ceiling(segment / 15.0);
        }
        if (cost > 0)
        {
            value.LessenValue(cost);
        }
    }

    void TimeAway(int time, string virtuaTime)
    {
        Lessen(m_hunger, m_hunger.GetGameHungerCount(time, virtuaTime));
        Lessen(m_thirst, m_thirst.GetGameThirstCount(time, virtuaTime));
        foreach (int segment in m_fatigue.GetGameFatigueCount(time, virtuaTime))
        {
            if (segment > 0)
            {
                m_fatigue.AddValue(segment / 3);
            }
            else
            {
                m_fatigue.LessenValue(-segment / 9);
            }
        }
        Lessen(m_cleanliness, m_cleanliness.GetGameCleanlinessCount(time, virtuaTime));
        Save();
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "Start_game_timeCalculate")
        {
            TimeAway(int.Parse(message.m_string[0].ToString()), message.m_string[1].ToString());
        }
        else if (message.m_type == "Train_bathe")
        {
            RunTimeCleanlinessValue();
        }
        else if (message.m_type == "less_GoogFeeling")
        {
            m_goodFeeling.LessenValue((int)message.m_ints[0]);
            Save();
        }
        else if (message.m_type == "temp_value_add")
        {
            Save();
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }
}
