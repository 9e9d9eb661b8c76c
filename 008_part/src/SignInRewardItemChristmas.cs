/*
 * Fills one sign-in cell with either the large icon at its native sprite size (MakePixelPerfect)
 * or the small icon capped at 85 (SetMaxScale). It also sets the ×count label, a background sprite
 * chosen by whether the cell is today, and GetIcon once the reward is claimed.
 */
using UnityEngine;

public class SignInRewardItemChristmas : MonoBehaviour
{
    public UISprite Background;
    public UISprite RewardIcon;
    public UISprite RewardIconBig;
    public UILabel RewardCount;
    public GameObject GetIcon;

    public void Show(SignInConfig rewardConfig, bool hasGot, bool today, bool isBigIcon = false)
    {
        if (isBigIcon)
        {
            RewardIconBig.gameObject.SetActive(true);
            RewardIconBig.spriteName = rewardConfig.RewardSpriteName;
            RewardIconBig.MakePixelPerfect();
            RewardIcon.gameObject.SetActive(false);
        }
        else
        {
            RewardIcon.gameObject.SetActive(true);
            RewardIcon.spriteName = rewardConfig.RewardSpriteName;
            RewardIcon.SetMaxScale(85);
            RewardIconBig.gameObject.SetActive(false);
        }

        RewardCount.text = "×" + rewardConfig.RewardCount.ToString();

        // Only the background marks today; claimed cells are not greyed here.
        Background.spriteName = today ? "shengdanyi2" : "shengdanyiyi";
        GetIcon.SetActive(hasGot);
    }
}
