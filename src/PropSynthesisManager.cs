/*
 * Checks and spends the item costs of a compose record (s_t_compose) against the player's counts
 * held by game_player, rolls percentage chances, and forwards a comma-separated pair to the
 * message center as a play_director message. A compose record carries five demand/value pairs
 * (demand_0..demand_4 with value_0..value_4). FindItemNum tests each pair with HasEnoughItem in
 * order and stops at the first shortfall. SynthesisItemNum walks the same pairs through
 * ConsumeItem, which subtracts the value from the stored count without checking it first. A value
 * of zero skips the lookup for that pair on both paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropSynthesisManager : MonoBehaviour
{
    public string directorName { get; private set; }

    public List<int> GetNewPropList;

    private bool Probability(float odds)
    {
        // odds is a fraction 0..1; e.g. 0.3 passes when a random integer from 0 to 99 is below
        // 30.
        odds *= 100;
        if (Random.Range(0, 100) < odds)
            return true;
        else
            return false;
    }

    private bool SynthesisItemNum(s_t_compose _s_item)
    {
        // Pairs are consumed in order 0 to 4, and each subtraction is written to the player before
        // the next pair is read.
        if (!ConsumeItem(_s_item.demand_0, _s_item.value_0))
        {
            return false;
        }

        if (!ConsumeItem(_s_item.demand_1, _s_item.value_1))
        {
            return false;
        }

        if (!ConsumeItem(_s_item.demand_2, _s_item.value_2))
        {
            return false;
        }

        if (!ConsumeItem(_s_item.demand_3, _s_item.value_3))
        {
            return false;
        }

        if (!ConsumeItem(_s_item.demand_4, _s_item.value_4))
        {
            return false;
        }
        return true;
    }


    private bool ConsumeItem(int itemId, int num)
    {
        if(num == 0)
        {
            return true;
        }
        // Counts are read by the id's string form but written back by the integer id.
        int itemNum = game_player._instance.get_item_num(itemId.ToString());

        // The count is lowered by num without a lower bound: a count of 2 with num 5 is stored as
        // -3.
        game_player._instance.set_item_num(itemId, itemNum = itemNum - num);
        return true;
    }

    /// <summary>
    /// Finds the item number.
    /// </summary>
    /// <param name="_s_item">The s item.</param>
    /// <returns></returns>
    private bool FindItemNum(s_t_compose _s_item)
    {
        // Uses the same five pairs as SynthesisItemNum, so running this first shows whether every
        // count covers its cost before anything is subtracted.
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
    /// <summary>
    /// Checks whether the player owns at least the given number of the item.
    /// </summary>
    /// <param name="itemId">The item id.</param>
    /// <param name="num">The number.</param>
    /// <returns></returns>
    private bool HasEnoughItem(int itemId, int num)
    {
        // A zero cost passes without reading the player's count.
        if (num == 0)
        {
            return true;
        }
        int itemNum = game_player._instance.get_item_num(itemId.ToString());
        // For example, owning 3 with num 5 fails, and owning 5 with num 5 passes.
        if (itemNum >= num)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Shows the director.
    /// </summary>
    /// <param name="directorName">Name of the director.</param>
    /// <returns></returns>
    private bool PlayDirector(string directorName)
    {
        // Only the first two comma-separated parts are sent: "a,b,c" sends "a" and "b", while a
        // string with no comma sends nothing. The method returns true either way.
        string[] parts = directorName.Split(new char[] { ',' });
        if (parts.Length > 1)
        {
            s_message msg = new s_message();
            msg.m_type = "play_director";
            msg.m_string.Add(parts[0]);
            msg.m_string.Add(parts[1]);
            cmessage_center._instance.add_message(msg);
        }
        return true;
    }
}
