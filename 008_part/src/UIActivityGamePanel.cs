/*
 * Runs the in-run competition HUD. Show opens the panel and fills in the rival's target score and
 * avatar from the rank entry whose id is stored under RUNNING_TARGET_NPC_ID. During the run,
 * UpdateScore moves a progress bar toward that score and, once the score is reached, switches the
 * target label to the player's own score. ShowCatchUpRole fills a notice with the player's rank
 * data and plays its intro. The static instance is set in Awake, so Show relies on ShowPanel
 * having created and awakened the panel before ShowPage runs.
 */
using UnityEngine;

public class UIActivityGamePanel : MonoBehaviour {
    private const string Name = "ActivityGamePanel";
    public static UIActivityGamePanel instance;
    public UILabel labTargetScore;
    public UIProgressBar spLeft;
    public UISprite spOtherAvatar;
    public UISprite spSelfAvatar;
    public UILabel labSelfScore;
    public LTAnimation ltNoticeAnima;
    public UILabel labNoticeNickname;
    public UILabel labNoticeScore;
    public UILabel labNoticeRank;
    public UILabel labNoticeRankChange;
    public UISprite spNoticeAvatar;

    private ActivityType mActType;

    /// <summary>
    /// isCatchUp is never cleared here, so after the first catch-up the target label keeps
    /// following the player's score.
    /// </summary>
    bool isCatchUp = false;
    bool hasPlayedAnima = false;

    private ActivityRankItem _mOtherRankData;

    /// <summary>
    /// Looks up the rival entry on first read; for an unknown id it stays null and is looked up
    /// again on the next read.
    /// </summary>
    public ActivityRankItem mOtherRankData {
        set { _mOtherRankData = value; }
        get {
            if (_mOtherRankData == null) {
                var targetUserId = GameDataManager.getVali(G_DataType.RUNNING_TARGET_NPC_ID);
                _mOtherRankData = UIActivityManager.Instance.GetRankData(targetUserId);
            }

            return _mOtherRankData;
        }
    }

    void Awake() {
        instance = this;
    }

    public static void Show() {
        UIManager.instance.ShowPanel(Name, 0);
        instance.ShowPage();
    }


    private void ShowPage() {
        // Empties the bar before the activity type is read, so a reopened panel starts from zero.
        spLeft.value = 0f;
        mActType = (ActivityType) GameDataManager.getVali(G_DataType.ACT_TYPE);
        switch (mActType) {
            case ActivityType.ActivityType_Competition:
                {
                    labTargetScore.gameObject.SetActive(true);
                    spLeft.gameObject.SetActive(true);
                    var targetUserId = GameDataManager.getVali(G_DataType.RUNNING_TARGET_NPC_ID);
                    mOtherRankData = UIActivityManager.Instance.GetRankData(targetUserId);
                    break;
                }
        }

        RefreshPage();
    }

    void RefreshPage() {
        switch (mActType) {
        case ActivityType.ActivityType_Competition:
                RefreshAsCompetition();
                break;
        }
    }

    private void RefreshAsCompetition() {

        {
            labTargetScore.text = mOtherRankData.score + "";

            spOtherAvatar.spriteName =
                UIAvatarManager.GetAvatar(mOtherRankData.avatarId).spriteName;
            spOtherAvatar.MakePixelPerfect();
        }
    }

    public void UpdateScore(float score) {
        // Divides the run score by the rival score: 600 against 1200 gives 0.5, a half-filled bar,
        // and 1 or more counts as caught up.
        var targetScore = score / mOtherRankData.score;
        spLeft.value = (targetScore);

        labSelfScore.text = (int) score + "";
        if (targetScore >= 1) {
            isCatchUp = true;
        }

        if (isCatchUp) {
            labTargetScore.text = (int) score + "";
            if (!hasPlayedAnima) {
                hasPlayedAnima = true;
            }
        }
    }

    [ContextMenu("抓住你了")]
    public void TestCatchUp() {
        var rankData = UIActivityManager.Instance.GetRandomData();
        ShowCatchUpRole(rankData.userId);
    }

    void Update() {
    }

    public void ShowCatchUpRole(int userId) {
        userId = GameDataManager.getVali(G_DataType.RUNNING_TARGET_NPC_ID);
        var targetData = UIActivityManager.Instance.GetRankData(userId);
        var selfData = UIActivityManager.Instance.GetSelfRankData();

        spNoticeAvatar.spriteName = UIAvatarManager.GetAvatar(selfData.avatarId).spriteName;
        spNoticeAvatar.MakePixelPerfect();

        labNoticeNickname.text = selfData.nickName;
        labNoticeScore.text = (int) DynamicData.RunScore + "";

        // Lower rank numbers are better places. When the player already outranks the target, the
        // player's rank is shown; otherwise the target's rank is shown, abbreviated above 100.
        if (targetData.rank > selfData.rank) {
            labNoticeRank.text = selfData.rank + "";
        }
        else {
            if (targetData.rank > 100) {
                labNoticeRank.text = ChangeNumbens((targetData.rank) + "");
            }
            else {
                labNoticeRank.text = (targetData.rank) + "";
            }
        }

        // Places gained, never negative: self rank 350 and target rank 120 give 230, shown as
        // "200+".
        var changeRank = selfData.rank - targetData.rank;
        changeRank = Mathf.Max(0, changeRank);
        if (changeRank > 100) {
            labNoticeRankChange.text = ChangeNumbens(changeRank + "");
        }
        else {
            labNoticeRankChange.text = changeRank + "";
        }


        if (ltNoticeAnima != null) {
            ltNoticeAnima.startIntro();
        }

        // Once the player's score meets the rival's, the rival slot shows the player's avatar and
        // score, and the self avatar is revealed.
        if (selfData.score >= mOtherRankData.score) {
            labTargetScore.text = (int) selfData.score + "";

            spOtherAvatar.spriteName = UIAvatarManager.GetAvatar(selfData.avatarId).spriteName;
            spOtherAvatar.MakePixelPerfect();

            spSelfAvatar.gameObject.SetActive(true);
            isCatchUp = true;
        }
    }

    /// <summary>
    /// Replaces the last two digits with "00+", so "245" becomes "200+"; callers only pass values
    /// above 100, so the string has at least three digits.
    /// </summary>
    private string ChangeNumbens(string num) {
        return num.Substring(0, num.Length - 2) + "00+";
    }

    public void ClosePage() {
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// Does nothing when no panel has been awakened yet.
    /// </summary>
    public static void Hide() {
        if (instance != null) {
            instance.ClosePage();
        }
    }
}
