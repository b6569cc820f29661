using UnityEngine;

/// <summary>
/// The backpack of owned items.
/// </summary>
public class BackpackManager : MonoBehaviour
{
    public static BackpackManager _instance;

    void Awake()
    {
        _instance = this;
    }

    public bool FindhMaxType(int type)
    {
        return false;
    }

    public GameObject openShopGUI(GameObject callTarget)
    {
        return null;
    }
}
