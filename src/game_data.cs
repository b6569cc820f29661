/*
 * Loads the game's text tables once, then answers lookups from memory. load_txt reads each table
 * through dbc by row and column index. It fills dictionaries keyed by id or text key, and lists
 * kept in row order. The language table must load before the item table, because item names and
 * value_2 cells are resolved through get_t_language as rows are read. The settings table fills the
 * three public fields. Id lists are handed out as copies, while the album, level and StartBehavior
 * lists are the stored objects themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's text tables (Resources txt/), loaded once by load_txt, and the texts by key.
/// </summary>
public class game_data : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until this component has woken.
    /// </summary>
    public static game_data _instance;

    public int m_review;
    public string m_AttentionURL;
    public e_distribution_channel m_distribution_channel;

    /// <summary>
    /// Set before any table is read, so a parse error partway leaves the tables partly filled, and
    /// later load_txt calls return without retrying.
    /// </summary>
    private bool m_loaded;
    private Dictionary<string, string> m_language = new Dictionary<string, string>();
    private Dictionary<string, string> m_explain = new Dictionary<string, string>();
    private Dictionary<int, s_t_item> m_items = new Dictionary<int, s_t_item>();
    /// <summary>
    /// Item ids grouped by item type, each list in table row order.
    /// </summary>
    private Dictionary<int, List<int>> m_itemLists = new Dictionary<int, List<int>>();
    private Dictionary<int, s_t_compose> m_composes = new Dictionary<int, s_t_compose>();
    /// <summary>
    /// Compose ids in row order; a repeated id is listed again, while m_composes keeps only the
    /// last row with that id.
    /// </summary>
    private List<int> m_composeIds = new List<int>();
    private List<s_t_value> m_album = new List<s_t_value>();
    private Dictionary<int, s_t_memory> m_memories = new Dictionary<int, s_t_memory>();
    private List<int> m_memoryIds = new List<int>();
    private List<s_t_level> m_levels = new List<s_t_level>();
    private List<s_t_StartBehavior> m_startBehaviors = new List<s_t_StartBehavior>();

    void Awake()
    {
        _instance = this;
    }

    dbc load(string name)
    {
        dbc txt = new dbc();
        txt.load_txt(name, 0);
        return txt;
    }

    /// <summary>
    /// Column 0 is the key and column 1 the text; a repeated key keeps the later row's text.
    /// </summary>
    void load_texts(string name, Dictionary<string, string> texts)
    {
        dbc txt = load(name);
        for (int i = 0; i < txt.get_y(); i++)
        {
            texts[txt.get(0, i)] = txt.get(1, i);
        }
    }

    public void load_txt()
    {
        // A second call does nothing, so rows are never appended twice to the lists.
        if (m_loaded)
        {
            return;
        }
        m_loaded = true;

        // Language loads first because the item rows below look up their texts in it.
        load_texts("language", m_language);
        load_texts("explain", m_explain);

        Dictionary<string, string> settings = new Dictionary<string, string>();
        load_texts("settings", settings);
        // A missing settings key throws KeyNotFoundException, and a non-numeric m_review throws
        // FormatException.
        m_review = int.Parse(settings["m_review"]);
        m_AttentionURL = settings["m_AttentionURL"];
        // Enum.Parse matches member names case-sensitively and throws ArgumentException on an
        // unknown name; a numeric cell such as "1" is also accepted and gives
        // channel_android_overseas.
        m_distribution_channel = (e_distribution_channel)Enum.Parse(typeof(e_distribution_channel), settings["m_distribution_channel"]);

        // The name and value_2 columns are language keys; the rows keep their texts.
        dbc txt = load("item");
        // Each row needs the 17 columns 0 to 16 in this fixed order; every numeric cell goes
        // through int.Parse, so an empty or non-numeric cell throws.
        for (int i = 0; i < txt.get_y(); i++)
        {
            s_t_item item = new s_t_item();
            item.id = int.Parse(txt.get(0, i));
            item.name = get_t_language(txt.get(1, i));
            item.icon = txt.get(2, i);
            item.text = txt.get(3, i);
            item.res = txt.get(4, i);
            item.type = int.Parse(txt.get(5, i));
            item.type_ex = int.Parse(txt.get(6, i));
            item.index = int.Parse(txt.get(7, i));
            item.value_0 = txt.get(8, i);
            item.value_2 = get_t_language(txt.get(9, i));
            item.isSexy = int.Parse(txt.get(10, i));
            item.resDuration = int.Parse(txt.get(11, i));
            item.dia_cost = int.Parse(txt.get(12, i));
            item.gold = int.Parse(txt.get(13, i));
            item.source = int.Parse(txt.get(14, i));
            item.showLevel = int.Parse(txt.get(15, i));
            item.goods = int.Parse(txt.get(16, i));
            // A repeated id replaces the earlier row here but is still appended to its type list
            // below, so it appears in that list twice.
            m_items[item.id] = item;
            if (!m_itemLists.ContainsKey(item.type))
            {
                m_itemLists[item.type] = new List<int>();
            }
            m_itemLists[item.type].Add(item.id);
        }

        txt = load("compose");
        for (int i = 0; i < txt.get_y(); i++)
        {
            s_t_compose compose = new s_t_compose();
            compose.id = int.Parse(txt.get(0, i));
            compose.key = txt.get(1, i);
            compose.luckType = txt.get(2, i);
            compose.tag = int.Parse(txt.get(3, i));
            compose.playBehavior = txt.get(4, i);
            compose.behaviorTime = int.Parse(txt.get(5, i));
            compose.demand_0 = int.Parse(txt.get(6, i));
            compose.value_0 = int.Parse(txt.get(7, i));
            compose.demand_1 = int.Parse(txt.get(8, i));
            compose.value_1 = int.Parse(txt.get(9, i));
            compose.demand_2 = int.Parse(txt.get(10, i));
            compose.value_2 = int.Parse(txt.get(11, i));
            compose.demand_3 = int.Parse(txt.get(12, i));
            compose.value_3 = int.Parse(txt.get(13, i));
            compose.demand_4 = int.Parse(txt.get(14, i));
            compose.value_4 = int.Parse(txt.get(15, i));
            m_composes[compose.id] = compose;
            m_composeIds.Add(compose.id);
        }

        // Album rows are kept only as a list, so rows with repeated ids all stay.
        txt = load("album");
        for (int i = 0; i < txt.get_y(); i++)
        {
            s_t_value value = new s_t_value();
            value.id = int.Parse(txt.get(0, i));
            value.key = txt.get(1, i);
            value.value_0 = txt.get(2, i);
            value.value_1 = txt.get(3, i);
            m_album.Add(value);
        }

        // Memories are indexed by m_id and also listed in row order, the same way as compose rows.
        txt = load("memory");
        for (int i = 0; i < txt.get_y(); i++)
        {
            s_t_memory memory = new s_t_memory();
            memory.m_id = int.Parse(txt.get(0, i));
            memory.m_index = txt.get(1, i);
            memory.m_godFeel = txt.get(2, i);
            memory.m_icon = txt.get(3, i);
            memory.m_slogan = txt.get(4, i);
            memory.m_playScript = txt.get(5, i);
            memory.m_UnlockExplan = txt.get(6, i);
            memory.m_lockExplan = txt.get(7, i);
            m_memories[memory.m_id] = memory;
            m_memoryIds.Add(memory.m_id);
        }

        // Level rows keep table order; nothing sorts them by level.
        txt = load("level");
        for (int i = 0; i < txt.get_y(); i++)
        {
            s_t_level level = new s_t_level();
            level.level = int.Parse(txt.get(0, i));
            level.experience = int.Parse(txt.get(1, i));
            m_levels.Add(level);
        }

        txt = load("StartBehavior");
        for (int i = 0; i < txt.get_y(); i++)
        {
            s_t_StartBehavior start = new s_t_StartBehavior();
            start.tag = int.Parse(txt.get(0, i));
            start.needValue = int.Parse(txt.get(1, i));
            m_startBehaviors.Add(start);
        }
    }

    /// <summary>
    /// The text of a key; a missing key is its own text, and a null key has none.
    /// </summary>
    public string get_t_language(string key)
    {
        string text;
        return key == null ? "" : m_language.TryGetValue(key, out text) ? text : key;
    }

    /// <summary>
    /// The explanation of an item's text key, parts separated by "/"; a missing key is its own text.
    /// </summary>
    public string get_explain_language(string key)
    {
        string text;
        // Unlike get_t_language there is no null check, so a null key makes TryGetValue throw
        // ArgumentNullException.
        return m_explain.TryGetValue(key, out text) ? text : key;
    }

    /// <summary>
    /// The item row, null when unknown.
    /// </summary>
    public s_t_item get_t_item(int id)
    {
        s_t_item item;
        return m_items.TryGetValue(id, out item) ? item : null;
    }

    /// <summary>
    /// The ids of the items of a type, in table order.
    /// </summary>
    public List<int> get_itemList(int type)
    {
        List<int> list;
        // Returns a copy, so callers may reorder or trim it safely; an unknown type yields a new
        // empty list.
        return m_itemLists.TryGetValue(type, out list) ? new List<int>(list) : new List<int>();
    }

    /// <summary>
    /// The compose row, null when unknown.
    /// </summary>
    public s_t_compose get_t_compose(int id)
    {
        s_t_compose compose;
        return m_composes.TryGetValue(id, out compose) ? compose : null;
    }

    public List<int> get_composeList()
    {
        return new List<int>(m_composeIds);
    }

    public List<s_t_value> get_t_Album()
    {
        // Returns the stored list itself, so a caller's change alters the album for every later
        // caller.
        return m_album;
    }

    public List<int> get_memoryList()
    {
        return new List<int>(m_memoryIds);
    }

    public s_t_memory get_t_memory(int id)
    {
        s_t_memory memory;
        return m_memories.TryGetValue(id, out memory) ? memory : null;
    }

    public List<s_t_level> get_LevelList()
    {
        // The stored list, not a copy; changes made by callers persist.
        return m_levels;
    }

    public List<s_t_StartBehavior> get_StartBehaviorList()
    {
        // The stored list, not a copy; changes made by callers persist.
        return m_startBehaviors;
    }
}
