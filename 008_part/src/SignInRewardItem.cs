/*
 * Fills one sign-in reward cell from a SignInConfig. A RewardId of 103 hides the cell entirely.
 * Otherwise it shows the day label, icon and ×count, switches between the today and normal
 * backgrounds, and shows GetIcon once the reward is claimed.
 */
using UnityEngine;

public class SignInRewardItem : MonoBehaviour
{
    public UILabel Days;
    public UISprite RewardIcon;
    public UILabel RewardCount;
    public GameObject GetIcon;
    public GameObject BgToday;
    public GameObject BgNormal;

    public void Show(SignInConfig rewardConfig, bool hasGot, bool today)
    {
        if (rewardConfig.RewardId == 103)
        {
            gameObject.SetActive(false);
            return;
        }

        Days.text = rewardConfig.Days;
        RewardIcon.gameObject.SetActive(true);
        RewardIcon.spriteName = rewardConfig.RewardSpriteName;
        if (rewardConfig.RewardId == 103)
        {
            RewardIcon.SetMaxScale(144);
        }
        else
        {
            RewardIcon.SetMaxScale(109);
        }
        RewardCount.text = "×" + rewardConfig.RewardCount.ToString();
        BgNormal.SetActive(!today);
        BgToday.SetActive(today);
        GetIcon.SetActive(hasGot);
        // Gray marks a claimed reward and white an unclaimed one, applied to every visible part of
        // the cell.
        Color c = hasGot ? Color.gray : Color.white;
        Days.color = c;
        BgToday.GetComponent<UISprite>().color = c;
        BgNormal.GetComponent<UISprite>().color = c;
        RewardIcon.color = c;
        RewardCount.color = c;
        GetIcon.GetComponent<UISprite>().color = c;
    }
}
