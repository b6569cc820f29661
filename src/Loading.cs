/*
 * A singleton overlay: Awake registers the instance, and hideGui deactivates its whole GameObject.
 */
using UnityEngine;

/// <summary>
/// Loading overlay.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading _instance;

    void Awake()
    {
        _instance = this;
    }

    public void hideGui()
    {
        gameObject.SetActive(false);
    }
}
