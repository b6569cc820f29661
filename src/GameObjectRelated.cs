/*
 * Mirrors this object's active state onto m_hideButton: the button is shown when this object is
 * enabled and hidden when it is disabled, and nothing happens when no button is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameObjectRelated : MonoBehaviour
{
    public GameObject m_hideButton;

    private void OnDisable()
    {
        if (m_hideButton != null)
        {
            m_hideButton.SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (m_hideButton != null)
        {
            m_hideButton.SetActive(true);
        }
    }
}
