using UnityEngine;
using Xunit;

// The menu's activities: the activity list from the role hub's PK button, the PK profile, the game rank, the toys.
public class ActivityTests : GameTest
{
    static GameObject Send(string panel, string method)
    {
        GameObject go = UIManager.instance.GetPanel(panel);
        go.SendMessage(method);
        Engine.RunSeconds(1);
        return go;
    }

    void OpenTheActivityList()
    {
        StartAndSkipTheCG();
        Send("RolesPanel", "EnterActivity");
        Send("DifficultyChoicePanel", "Close");
    }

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
        Assert.Null(UIManager.instance.GetPanel("MonsterModelShowPane"));
        UIManager.instance.GetPanel("UpdateActivityAvatarPanel").transform.Find("Avatars/Avatar3").SendMessage("OnChoice");
        Send("UpdateActivityAvatarPanel", "OnConfirm");
        GameObject nickname = UIManager.instance.GetPanel("UpdateActivityNickNamePanel");
        nickname.transform.Find("labNickname").GetComponent<UILabel>().text = "小明";
        Send("UpdateActivityNickNamePanel", "OnConfirm");
        Assert.True(UIActivityManager.Instance.HasUpdateUserInfo);
        Assert.Equal(3, UIActivityManager.Instance.Avatarid);
        Assert.Equal("小明", LTUIInterface.instance.SetNickName);
        Assert.True(UIManager.instance.GetPanel("MonsterModelShowPane").activeSelf);
    }

    // The result panel of a run opens the rank and the toy exchange.
    static GameOverUI GameOver()
    {
        UIManager.instance.ShowPanel("GameOverPanel");
        return UIManager.instance.GetPanel("GameOverPanel").GetComponent<GameOverUI>();
    }

    [Fact]
    public void TheRankAsksANicknameTheFirstTimeThenListsTheServersRank()
    {
        StartAndSkipTheCG();
        GameOver().showRank();
        Engine.RunSeconds(1);
        GameObject nickname = Send("UpdateNicknamePanel", "OnEditor");
        nickname.transform.Find("inputText").GetComponent<UILabel>().text = "小明";
        Send("UpdateNicknamePanel", "OnConfirm");
        Assert.False(nickname.activeSelf);
        Transform rank = UIManager.instance.GetPanel("RankPanel").transform;
        Assert.Equal(3, rank.Find("DragPanel/grid").childCount);
        Assert.Equal("海豚", rank.Find("DragPanel/grid/item1/userName").GetComponent<UILabel>().text);
        Assert.Equal("3", rank.Find("rankLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheToyExchangeCountsEachToyCard()
    {
        StartAndSkipTheCG();
        ItemManager.instance.AddItem((int)ItemID.TOY_1, 2);
        GameOver().OnItemClick(new GameObject("2"));
        Engine.RunSeconds(1);
        Transform toys = UIManager.instance.GetPanel("ToyExchangePanel").transform;
        Assert.Equal("2张", toys.Find("toyCard2Num").GetComponent<UILabel>().text);
        Assert.Equal("0张", toys.Find("toyCard1Num").GetComponent<UILabel>().text);
    }

    // The competition, as the activity list would open it (its entrance is closed); no rank data has come.
    [Fact]
    public void TheCompetitionWithoutRankDataShowsNoTimeAndRefusesAChallenge()
    {
        OpenTheActivityList();
        UICompetitionPanel.Show(EnterActivityFrom.选人界面, 100, null, false);
        Engine.RunSeconds(1);
        Transform panel = UIManager.instance.GetPanel("CompetitionPanel").transform;
        Assert.Equal("- -", panel.Find("timeClock").GetComponent<UILabel>().text);
        Assert.Equal("0/0", panel.Find("labChanllengeTime").GetComponent<UILabel>().text);
        panel.Find("Items/Rival1").SendMessage("OnChanllenge");
        Assert.Equal("网络异常，请检查你的网络", AlertTip());
    }
}
