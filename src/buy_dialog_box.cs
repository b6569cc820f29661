using UnityEngine;

/// <summary>
/// The buy dialog of an item.
/// </summary>
public class buy_dialog_box : MonoBehaviour
{
    public void openDialog(s_t_item item, GameObject callTarget, bool flag)
    {
    }

    public void Primaryclothing(GameObject callTarget)
    {
    }
}
