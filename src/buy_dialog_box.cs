using UnityEngine;

/// <summary>
/// The buy dialog of an item: children "icon", "name", "text", "price" (with "price/money"), the
/// buttons "bt_ok" (buy) and "close".
/// </summary>
public class buy_dialog_box : MonoBehaviour
{
    private s_t_item m_item;
    private GameObject m_callTarget;
    private bool m_isBuy;

    /// <summary>
    /// isBuy false (the tutorial) only shows the item: the tutorial grants it itself.
    /// </summary>
    public void openDialog(s_t_item item, GameObject callTarget, bool isBuy)
    {
        m_item = item;
        m_callTarget = callTarget;
        m_isBuy = isBuy;
        transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
        transform.Find("name").GetComponent<UILabel>().text = item.name;
        transform.Find("text").GetComponent<UILabel>().text = game_data._instance.get_explain_language(item.text);
        transform.Find("price").GetComponent<UILabel>().text = (item.dia_cost > 0 ? item.dia_cost : item.get_cost()).ToString();
        transform.Find("price/money").GetComponent<UISprite>().spriteName = item.dia_cost > 0 ? "dia" : "gold";
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The clothing offered for watching an ad: the first top not owned yet, added and worn.
    /// </summary>
    public void Primaryclothing(GameObject callTarget)
    {
        AdService.ShowRewardedAd(delegate ()
        {
            foreach (int id in game_data._instance.get_itemList(1))
            {
                if (game_player._instance.get_item_num(id.ToString()) == 0)
                {
                    s_t_item item = game_data._instance.get_t_item(id);
                    game_player._instance.add_item(id, 1);
                    sys._instance.use_item(item, false, true);
                    sys._instance.prompt_dialog_box(item.name + game_data._instance.get_t_language("label_random_tips89"));
                    return;
                }
            }
        });
    }

    /// <summary>
    /// Diamond items are bought by ShopManager on the caller's page; gold items by the "buy_item" message.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.name == "bt_ok")
        {
            gameObject.SetActive(false);
            if (!m_isBuy)
            {
                return;
            }
            if (m_item.dia_cost > 0)
            {
                ShopManager._instance.buyItem(m_item, false, m_callTarget);
            }
            else
            {
                s_message msg = new s_message();
                msg.m_type = "buy_item";
                msg.m_object.Add(m_item);
                cmessage_center._instance.add_message(msg);
            }
        }
        else if (obj.name == "close")
        {
            gameObject.SetActive(false);
        }
    }
}
