// Stands in for the TalkingData analytics service: events are logged.
using UnityEngine;

public class InitTalkingData : MonoBehaviour
{
    public static InitTalkingData _instance;

    void Awake()
    {
        _instance = this;
    }

    public void AddDie(int num)
    {
        Debug.Log("TalkingData AddDie " + num);
    }
}
