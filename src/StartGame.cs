/*
 * Records the first awakened instance statically; destroying any instance while one is recorded
 * destroys its object and clears it.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    public static StartGame _instance = null;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    void OnDestroy()
    {
        if (_instance != null)
        {
            Destroy(this.gameObject);
            _instance = null;
        }
    }
}
