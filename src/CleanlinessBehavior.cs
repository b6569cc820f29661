/*
 * Keeps the item last picked for bathing. StartCleanliness only starts the cleanliness value run,
 * while PlayCleanliness sends play_director with the first two comma parts of the item's value_0.
 */
using UnityEngine;


public class CleanlinessBehavior
{
    s_t_item _s_item = new s_t_item();


    public CleanlinessBehavior()
    {
    }

    public void StartCleanliness()
    {
        TrainValueManager._instance.RunTimeCleanlinessValue();
    }
    public void PlayCleanliness()
    {
        Debug.Log(string.Format("播放洗澡动作： 使用的是 {0}  ID：{1}", _s_item.name, _s_item.id));

        string[] temp = _s_item.value_0.Split(',');
        if (temp.Length>1)
        {
            //启动下一段剧情
            s_message m = new s_message();
            m.m_type = "play_director";
            m.m_string.Add(temp[0]);
            m.m_string.Add(temp[1]);
            cmessage_center._instance.add_message(m);
        }
    }

    public void SetUseItemData(s_t_item _item)
    {
        // A null item is ignored, keeping the previous one.
        if (_item != null)
        {
            _s_item = _item;
        }
    }

}
