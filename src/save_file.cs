using UnityEngine;

/// <summary>
/// The save dialog of a look.
/// </summary>
public class save_file : MonoBehaviour
{
    public static save_file _instance;

    void Awake()
    {
        _instance = this;
    }

    public void openMakeupDialog(GameObject callTarget)
    {
    }
}
