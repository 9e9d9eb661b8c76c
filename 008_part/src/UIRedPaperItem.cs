/*
 * A single red-packet entry with an optional reward. Clicking grants the reward, or shows a miss
 * tip when it is null. Either way the item reports itself to UIRedPaperPanel along with whether it
 * was clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRedPaperItem : MonoBehaviour
{
    internal Item mReward;
    public List<string> tips;
    public UITweener tweener;

    bool isClicked = false;

    public void Init(Item item, int index)
    {
        isClicked = false;
        mReward = item;

        // A non-negative index makes the item expire after 2 seconds unless clicked first.
        // Negative indexes stay until clicked.
        if (index >= 0)
        {
            Invoke("OnDestroySelf", 2);
        }

        transform.localEulerAngles = Vector3.zero;
        tweener.ResetToBeginning();
        tweener.PlayForward();
    }

    public void OnClickGet()
    {
        isClicked = true;
        if (mReward != null)
        {
            string flag = "{0} x {1}";
            ItemManager.instance.AddItem(mReward.itemId, mReward.Count);
            UIManager.instance.showAlertTip(string.Format(flag, mReward.name, mReward.Count));
        }
        else
        {
            UIManager.instance.showAlertTip("没抢到~");
        }

        OnDestroySelf();
    }

    void OnDestroySelf()
    {
        // Cancelling the timer keeps a clicked item from being reported a second time when the
        // 2-second invoke would fire.
        CancelInvoke("OnDestroySelf");

        UIRedPaperPanel.instance.OnDestroyItem(this,isClicked);
    }
}
