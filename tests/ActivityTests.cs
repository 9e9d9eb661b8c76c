/*
 * Drives the menu's activity screens by sending each panel the name of its handler as a message
 * and running the engine one second after every send, then checks panel state, label text and the
 * game's singletons. The role hub's activity path starts from a first boot, and the rank path
 * starts from the result panel's showRank. Both ask for a nickname before showing their content,
 * and the monster activity also asks for an avatar.
 */
using UnityEngine;
using Xunit;

// The menu's activities: the activity list from the role hub's PK button, the PK profile, the game rank.
public class ActivityTests : GameTest
{
    /// <summary>
    /// Returns the panel so a caller can read it after its handler ran. The panel must already
    /// exist, since a null from GetPanel fails on SendMessage.
    /// </summary>
    static GameObject Send(string panel, string method)
    {
        GameObject go = UIManager.instance.GetPanel(panel);
        go.SendMessage(method);
        Engine.RunSeconds(1);
        return go;
    }

    /// <summary>
    /// Leaves ActivityListPanel in place for the tests, which send to it next. The difficulty
    /// choice panel must exist after EnterActivity, since Send closes it.
    /// </summary>
    void OpenTheActivityList()
    {
        StartAndSkipTheCG();
        Send("RolesPanel", "EnterActivity");
        Send("DifficultyChoicePanel", "Close");
    }

    /// <summary>
    /// Reads the alert label under the UI root. When no AlertTip exists, Find gives null and the
    /// call throws, which fails the test.
    /// </summary>
    static string AlertTip()
    {
        return UIManager.instance.UIRoot.Find("AlertTip").GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheCompetitionOfTheActivityListIsNotOpenYet()
    {
        OpenTheActivityList();
        Send("ActivityListPanel", "OnCompetition");
        Assert.Equal("活动暂未开启，敬请期待", AlertTip());
    }

    [Fact]
    public void APlayerWithoutAProfileChoosesAnAvatarAndANicknameBeforeTheMonsterActivity()
    {
        OpenTheActivityList();
        Send("ActivityListPanel", "OnActivity2");
        // The show panel isn't made while the player has no profile; it is asserted active only
        // after the nickname is confirmed.
        Assert.Null(UIManager.instance.GetPanel("MonsterModelShowPane"));
        UIManager.instance.GetPanel("UpdateActivityAvatarPanel").transform.Find("Avatars/Avatar3").SendMessage("OnChoice");
        Send("UpdateActivityAvatarPanel", "OnConfirm");
        GameObject nickname = UIManager.instance.GetPanel("UpdateActivityNickNamePanel");
        // Sets the label text directly; it is the value later checked as the nickname passed on by
        // the confirm handler.
        nickname.transform.Find("labNickname").GetComponent<UILabel>().text = "小明";
        Send("UpdateActivityNickNamePanel", "OnConfirm");
        Assert.True(UIActivityManager.Instance.HasUpdateUserInfo);
        Assert.Equal(3, UIActivityManager.Instance.Avatarid);
        Assert.Equal("小明", LTUIInterface.instance.SetNickName);
        Assert.True(UIManager.instance.GetPanel("MonsterModelShowPane").activeSelf);

        // the melee's fee rank lists twenty players each time it opens
        for (int i = 0; i < 2; i++)
        {
            // Opening and closing twice before the third opening means that a list keeping rows
            // from earlier openings would count more than twenty.
            Send("MonsterModelShowPane", "ShowFeeRankPanel");
            Send("MonsterModelFeeRankPanel", "OnClose");
        }
        Send("MonsterModelShowPane", "ShowFeeRankPanel");
        Assert.Equal(20, UIManager.instance.GetPanel("MonsterModelFeeRankPanel").GetComponent<MonsterFeeRankPanel>().grid.transform.childCount);
    }

    // The result panel of a run opens the rank.
    static GameOverUI GameOver()
    {
        UIManager.instance.ShowPanel("GameOverPanel");
        return UIManager.instance.GetPanel("GameOverPanel").GetComponent<GameOverUI>();
    }

    [Fact]
    public void TheRankAsksANicknameTheFirstTimeThenListsTheServersRank()
    {
        StartAndSkipTheCG();
        // showRank is called directly on the result panel's component, and the following second
        // runs before OnEditor is sent to the nickname panel.
        GameOver().showRank();
        Engine.RunSeconds(1);
        GameObject nickname = Send("UpdateNicknamePanel", "OnEditor");
        nickname.transform.Find("inputText").GetComponent<UILabel>().text = "小明";
        Send("UpdateNicknamePanel", "OnConfirm");
        // Confirming leaves the panel inactive but still reachable, so the same object is checked.
        Assert.False(nickname.activeSelf);
        Transform rank = UIManager.instance.GetPanel("RankPanel").transform;
        Assert.Equal(3, rank.Find("DragPanel/grid").childCount);
        Assert.Equal("海豚", rank.Find("DragPanel/grid/item1/userName").GetComponent<UILabel>().text);
        Assert.Equal("3", rank.Find("rankLabel").GetComponent<UILabel>().text);
    }
}
