/*
 * Drives one card on the lottery board. Show sets the card's face and angle: 0° shows the front,
 * 180° the back. TurnOver flips the card in two tweens: a quarter turn to 90°, after which the end
 * handler swaps the visible icon and finishes the turn. A click checks the player's count of item
 * 1506 against a cost based on the manager's draw index and asks for confirmation. The card then
 * reveals the board reward at that index, records it under PosIndex, advances the index and spends
 * the cost.
 */
using UnityEngine;

public class ScoreRewardItem : MonoBehaviour
{
    public UISprite FrontIcon;
    public UISprite BackIcon;
    public UISprite FrontBackground;
    public UILabel RewardCount;
    public UISprite MultipleIcon;

    public TweenRotation TrForward;
    public TweenRotation TrBack;

    public TweenPosition TpForward;
    public TweenPosition TpBack;

    [HideInInspector]
    public bool positionEnd;

    [HideInInspector]
    public bool hasGot;
    [HideInInspector]
    public int PosIndex;

    public GameObject gotFlag;

    /// <summary>
    /// Tells which side currently faces the player, and so which way TurnOver flips.
    /// </summary>
    private bool showFront;
    /// <summary>
    /// Guards the end handlers: the second quarter turn finishes the same tween again, and this
    /// flag stops it from restarting the flip.
    /// </summary>
    private bool playEnd;

    private CallBack_Void clickCallBack;

    private System.Collections.Generic.List<ScoreLotteryConfig> curRewards;

