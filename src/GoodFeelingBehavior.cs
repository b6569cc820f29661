/*
 * Plays the reaction to a gift by posting a "play_director" message built from the item's value_0
 * field.
 */
using UnityEngine;

public class GoodFeelingBehavior
{
    /// <summary>
    /// Starts as an empty item. SetUseItemData ignores null, so the last non-null item stays in
    /// use.
    /// </summary>
    private s_t_item _s_item = new s_t_item();
    public void PlayGoodFeelingBehavior()
    {
        Debug.Log(string.Format("播放收到礼物的动作： 送的是 {0}  ID：{1}", _s_item.name, _s_item.id));

        s_message message = new s_message();
        // value_0 is read as a comma-separated pair. Only the first two parts are sent, and a
        // value without a comma posts nothing.
        var r = _s_item.value_0.Split(','); 
        if (r.Length > 1)
        {
            message.m_type = "play_director";
            message.m_string.Add(r[0]);
            message.m_string.Add(r[1]);
            cmessage_center._instance.add_message(message);
        }
    }

    public void SetUseItemData(s_t_item _item)
    {
        if(_item != null)
            _s_item = _item;
    }
}
