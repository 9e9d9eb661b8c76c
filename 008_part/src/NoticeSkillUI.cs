/*
 * Shows a skill notice with the skill's item sprite, pausing a running game while it is open. The
 * callback gets true on confirm and false on close, and the saved game state is restored only when
 * the game was running on entry and the user did not confirm.
 */
using UnityEngine;

/// <summary>
/// Skill 通知文字
/// </summary>
public class NoticeSkillUI : MonoBehaviour
{

    private const string Name = "NoticeSkillUI";

    public static NoticeSkillUI instance;

    public UILabel labMessage;
    public UISprite spLogo;

    private CallBack_Void_B callback;
    private int skillId;
    private bool needResume;

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show(string message, int skillId, CallBack_Void_B callback, int depth = 0)
    {
        UIManager.instance.ShowPanel(NoticeSkillUI.Name, depth);
        instance.ShowPage(message, skillId, callback);
    }

    void Awake()
    {
        instance = this;
    }

    private bool flag = false;
    private void ShowPage(string message, int skillId, CallBack_Void_B callback)
    {
        // Read before pausing, so needResume records whether this popup caused the pause.
        this.needResume = LTUIInterface.instance.IsGameRunState();
        if (needResume)
        {
            LTUIInterface.instance.SaveGameStateAndPause();
        }
        this.labMessage.text = message;
        this.callback = callback;
        this.skillId = skillId;
        this.flag = false;
        RefreshPage();
    }

    private void RefreshPage()
    {
        // The skill id is first mapped to an item id, and that item's sprite is shown.
        Item item = ItemManager.instance.GetItem(LTUIInterface.instance.mInf.getSkillItemId(skillId));
        spLogo.spriteName = item.spriteName;
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnConfirm()
    {
        flag = true;
        OnClose();
    }

    public void Close()
    {
        flag = false;
        OnClose();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        if (callback != null) {
            // The callback runs before the game state is restored and before the panel is hidden.
            callback.Invoke(flag);
        }
        if (needResume && !flag)
        {
            LTUIInterface.instance.ReverseGameState();
        }
        UIManager.instance.HidePanel(NoticeSkillUI.Name);
    }

}
