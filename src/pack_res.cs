using UnityEngine;

/// <summary>
/// An item cell of the grids.
/// </summary>
public class pack_res : MonoBehaviour
{
    public bool m_isLock;

    public void init(int id, int index)
    {
    }

    public void initGift(s_t_item item, int index, bool isLock)
    {
    }

    public void InitCompose(s_t_compose item, int index, bool isLock)
    {
    }

    public void InitNewbieGuide(int id)
    {
    }
}
