/*
 * Shows the endless-mode rebuild panel: progress or level, the materials the current step needs,
 * and how many of item 1603 the player holds. Show opens the panel through UIManager and then
 * calls initPage, which caches EndlessManager and runs refreshPage; refreshPage is what loads
 * buildCfg, which every rebuild handler reads. A rebuild either spends the listed materials, or,
 * after a confirmation dialog, covers any shortfall with item 1603. It then advances BuildCount or
 * BuildLevel and shows rewards, and the page refreshes when the reward panel's callback runs.
 * While enabled, the panel also refreshes on every item count change event.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHomelandPanel : MonoBehaviour
{
    private const string Name = "UIHomelandPanel";
    /// <summary>
    /// Set in Awake; Show dereferences it right after ShowPanel, so Awake must have run by then.
    /// </summary>
    private static UIHomelandPanel instance = null;

    public UISlider BuildSlider;
    public UILabel PercentLbl;
    public UISprite MapMask;
    public UISprite[] MaterialIcons;
    public UILabel[] MaterialCounts;
    public UILabel BuildLevel;
    public UILabel MatWNCount;

    private EndlessManager emgr;
    /// <summary>
    /// Config for the current BuildCount, reloaded on every refreshPage and not before.
    /// </summary>
    private RebuildPlanConfig buildCfg;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="depth">深度</param>
    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    void OnEnable()
    {
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }
    void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    private void initPage()
    {
        emgr = EndlessManager.instance;
        refreshPage();
    }

    private void refreshPage()
    {
        buildCfg = emgr.GetBuildCfg(emgr.BuildCount);

        // While BuildLevel is zero or below, the slider and map mask show step progress; once it
        // is positive, only the level label is shown.
        BuildSlider.gameObject.SetActive(emgr.BuildLevel <= 0);
        MapMask.gameObject.SetActive(emgr.BuildLevel <= 0);
        BuildLevel.gameObject.SetActive(emgr.BuildLevel > 0);

        var mats = buildCfg.GetBuildMats();

        // Rows are filled only when the material list fits the icon array; otherwise the previous
        // row contents stay as they were.
        if (mats.Count > 0 && mats.Count <= MaterialIcons.Length) {
            for (int i = 0; i < mats.Count; i++) {
                MaterialIcons[i].spriteName = mats[i].spriteName;
                var needCount = mats[i].Count;
                var actualCount = ItemManager.instance.GetItem(mats[i].itemId).Count;
                MaterialCounts[i].text = actualCount + "/" + needCount;
                MaterialCounts[i].color = actualCount < needCount ? Color.red : Color.green;
            }
        }

        if (emgr.BuildLevel > 0) {
            BuildLevel.text = "Lv." + emgr.BuildLevel;
        }
        else {
            var build_i = emgr.BuildCount;
            float percent = 0f;
            // Progress is read from the step already finished, BuildCount - 1; with none finished
            // it stays 0. Example: percent 0.35 gives slider 0.35, mask fill 0.65 and label "35%".
            if (build_i != 0) {
                percent = emgr.GetBuildPercent(build_i - 1);
            }

            BuildSlider.value = percent;
            MapMask.fillAmount = 1f - percent;
            PercentLbl.text = (int)(percent * 100) + "%";
        }

        MatWNCount.text = "×" + ItemManager.instance.GetItem(1603).Count;
    }

    private bool canRebuild()
    {
        // An empty material list yields true; the loop stops at the first material held in smaller
        // amounts than needed.
        var canBuild = true;
        var mats = buildCfg.GetBuildMats();
        foreach (var m in mats) {
            var actualCount = ItemManager.instance.GetItem(m.itemId).Count;
            var needCount = m.Count;
            if (actualCount < needCount) {
                canBuild = false;
                break;
            }
        }

        return canBuild;
    }

    public void OnClose()
    {
        Hide();
    }

    public void OnRebuildClick()
    {
        if (canRebuild()) {
            var mats = buildCfg.GetBuildMats();
            foreach (var m in mats) {
                ItemManager.instance.UseItem(m.itemId, m.Count);
            }

            // After the final step (BuildPercent at least 1) or once a level exists, rebuilds
            // raise BuildLevel; before that they move BuildCount to the next step.
            if (emgr.BuildLevel > 0 || buildCfg.BuildPercent >= 1) {
                emgr.BuildLevel++;
            }
            else {
                emgr.BuildCount++;
            }

            showBuildReward();
        }
        else {
            var cnt = ItemManager.instance.GetItem(1603).Count;
            // If item 1603 cannot cover the total shortfall, the lack-of-material panel opens;
            // otherwise a dialog offers rebuildWithMatWN as its callback.
            if (cnt < checkNeedMatWNNum()) {
                UILackOfMaterialPanel.Show(0);
            }
            else {
                var content = "重建材料不足，是否使用万能材料代替？";
                NoticeUI.Show(content, rebuildWithMatWN, null, false, 0, "好的");
            }
        }
    }

    /// <summary>
    /// 查看重建万能材料是否足够
    /// </summary>
    /// <returns></returns>
    private int checkNeedMatWNNum()
    {
        // Sums only the shortfalls. Example: need 5 of A holding 3, need 2 of B holding 4, gives
        // 2.
        var cnt = 0;
        var mats = buildCfg.GetBuildMats();
        foreach (var m in mats) {
            var actualCount = ItemManager.instance.GetItem(m.itemId).Count;
            var needCount = m.Count;
            if (actualCount < needCount) {
                cnt += needCount - actualCount;
            }
        }

        return cnt;
    }

    private void rebuildWithMatWN(bool allow)
    {
        // A declined dialog (allow false) changes nothing.
        if (allow) {
            var mats = buildCfg.GetBuildMats();

            foreach (var m in mats) {
                var actualCount = ItemManager.instance.GetItem(m.itemId).Count;
                var needCount = m.Count;
                // Short materials are used up entirely, and the difference is taken from item
                // 1603.
                if (actualCount >= needCount) {
                    ItemManager.instance.UseItem(m.itemId, needCount);
                }
                else {
                    //消耗
                    ItemManager.instance.UseItem(m.itemId, actualCount);
                    //消耗万能材料填补
                    ItemManager.instance.UseItem(1603, needCount - actualCount);
                }
            }
            if (emgr.BuildLevel > 0 || buildCfg.BuildPercent >= 1) {
                emgr.BuildLevel++;
            }
            else {
                emgr.BuildCount++;
            }

            showBuildReward();
        }
    }

    private void showBuildReward()
    {
        List<Item> rewards;
        // buildCfg still holds the config from before the increment, so while BuildLevel is zero
        // the rewards come from BuildCount - 1, the step just completed.
        if (emgr.BuildLevel > 0) {
            rewards = buildCfg.GetBuildRewards();
        }
        else {
            var cfg = emgr.GetBuildCfg(emgr.BuildCount - 1);
            rewards = cfg.GetBuildRewards();
        }

        UIDailyShowRewardPanel.Show(rewards, true, () => {
            refreshPage();
        }, 0);
    }

    public void OnCollectClick()
    {
        // Closes this panel, the sign-in panel and the level panel, records the scene type and
        // game mode, then loads the endless scene in collect mode.
        Hide();
        if (UIManager.instance.GetPanel("UISignInPanel")) {
            UISignInPanel.Hide();
        }

        if (UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name) != null) {
            UIManager.instance.HidePanel(ModelLevel_Gamelevel.Name, false);
        }
        GameDataManager.setVal(G_DataType.进入游戏场景类型, (int)GameSceneType.小游戏收集);
        LTUIInterface.instance.gameModel = GameModel.无尽模式;
        UIManager.instance.HidePanel(RolesUI.Name);
        LTUIInterface.instance.GotoEndlessScene(EndlessType.CollectMode);
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        // Keeps the material counts and colours current while the panel is enabled.
        refreshPage();
    }
}
