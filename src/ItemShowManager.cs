using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides the listed objects at start.
/// </summary>
public class ItemShowManager : MonoBehaviour
{
    List<GameObject> AllGameObjectList = new List<GameObject>();
    void Start()
    {
        // Collects into AllGameObjectList and deactivates every entry.
        transform.GetComponents<GameObject>(AllGameObjectList);
        for(int i = 0; i < AllGameObjectList.Count;i++)
        {
            AllGameObjectList[i].gameObject.SetActive(false);
        }
    }
}
