/*
 * Offers a resurrection during a competition run, showing how far the player is behind the target
 * rank while a progress bar counts down. ShowPage resets the timer and picks a free or paid offer.
 * Update drains the timer each frame unless a payment is pending. When the timer runs out, OnClsoe
 * hides this panel and the run panels and shows the result panel as a loss.
 */
using UnityEngine;

public class UIActivityCompetitionResurrectPanel : MonoBehaviour
{
    private const string Name = "ActivityCompetitionResurrectPanel";
    private static UIActivityCompetitionResurrectPanel instance;
    public UISprite spLogo;
    public UILabel labDistance;
    public GameObject rlNotice;
    public GameObject rlPayNormal;
    public UILabel labPayNormal;
    public UILabel labPayAnnotate;
    public UISprite spProgress;
    public int maxProgressLen;
    /// <summary>
    /// Length of the countdown in seconds; the bar shrinks in proportion to the time left.
    /// </summary>
    public float TimeCount = 5;

    /// <summary>
    /// Above zero while counting; ShowPage sets it to TimeCount.
    /// </summary>
    private float mTimeRemain = 0;
    private bool pauseTimeCount = false;

    void Awake()
    {
        instance = this;
    }

    public static void Show() {
        UIManager.instance.ShowPanel(Name);
        instance.ShowPage();
    }

    void Update() {
        if (mTimeRemain > 0 && !pauseTimeCount)
            UpdateTime(Time.fixedDeltaTime);
    }

    void UpdateTime(float delayTime) {
        mTimeRemain -= delayTime;
        if (mTimeRemain > 0) {
            // The bar width scales with the time left: with maxProgressLen 400 and 2.5 of 5
            // seconds left, the width is 200.
            float delta = mTimeRemain / TimeCount;
            spProgress.width = (int)(maxProgressLen * delta);
        }
        else {
            OnClsoe();
        }
    }
    void ShowPage()
    {
        int rankId = GameDataManager.getVali(G_DataType.CurCompetitionRankId);

        ActivityRankItem item = UIActivityManager.Instance.GetRankData(rankId);

        // Points still needed to reach the chosen rank's score; the notice is shown only when this
        // is positive.
        int deltaScore = item.score - (int)DynamicData.RunScore;

        mTimeRemain = TimeCount;
        pauseTimeCount = false;

        labDistance.text = "" + deltaScore;
        if (deltaScore > 0) {
            rlNotice.SetActive(true);
        }
        else {
            rlNotice.SetActive(false);
        }

        // The first resurrection is free. A second is priced for one revive item unless the
        // channel is CHANNEL_DINOQ_OSS, and every other case is priced for two.
        if (LTUIInterface.instance.IsFirstResurrect == 0) {
            rlPayNormal.SetActive(true);
            labPayNormal.text = "免费复活";
        }
        else if (LTUIInterface.instance.IsFirstResurrect == 1 && GameDataManager.getCurrentChannel() != GameChannel.CHANNEL_DINOQ_OSS) {
            rlPayNormal.SetActive(true);
            labPayNormal.text = "复  活";
            labPayAnnotate.text = "花费" + SDKUIController.FindItemBuyMoney((int)ItemID.REVIVE, 1) + "元";
        }
        else {
            rlPayNormal.SetActive(true);
            labPayNormal.text = "复  活";
            labPayAnnotate.text = "花费" + SDKUIController.FindItemBuyMoney((int)ItemID.REVIVE, 2) + "元";  
        }
    }

    public void OnResurrection() {
        // Stops the countdown while payment runs; a failed payment resumes it, and a successful
        // one leaves it paused.
        pauseTimeCount =true;
        LTUIInterface.instance.PayPlayerResurrection(PayPos.POS_ACTIVITY_STAGE_PAUSE, delegate(bool result) {
            if (!result) {
                pauseTimeCount = false;
            }
        });
    }

    public void OnClsoe() {
        ClosePage();

        UIManager.instance.HidePanel("GameRunPanel");
        UIActivityGamePanel.Hide();
        UIActivityCompetitionResultPanel.Show(false);

    }
    void OnMenuLoaded()
    {
        GameObject.Find("Start").SendMessage("ZoomIn");
    }

    private void ClosePage()
    {
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// Does nothing if no instance has woken yet.
    /// </summary>
    public static void Hide() {
        if (instance != null)
            instance.ClosePage();
    }

}
