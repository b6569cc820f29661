using UnityEngine;

/// <summary>
/// Plays the scenes ("group,scene") and holds the scene's units; the character "girl01" is made in
/// Awake.
/// </summary>
public class director : MonoBehaviour
{
    public static director _instance;

    void Awake()
    {
        _instance = this;
        GameObject girl = new GameObject();
        girl.name = "girl01";
        girl.transform.SetParent(transform);
        girl.AddComponent<unit>();
        girl.AddComponent<face>();
        girl.AddComponent<edit_face>();
    }

    public GameObject get_unit(string name)
    {
        return transform.Find(name).gameObject;
    }

    public void play_director(string key)
    {
    }

    public void girl01PlayStandby()
    {
    }

    public void remove_TempObject()
    {
    }
}
