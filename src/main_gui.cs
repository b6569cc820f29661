using UnityEngine;

/// <summary>
/// Switches between the main view and the start-game view.
/// </summary>
public class main_gui : MonoBehaviour
{
    public static main_gui _instance;

    void Awake()
    {
        _instance = this;
    }

    public void OpenMainVive()
    {
        TrainMainPage._instance.m_gui.SetActive(true);
    }

    /// <summary>
    /// The makeup view, with the name entry on a new game (no "NewTrainGameInitValue" yet).
    /// </summary>
    public void OpenStartGameVive()
    {
        MakeupPage._instance.m_gui.SetActive(true);
        MakeupPage._instance.name_gui.SetActive(!PlayerPrefs.HasKey("NewTrainGameInitValue"));
    }
}
