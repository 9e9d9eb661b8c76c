/*
 * Shows the player's activity value, one row per activity source with its completion state, and a
 * row of reward chests. Show opens the panel through UIManager, then initPage builds the rows and
 * chest states from ActiveValueManager. Update eases the progress bar toward the target fraction.
 * A chest click does one of three things: previews the rewards, opens a claim dialog whose success
 * callback records the chest and re-runs refreshChest, or reports that the chest is already
 * claimed. OnClose destroys the generated rows before hiding, because each initPage adds a fresh
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActiveValuePanel : MonoBehaviour
{

    const string Name = "UIActiveValuePanel";
    static UIActiveValuePanel instance;

    public GameObject SourceDescripItemPrefab;
    public GameObject Container;
    public UIGrid TextGrid;
    public UILabel ActiveValueLab;
    public UIProgressBar ActiveValueSlider;
    public ActiveValueChestItem[] ChestItems;

    ActiveValueManager ActiveMgr;
    List<ActiveValueSrcConfig> pSrcCfgs;
    List<ActiveValueRewardConfig> pRewardCfgs;
    /// <summary>
    /// Target fill fraction for the progress bar; Update moves the bar toward it each frame.
    /// </summary>
    float sliderPercent;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (ActiveValueSlider.value != sliderPercent)
        {
            // Lerping by twice the frame time closes part of the remaining gap each frame, so the
            // bar eases in rather than jumping.
            ActiveValueSlider.value = Mathf.Lerp(ActiveValueSlider.value, sliderPercent, Time.deltaTime * 2);
        }
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        // instance is assigned only in Awake, so ShowPanel must have woken the panel object before
        // this call.
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    void initPage()
    {
        ActiveMgr = ActiveValueManager.instance;
        pSrcCfgs =ActiveMgr.GetPtSources();
        pRewardCfgs = ActiveMgr.GetPtRewards();
        for (  int i = 0; i < pSrcCfgs.Count ; i++ )
        {
            GameObject item = NGUITools.AddChild(Container, SourceDescripItemPrefab);
            UI_TransformExtension.ResetTransform(item.transform);
            // Row names get a 1-based suffix, e.g. the third row gets "3" appended.
            item.name += (i + 1);
            bool isActive = ActiveMgr.IsCompleteActivity(pSrcCfgs[i].SourceID);
            SourceDescripItem txtItem = item.GetComponent<SourceDescripItem>();
            txtItem.Show(pSrcCfgs[i],isActive);
        }
        TextGrid.Reposition();

        for(int p = 0;p<ChestItems.Length;p++)
        {
            ChestItems[p].SetGray(false);
            ChestItems[p].ShowPartile(false);
        }
        ActiveValueLab.text = ActiveMgr.ActiveValue.ToString();
        // Resetting to zero makes the bar animate up from empty on every open.
        ActiveValueSlider.value = 0;
        int maxValue = pRewardCfgs[pRewardCfgs.Count - 1].NeedValue;
        // The last reward config's requirement counts as a full bar; e.g. a value of 60 with a
        // final need of 120 gives 0.5.
        sliderPercent = (ActiveMgr.ActiveValue * 1f) / maxValue;
        refreshChest();
    }

    void refreshChest()
    {
        List<int> chestIds = ActiveMgr.GetAvailableChestIds();

        // When nothing is claimable, every highlight keeps the off state set in initPage.
        if (chestIds != null && chestIds.Count > 0)
        {
            for (int k = 0; k < ChestItems.Length; k++)
            {
                bool canGet = false;
                for (int j = 0; j < chestIds.Count; j++)
                {
                    if (ChestItems[k].ChestId == chestIds[j])
                    {
                        ChestItems[k].ShowPartile(true);
                        canGet = true;
                        break;
                    }
                }
                if (!canGet) {
                    ChestItems[k].ShowPartile(false);
                }
            }
        }

        for (int a = 0; a < ChestItems.Length; a++)
        {
            ActiveValueRewardConfig prc = ActiveMgr.GetPtRewradConfig(ChestItems[a].ChestId);
            ChestItems[a].NeedValueLbl.text = prc.NeedValue.ToString();
            // Only chests whose requirement is met and which were already claimed are grayed;
            // reached but unclaimed chests keep their highlight.
            if (ActiveMgr.ActiveValue >= prc.NeedValue)
            {
                if (ActiveMgr.HasGotChest(ChestItems[a].ChestId))
                {
                    ChestItems[a].SetGray(true);
                    ChestItems[a].ShowPartile(false);
                }
            }
        }
    }

    public void OnClickChest( int chestId){
        ActiveValueRewardConfig prc = ActiveMgr.GetPtRewradConfig(chestId);
        if (ActiveMgr.ActiveValue < prc.NeedValue)
        {
            // Requirement not yet met: the rewards are shown as a preview only, with no callback.
            UIBeastRewardPanel.Show(prc.GetParticipateRewards(), false, "奖励预览", "确定", (BeastRewardItemBg)chestId, OpenChestRewardFrom.ActiveValuePanel, null);
        }
        else
        {
            if (!ActiveMgr.HasGotChest(chestId))
            {
                UIBeastRewardPanel.Show(prc.GetParticipateRewards(), true, "开启宝箱", "领取", (BeastRewardItemBg)chestId, OpenChestRewardFrom.ActiveValuePanel, delegate(bool result) {
                    if (result)
                    {
                        AldeniaManager.instance.logSender.SendPageLog(false, "活跃值界面", "点击宝箱领取奖励成功", "活跃值要求_" + prc.NeedValue);
                        // The claim is recorded before refreshChest, so the chest turns gray and
                        // loses its highlight.
                        ActiveMgr.SetChestStatus(chestId);
                        refreshChest();
                    }
                });
            }
            else {
                UIManager.instance.showAlertTip("该宝箱奖励已领取");
            }
        }
    }

    public void OnClose()
    {
        UI_TransformExtension.DeleteAllChild(Container.transform);
        Hide();
    }

    void OnActiveValueChanged(object sender, GameEvent evt)
    {
    }
}