    public void Show(ScoreLotteryConfig itemConfig,bool isShowFront,bool showGotFlag=false,CallBack_Void callback=null)
    {
        gotFlag.SetActive(showGotFlag);
        BackIcon.gameObject.SetActive(!isShowFront);
        showFront = isShowFront;

        if(isShowFront)
        {
            transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        refreshIcon(itemConfig);

        clickCallBack = callback;
    }

    public void TurnOver()
    {
        positionEnd = false;
        if (showFront)
        {
            playForward();
        }
        else
        {
            playBack();
        }
    }

    private void playForward()
    {
        playEnd = false;
        TrForward.from = Vector3.zero;
        TrForward.to = new Vector3(0, 90, 0);
        TrForward.ResetToBeginning();
        TrForward.PlayForward();
    }

    /// <summary>
    /// Runs the second quarter turn from 90° to 180° and swaps the icons at the halfway point;
    /// later calls do nothing until playForward clears playEnd.
    /// </summary>
    public void OnPlayForwardEnd()
    {
        if(!playEnd)
        {
            playEnd = true;
            FrontIcon.gameObject.SetActive(false);
            BackIcon.gameObject.SetActive(true);
            TrForward.from = new Vector3(0, 90, 0);
            TrForward.to = new Vector3(0, 180, 0);
            TrForward.ResetToBeginning();
            TrForward.PlayForward();
            showFront = false;
        }
    }

    private void playBack()
    {
        playEnd = false;
        TrBack.from = new Vector3(0, 180, 0);
        TrBack.to = new Vector3(0, 90, 0);
        TrBack.ResetToBeginning();
        TrBack.PlayForward();
    }

    public void OnPlayBackEnd()
    {
        if(!playEnd)
        {
            playEnd = true;
            FrontIcon.gameObject.SetActive(true);
            BackIcon.gameObject.SetActive(false);
            TrBack.from = new Vector3(0, 90, 0);
            TrBack.to = Vector3.zero;
            TrBack.ResetToBeginning();
            TrBack.PlayForward();
            showFront = true;
        }

    }

    /// <summary>
    /// Plays TpBack unless positionEnd is set; TurnOver clears positionEnd.
    /// </summary>
    public void OnPositionEnd()
    {
        if(!positionEnd)
        {
            TpBack.ResetToBeginning();
            TpBack.PlayForward();
        }
    }

    public void OnClickItem()
    {
        string str = "";
        int count = ItemManager.instance.GetItem(1506).Count;
        int index = ScoreLotteryManager.instance.GetCurRewardIndex();
        int costNum = getCostNum(index);
        if(count<costNum)
        {
            str = "需消耗"+costNum + "胜点, 胜点不足";
            UIBuyPointPanel.Show(str, new UIBuyPointPanel.callback_V_BI(buyPointCallback), 0);
            return;
        }

        if(costNum==0)
        {
            str = "本次免费抽取奖品！";
        }
        else
        {
            str = "本次抽取消耗胜点" + costNum + "点！";
        }

        UICostNoticePanel.Show(str, new CallBack_Void_B(clickItemCallback), costNum, 0);

    }

    /// <summary>
    /// Cost in item 1506 for each draw index: the first draw is free, then 1, 2, 3, 5, 8, 13, 21
    /// and 34 at index 8. The index must be 0 to 8.
    /// </summary>
    private int getCostNum(int index)
    {
        int[] arr = new int[] { 0, 1, 2, 3, 5, 8, 13, 21, 34 };
        return arr[index];
    }

    private void clickItemCallback(bool sure)
    {
        if(sure)
        {
            MusicManager.instance.PlayOpenCard();

            ScoreLotteryManager slm = ScoreLotteryManager.instance;
            // Reads the current board without drawing a new one.
            curRewards = slm.GetLatestRewards(false);
            int curIndex = slm.GetCurRewardIndex();
            ScoreLotteryConfig config = curRewards[curIndex];
            refreshIcon(config);

            TurnOver();
            hasGot = true;
            slm.AddGotRewards(PosIndex, config.OrderNum);

            // The index advances before the charge, and the cost uses curIndex, which was read
            // before advancing.
            slm.SetCurRewardIndex(-1);
            int costNum = getCostNum(curIndex);
            ItemManager.instance.UseItem(1506, costNum);

            if(clickCallBack!=null)
            {
                clickCallBack();
            }
        }

    }

    /// <summary>
    /// getType 0 closes the lottery panel; getType 1 starts a purchase of item 1506, and on success
    /// clickItemCallback runs directly without the confirmation panel.
    /// </summary>
    private void buyPointCallback(bool buy, int getType)
    {
        if (buy)
        {
            switch (getType)
            {
                case 0:
                    UIScoreLotteryPanel.Hide();
                    break;
                case 1:
                    PayTools.BuyItem(1506, 54, 180,PaySdkProxy.PayPos.WINGETPANEL, new CallBack_Void_B(clickItemCallback));
                    break;
            }
        }
    }

    /// <summary>
    /// An E entry shows a multiplier sprite named "ch_" plus RewardCount in place of the icon and
    /// count; the background sprite depends on the tag, and D and E share one.
    /// </summary>
    private void refreshIcon(ScoreLotteryConfig config)
    {
        if (config.Tag == "E")
        {
            FrontIcon.gameObject.SetActive(false);
            FrontIcon.spriteName = "";
            RewardCount.text = "";

            MultipleIcon.gameObject.SetActive(true);
            MultipleIcon.spriteName = "ch_" + config.RewardCount;
        }
        else
        {
            MultipleIcon.gameObject.SetActive(false);
            FrontIcon.gameObject.SetActive(true);
            FrontIcon.spriteName = config.IconName;
            UI_TransformExtension.SetMaxScale(FrontIcon, 100);
            RewardCount.text = config.RewardCount + "";
        }

        switch(config.Tag)
        {
            case "A":
                FrontBackground.spriteName = "di_bai";
                break;
            case "B":
                FrontBackground.spriteName = "di_lv";
                break;
            case "C":
                FrontBackground.spriteName = "di_lan";
                break;
            case "D":
                FrontBackground.spriteName = "di_zi";
                break;
            case "E":
                FrontBackground.spriteName = "di_zi";
                break;
            case "F":
                FrontBackground.spriteName = "di_jin";
                break;
        }
    }
}
