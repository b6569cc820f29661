using UnityEngine;

/// <summary>
/// The backpack of owned items. Its page m_gui holds a cell for each owned item; "close" goes back
/// to the caller.
/// </summary>
public class BackpackManager : MonoBehaviour
{
    public static BackpackManager _instance;

    public GameObject m_gui;
    public GameObject m_pack_res;
    public float m_offsetX = 143f;
    private int m_HmaxCount = 7;

    private GameObject m_callTarget;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Whether an item of the type is owned.
    /// </summary>
    public bool HasItemOfType(int type)
    {
        return game_data._instance.get_itemList(type).Exists(id => game_player._instance.get_item_num(id.ToString()) > 0);
    }

    /// <summary>
    /// Lists every item type's owned items, in table order.
    /// </summary>
    public GameObject openShopGUI(GameObject callTarget)
    {
        m_callTarget = callTarget;
        m_callTarget.SetActive(false);
        sys._instance.remove_child(m_gui);
        int index = 0;
        for (int type = 1; type < 100; type++)
        {
            foreach (int id in game_data._instance.get_itemList(type))
            {
                if (game_player._instance.get_item_num(id.ToString()) <= 0)
                {
                    continue;
                }
                GameObject cell = Instantiate(m_pack_res);
                cell.name = id.ToString();
                cell.transform.parent = m_gui.transform;
                cell.transform.localPosition = new Vector3(m_offsetX * (index % m_HmaxCount), -214 * (index / m_HmaxCount), 0);
                cell.SetActive(true);
                cell.GetComponent<pack_res>().init(id, index);
                index++;
            }
        }
        m_gui.SetActive(true);
        return m_gui;
    }

    void click(GameObject obj)
    {
        if (obj.name == "close")
        {
            m_gui.SetActive(false);
            m_callTarget.SetActive(true);
        }
    }
}
