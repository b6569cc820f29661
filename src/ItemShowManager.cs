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
        // Collects the child objects into AllGameObjectList and deactivates every entry.
        foreach (Transform child in transform) AllGameObjectList.Add(child.gameObject);
        for(int i = 0; i < AllGameObjectList.Count;i++)
        {
            AllGameObjectList[i].gameObject.SetActive(false);
        }
    }
}
