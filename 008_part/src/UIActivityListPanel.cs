/*
 * A singleton activity menu. Static Show opens it through UIManager at a computed depth and then
 * fills the instance's state. OnEnable replays the entry tweens and shows the player's uid.
 * Buttons route to the arena and the monster-model entries. Both entries first check whether the
 * activity avatar info must be updated; if so, they open the update panel and resume the same
 * entry on success. Closing resets the game mode to normal, and ClosePage also reports true to the
 * stored callback when the arena reports success.
 */
using UnityEngine;

public class UIActivityListPanel : MonoBehaviour
{
    public const string Name = "ActivityListPanel";
    /// <summary>
    /// Assigned only in Awake; Show calls methods on it, so the panel object must have awoken
    /// before Show reaches that call.
    /// </summary>
    public static UIActivityListPanel instance;

    private EnterActivityFrom mFrom;
    private CallBack_Void_B onCloseCallback;
    private int guidIndex;
    private int mRoleId;

    public UILabel labUID;//V1.3.2 显示玩家UID

    /// <summary>
    /// 入场动画
    /// </summary>
    public TweenPosition[] tps;

    /// <summary>
    /// 左侧按钮
    /// </summary>
    public UITexture[] pkTextures;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        labUID.text = "编号:" + AldeniaManager.instance.aldeniaSDK.getUid();

        // Each tween is reset to its start, so the entry animation replays every time the panel is
        // enabled, not only the first time.
        if (tps != null)
        {
            foreach (TweenPosition tp in tps)
            {
                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
            }
        }

        LTUIInterface.instance.InitPKLogo();

        LTUIInterface.instance.UIOpenPageId(12);
    }

    /// <summary>
    /// Copies logos into the left-side textures by index, and a null logo leaves that texture
    /// unchanged. pkTextures must be at least as long as the logo array.
    /// </summary>
    public void RefreshBannerTexture()
    {
        Texture[] textures = LTUIInterface.instance.pkActivityLogos;
        for (int i = 0; i < textures.Length; i++)
        {
            if (textures[i] != null)
            {
                pkTextures[i].mainTexture = textures[i];
            }
        }
    }

    public static void Show(EnterActivityFrom from, int enterRoleId, CallBack_Void_B callback, int guidIndex = 0, int depth = 0)
    {
        // A depth of zero or less means the panel is placed 100 above the current top panel.
        if (depth <= 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 100;
        }
        AldeniaManager.instance.logSender.SendTmpLog(-1000, -1, -1, null);
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(from, enterRoleId, callback, guidIndex);
    }

    private void ShowPage(EnterActivityFrom from, int enterRoleId, CallBack_Void_B callback, int guidIndex)
    {
        this.mFrom = from;
        this.onCloseCallback = callback;
        this.guidIndex = guidIndex;
        this.mRoleId = enterRoleId;
        RefreshPage();
    }

    private bool CheckNeedUpdateInfo()
    {
        // An update is requested only when one is needed, has not been done yet, and the device is
        // online. Returning true tells the caller to stop, and the update panel's success callback
        // then resumes DealCompetition.
        if (UIActivityManager.Instance.IsNeedUpdateUserInfo && !UIActivityManager.Instance.HasUpdateUserInfo && PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIUpdateActivityAvatarPanel.Show(new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    DealCompetition();
                }
            }), 0);
            return true;
        }
        return false;
    }

    private bool CheckMonsterModelNeedUpdateInfo()
    {
        if (UIActivityManager.Instance.IsNeedUpdateUserInfo && !UIActivityManager.Instance.HasUpdateUserInfo && PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIUpdateActivityAvatarPanel.Show(new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    OnActivity2();
                }
            }), 0);
            return true;
        }
        return false;
    }

    void RefreshPage()
    {

    }

    /// <summary>
    /// 竞技场
    /// </summary>
    public void OnCompetition()
    {
        UIManager.instance.showAlertTip("活动暂未开启，敬请期待");
    }

    /// <summary>
    /// Checks run in order: network, activity open state, then pending profile update. Only after
    /// all three pass does the arena panel open.
    /// </summary>
    private void DealCompetition()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
        }
        else
        {
            if (UIActivityManager.Instance.IsActivityOpen == ActivityStatus.未开启)
            {
                UIManager.instance.showAlertTip("活动暂未开启，敬请期待");
            }
            else
            {
                if (CheckNeedUpdateInfo())
                    return;
                // The arena depth is this panel's negated z plus 1000, so z = -300 gives depth
                // 1300. A true result from the arena also closes this list and passes true on to
                // its own callback.
                UICompetitionPanel.Show(mFrom, mRoleId, new CallBack_Void_BII((bool result, int param1, int param2) =>
                {
                    if (result)
                    {
                        ClosePage(result);
                    }
                }), false, -(int)base.transform.localPosition.z + 1000);
            }
        }
    }

    /// <summary>
    /// 活动未知
    /// </summary>
    public void OnUnKnown()
    {
        UIManager.instance.showAlertTip("活动暂未开启，敬请期待");
    }

    /// <summary>
    /// 妖怪模型展示
    /// </summary>
    public void OnActivity2()
    {
        AldeniaManager.instance.logSender.SendTmpLog(-1003, -1, -1, null);

        // When an update is needed, the update panel's success callback re-enters OnActivity2,
        // which then sends the -1003 log again before opening the panel.
        if (CheckMonsterModelNeedUpdateInfo())
            return;

        UIManager.instance.ShowPanel("MonsterModelShowPane", 0);
    }

    /// <summary>
    /// 活动未知
    /// </summary>
    public void OnActivity3()
    {
        AldeniaManager.instance.logSender.SendTmpLog(-1004, -1, -1, null);

        OnUnKnown();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        LTUIInterface.instance.gameModel = GameModel.NormalType;
    }

    /// <summary>
    /// The stored callback fires only when confirm is true, but the panel closes in every case.
    /// </summary>
    private void ClosePage(bool confirm)
    {
        if (confirm)
        {
            if (onCloseCallback != null)
            {
                onCloseCallback(true);
            }
        }
        OnClose();
    }
}
