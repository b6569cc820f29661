/*
 * Holds a popup object reference; its click handler takes no action for any button.
 */
using UnityEngine;

public class PlayTimeControl : MonoBehaviour
{
    public GameObject m_pop;

    void click(GameObject obj)
    {

    }
}
