/*
 * Toggles its own GameObject on and off every half second, starting half a second after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blinking : MonoBehaviour
{
    private void Start()
    {
        InvokeRepeating("UpdateBlinking", 0.5f, 0.5f);
    }

    void UpdateBlinking()
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }
}
