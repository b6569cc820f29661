/*
 * Starts the hunger value's runtime change through TrainValueManager and plays the eating action
 * named by the current item's value_0 for its resDuration.
 */
using UnityEngine;

public class HungerBehavior
{
    /// <summary>
    /// Keeps the last non-null item passed to SetUseItemData.
    /// </summary>
    private s_t_item _s_item = new s_t_item();

    public void StartHunger()
    {
        TrainValueManager._instance.RunTimeHungerSnacksValue();
    }
    public void PlayhungerBehavior()
    {
        Debug.Log(string.Format("播放吃饭动作： 使用的是 {0}  ID：{1}", _s_item.name, _s_item.id));
         BehaviorManager._instance.UpdateAction(_s_item.value_0,_s_item.resDuration);
    }

    public void SetUseItemData(s_t_item _item)
    {
        if(_item!=null)
            _s_item = _item;
    }
}
