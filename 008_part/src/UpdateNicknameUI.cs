/*
 * Runs a nickname dialog. The first OnEditor clears the field, and OnConfirm sends a non-empty
 * name to the SDK. A successful update, or a close once allowed, hides the panel and tells
 * RankPanel to run GetGameRank.
 */
using UnityEngine;
using LitJson;

public class UpdateNicknameUI : MonoBehaviour
{
    public UILabel inputText;
    bool isEditor = false;

    bool closeable = false;

    public void OnEditor()
    {
        if (!isEditor)
        {
            isEditor = true;
            inputText.text = "";
        }
    }

    public void OnClose()
    {
        if (closeable)
        {
            UIManager.instance.HidePanel("UpdateNicknamePanel", false);
            UIManager.instance.GetPanel("RankPanel").SendMessage("GetGameRank");
        }
    }

    public void OnConfirm()
    {
        string name = "";
        // Without an edit the name stays empty, so only the alert shows.
        if (isEditor)
        {
            name = inputText.text;
        }
        Debug.Log(name);
        // Set before the empty check, so any confirm attempt, even an empty one, enables closing.
        closeable = true;
        if (!string.IsNullOrEmpty(name))
        {
            AldeniaManager.instance.aldeniaSDK.UpdateNickName(name, "", UpdateResult);
        }
        else
        {
            UIManager.instance.showAlertTip("昵称不能为空");
        }
    }
    public void UpdateResult(bool param)
    {
        Debug.Log("UpdateResult---" + param);
        if (param)
        {
            UIManager.instance.HidePanel("UpdateNicknamePanel", false);
            UIManager.instance.GetPanel("RankPanel").SendMessage("GetGameRank");
        }
    }
}
