/*
 * Keeps the random reward UI and the hide/show buttons in step with the visibility of the training
 * main GUI. On enable it also refreshes the diamonds, level and calendar through TrainMainPage;
 * both singletons must already exist at that point.
 */
using UnityEngine;

public class TrainMainGui : MonoBehaviour
{
    public GameObject m_hideButton;
    public GameObject m_ShowButton;

    private void OnDisable()
    {
        // 随机奖励GUI的坐标调整
        RandomRewardManager._instance.SetRandomGuiPostran(false);
        if (m_hideButton != null)
            m_hideButton.SetActive(false);
    }

    private void OnEnable()
    {
        RandomRewardManager._instance.SetRandomGuiPostran(true);
        // Refreshes the diamond label, the level bar and the calendar together.
        TrainMainPage._instance.UpdateDia();
        if (m_hideButton != null)
            m_hideButton.SetActive(true);
        if (m_ShowButton != null)
            m_ShowButton.SetActive(false);
    }
}
