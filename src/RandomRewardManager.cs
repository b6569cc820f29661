/*
 * Holds the single RandomRewardManager reference and shows, hides or moves the random reward UI.
 * SetRandomGuiPostran either places this object at the local origin or parks it three phone-view
 * widths to the right.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomRewardManager : MonoBehaviour
{
    #region variables
    public static RandomRewardManager _instance;

    public GameObject m_RandomReward;

    #endregion


    #region Unity Methods

    void Awake()
    {
        // The first instance to wake keeps the static slot, and later ones do not replace it.
        if (_instance == null)
        {
            _instance = this;
        }
    }
   

    #endregion

    #region Own Methods

    /// <summary>
    /// 显示模特训练的随机奖励按钮
    /// </summary>
    public void ShowGameReward()
    {
        m_RandomReward.SetActive(true);
    }

    /// <summary>
    /// 隐藏模特训练的随机奖励按钮
    /// </summary>
    public void HaidGameReward()
    {
        m_RandomReward.SetActive(false);
    }

    public void SetRandomGuiPostran(bool status)
    {
        if (status)
        {
            transform.localPosition = Vector3.zero;
        }
        else
        {
            // With status false the panel sits at x = 3 × m_phoneViewWid; a width of 750 gives x =
            // 2250.
            transform.localPosition = new Vector3(sys._instance.m_phoneViewWid * 3, 0, 0);
        }

    }


    #endregion

    #region 显示奖励相关
    private void OnDestroy()
    {
        // Only the instance held in _instance destroys its object and clears the static.
        if (_instance == this)
        {
            Destroy(this.gameObject);


            _instance = null;
        }
    }

    internal void CreateRandomReward(int v)
    {
        if (v == 4)
        {
        }
        else if (v == 16)
        {
        }
    }
    #endregion
}
