/*
 * Shows the score-exchange gifts. Awake creates one ExchangeItem in each ItemPos slot once. Each
 * Show then fills those items from ShakeGiftManage's exchange gifts and gives each item a callback
 * that refreshes the score label. OnClose hides the panel and then calls the callback passed to
 * Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExchangeScorePanel : MonoBehaviour
{

    const string Name = "UIExchangeScorePanel";
    static UIExchangeScorePanel instance;

    public GameObject ExchangeItemPrefab;
    public Transform[] ItemPos;
    public UILabel ScoreLab;

    private List<ExchangeItem> rewardsItem;
    private List<ShakeGiftConfig> giftConfigs;

    private CallBack_Void closeCallback;

    // Use this for initialization
    void Awake()
    {

        instance = this;

        rewardsItem = new List<ExchangeItem>();
        // The item count is fixed by the number of slots here; later Shows only refill these
        // instances.
        for (int i = 0; i < ItemPos.Length; i++)
        {
            GameObject tempItem = GameObject.Instantiate(ExchangeItemPrefab) as GameObject;
            tempItem.transform.parent = ItemPos[i];
            tempItem.transform.ResetTransform();
            ExchangeItem e = tempItem.GetComponent<ExchangeItem>();
            rewardsItem.Add(e);
        }
    }

    public static void Show(CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);

        instance.closeCallback = callback;

        instance.initPage();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }

    /// <summary>
    /// Configs are read by slot index, so the gift list must have at least as many entries as there
    /// are slots.
    /// </summary>
    private void initPage()
    {
        giftConfigs = ShakeGiftManage.instance.GetExchangeGifts();

        for (int i = 0; i < rewardsItem.Count; i++)
        {
            // Each item calls this after an exchange so the shown score follows
            // ShakeGiftManage.ShakeScore.
            rewardsItem[i].Show(giftConfigs[i], delegate()
            {
                ScoreLab.text = ShakeGiftManage.instance.ShakeScore + "";
            });
        }

        ScoreLab.text = ShakeGiftManage.instance.ShakeScore  +"";
    }
}
