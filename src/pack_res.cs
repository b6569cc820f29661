using UnityEngine;

/// <summary>
/// An item cell of the grids: children "icon" (texture), "name", "price" (with the currency sprite
/// "price/money"), "num" (owned count) and "lock". The page of a cell is the parent of its grid root.
/// </summary>
public class pack_res : MonoBehaviour
{
    public bool m_isLock;

    private s_t_item m_item;

    private bool m_holding;

    public void init(int id, int index)
    {
        s_t_item item = game_data._instance.get_t_item(id);
        show(item, game_player._instance.get_item_num(id.ToString()), false);
    }

    public void initGift(s_t_item item, int index, bool isLock)
    {
        m_holding = true;
        show(item, game_player._instance.get_item_num(item.id.ToString()), isLock);
    }

    public void InitCompose(s_t_compose item, int index, bool isLock)
    {
        m_holding = true;
        show(item.id.ToString(), game_data._instance.get_t_language(item.key), 0, false, game_player._instance.get_Behavior_num(item.id.ToString()), isLock);
    }

    public void InitNewbieGuide(int id)
    {
        init(id, 0);
    }

    /// <summary>
    /// The collections' cells (initGift, InitCompose) are HoldingPageManager's buttons: their icon sends it the click,
    /// and it reads the cell's name and lock from the icon's parent.
    /// </summary>
    void click(GameObject obj)
    {
        if (m_holding)
        {
            HoldingPageManager._instance.SendMessage("click", transform.Find("icon").gameObject);
        }
    }

    void show(s_t_item item, int num, bool isLock)
    {
        m_item = item;
        show(item.icon, item.name, item.dia_cost > 0 ? item.dia_cost : item.get_cost(), item.dia_cost > 0, num, isLock);
    }

    /// <summary>
    /// A price of 0 (free, recharge, compose) hides the price.
    /// </summary>
    void show(string icon, string name, int price, bool isDia, int num, bool isLock)
    {
        m_isLock = isLock;
        transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + icon) as Texture;
        transform.Find("name").GetComponent<UILabel>().text = name;
        transform.Find("price").GetComponent<UILabel>().text = price.ToString();
        transform.Find("price/money").GetComponent<UISprite>().spriteName = isDia ? "dia" : "gold";
        transform.Find("price").gameObject.SetActive(price > 0);
        transform.Find("num").GetComponent<UILabel>().text = num.ToString();
        transform.Find("lock").gameObject.SetActive(isLock);
    }

    /// <summary>
    /// NGUI's click on the cell. Recharge items go to the app store, whose payment posts
    /// "recharge2"; a gift is chosen with "gift_selected"; the others open the buy dialog on the cell's page.
    /// </summary>
    void OnClick()
    {
        if (m_item == null)
        {
            return;
        }
        switch (m_item.type)
        {
            case 8:
                AppStore.Buy(m_item.id, delegate (int id)
                {
                    s_message msg = new s_message();
                    msg.m_type = "recharge2";
                    msg.m_ints.Add(id);
                    cmessage_center._instance.add_message(msg);
                });
                break;
            case 23:
                s_message gift = new s_message();
                gift.m_type = "gift_selected";
                gift.m_ints.Add(m_item.id);
                cmessage_center._instance.add_message(gift);
                break;
            default:
                ShopManager._instance.OpenBuyDialog(m_item, transform.parent.parent.gameObject);
                break;
        }
    }
}
