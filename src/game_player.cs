using System;
using UnityEngine;

/// <summary>
/// The player's state, all kept in PlayerPrefs: items ("item_" + id), diamonds ("dia"), gold
/// ("gold"), generic ints ("value_" + key), behaviour counts ("behavior_" + id) and the time of
/// the last save ("last_game_time").
/// </summary>
public class game_player : MonoBehaviour
{
    public static game_player _instance;

    /// <summary>
    /// A new game's items, as (id, count) pairs: the starter clothes, the default hair and makeup,
    /// some food, drink and bath items and the sofa.
    /// </summary>
    private static readonly int[] m_newGameItems = {
        1000009, 1, 10007, 1, 1000010, 1, 600005, 1, 600006, 1, 60010, 1, 30013, 1,
        150002, 1, 160002, 1, 170001, 1, 180001, 1,
        220001, 2, 200001, 3, 210001, 4, 240001, 2, 300001, 1 };

    void Awake()
    {
        _instance = this;
    }

    public int get_item_num(string id)
    {
        return PlayerPrefs.GetInt("item_" + id);
    }

    public void set_item_num(int id, int num)
    {
        PlayerPrefs.SetInt("item_" + id, num);
    }

    public void add_item(int id, int num)
    {
        set_item_num(id, get_item_num(id.ToString()) + num);
    }

    public void cost_item(int id, int num)
    {
        add_item(id, -num);
    }

    public int get_dia()
    {
        return PlayerPrefs.GetInt("dia");
    }

    public void add_dia(int num)
    {
        PlayerPrefs.SetInt("dia", get_dia() + num);
    }

    /// <summary>
    /// Spends the diamonds when the balance covers them; otherwise offers a recharge (posting
    /// msgA, "show_recharge_gui" when null) or cancel (posting msgB) and spends nothing.
    /// </summary>
    public bool cost_dia(int num, string msgA = null, string msgB = null)
    {
        if (!dia_enough(num, msgA, msgB))
        {
            return false;
        }
        PlayerPrefs.SetInt("dia", get_dia() - num);
        return true;
    }

    /// <summary>
    /// The check and offer of cost_dia, without spending.
    /// </summary>
    public bool isDiaEnough(int num, GameObject pageObj, s_t_item item, object arg3)
    {
        return dia_enough(num, null, null);
    }

    bool dia_enough(int num, string msgA, string msgB)
    {
        if (get_dia() >= num)
        {
            return true;
        }
        s_message recharge = new s_message();
        recharge.m_type = msgA == null ? "show_recharge_gui" : msgA;
        s_message cancel = new s_message();
        cancel.m_type = msgB;
        game_data data = game_data._instance;
        sys._instance.Select_dialog_box(data.get_t_language("label_random_tips43"), data.get_t_language("remind_dia"),
            data.get_t_language("shop_button10"), data.get_t_language("button_know03"), recharge, cancel, null, null, true);
        return false;
    }

    public int get_gold()
    {
        return PlayerPrefs.GetInt("gold");
    }

    public void cost_gold(int num)
    {
        PlayerPrefs.SetInt("gold", get_gold() - num);
    }

    public bool has_value(string key)
    {
        return PlayerPrefs.HasKey("value_" + key);
    }

    public int get_value_int(string key)
    {
        return PlayerPrefs.GetInt("value_" + key);
    }

    public void set_value_int(string key, int value, bool flag = false)
    {
        PlayerPrefs.SetInt("value_" + key, value);
    }

    public int get_Behavior_num(string id)
    {
        return PlayerPrefs.GetInt("behavior_" + id);
    }

    public void add_Behavior_num(int id, int num)
    {
        PlayerPrefs.SetInt("behavior_" + id, get_Behavior_num(id.ToString()) + num);
    }

    /// <summary>
    /// "y/M/d/H/m/s" of the last save (pause or quit), now when there was none.
    /// </summary>
    public string GetLastGameTime()
    {
        return PlayerPrefs.HasKey("last_game_time") ? PlayerPrefs.GetString("last_game_time") : time_text(DateTime.Now);
    }

    string time_text(DateTime time)
    {
        return string.Format("{0}/{1}/{2}/{3}/{4}/{5}", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerPrefs.SetString("last_game_time", time_text(DateTime.Now));
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetString("last_game_time", time_text(DateTime.Now));
    }

    /// <summary>
    /// A new game: the starting items, 300 diamonds and 500 gold, the name, and first-run stage 1
    /// (NewTrainGameInitValue), which ManagerCtrl.GameOrder reads next.
    /// </summary>
    public void NewGameInitValue(string name = null)
    {
        if (name != null)
        {
            PlayerPrefs.SetString("player_name", name);
        }
        for (int i = 0; i < m_newGameItems.Length; i += 2)
        {
            set_item_num(m_newGameItems[i], m_newGameItems[i + 1]);
        }
        PlayerPrefs.SetInt("dia", 300);
        PlayerPrefs.SetInt("gold", 500);
        PlayerPrefs.SetInt("NewTrainGameInitValue", 1);
    }
}
