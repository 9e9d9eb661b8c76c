/*
 * Shows one task entry from a UITaskMessage: icon, description, price, a button label that depends
 * on completion and channel, a guide finger and a claimable-count badge. OnBuyClick ignores
 * completed tasks. It opens the family gift screen when there is more than one package and the
 * first is tagged role, and the task gift screen for this message otherwise. Refresh must run
 * before OnBuyClick, because tm is set only there.
 */
using UnityEngine;
/// <summary>
/// 任务item
/// </summary>
public class UI_TaskItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel desMessage;
    public UILabel btnLabel;
    public PriceItem currency;
    UITaskMessage tm;
    public GameObject spFinger;
    public GameObject redPoint;
    public UILabel canGetCountLabel;

    public void Refresh(UITaskMessage _tm)
    {
        tm = _tm;
        iconSprite.spriteName = _tm.spriteName;
        desMessage.text = _tm.desMessage;

        PayPrice price = PayTools.GetPrice(_tm.priceId);

        currency.Refresh(price);

        if (_tm.isComplete)
        {
            btnLabel.text = "已拥有";
        }
        else
        {
            if (GameDataManager.getCurrentChannel() == GameChannel.WP8_JOYMENT)
            {
                btnLabel.text = "查看";
            }
            else
            {
                btnLabel.text = "领取";
            }
        }
        // The finger appears only while the task UI is flagged first-time and lastLevelIndex is
        // above 1.
        if (LTUIInterface.instance.UIIsTaskFirst && ModelLevelManager.instance.lastLevelIndex() > 1)
        {
            spFinger.SetActive(true);
        }
        else
        {
            spFinger.SetActive(false);
        }
        RefreshGetCount();

    }

    private void RefreshGetCount()
    {
        int curLevel = UITaskManager.instance.CurLevelId;
        int levelId = ModelLevelManager.instance.lastLevelIndex();
        // The red point is hidden on one channel and shown on all others.
        if (GameDataManager.getCurrentChannel() == GameChannel.KingSoft)
        {
            redPoint.SetActive(false);
        }
        else
        {
            redPoint.SetActive(true);
        }
        // Example: lastLevelIndex 5 and CurLevelId 3 show 3.
        canGetCountLabel.text = (levelId - curLevel + 1).ToString();
    }

    public void OnBuyClick()
    {
        if (tm.isComplete)
        {
            return;
        }
        if (tm.packages.Count > 1 && tm.packages[0].tag == "role")
        {
            FightGiftUI.Show(EnterGifType.family);
        }
        else
        {
            TaskGiftUI.Show(tm);
        }
    }
    void Awake()
    {
    }
    void OnDestroy()
    {
    }
}
