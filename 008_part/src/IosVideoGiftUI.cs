/*
 * Offers 30 of item 1 for watching a video, shown only while a PlayerUtils flag is not 1. In the
 * editor the button grants the item directly; on a device it calls IosFreeVideoManager.PlayVideo
 * with a callback that sets the flag and closes the panel.
 */
using UnityEngine;

public class IosVideoGiftUI : MonoBehaviour
{
    public const string Name = "IosVideoGiftUI"; // 预制体名
    private static IosVideoType m_FromPos; // 信号来自哪里

    public static void Show(IosVideoType _pos = IosVideoType.视频礼包)
    {
        bool _isBuy = GetIsTodayBuy();
        if (_isBuy)  //今天已购买（领取）
        {
            return; // 不弹UI
        }
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1500); // 弹UI
        // The source is stored after opening and passed to PlayVideo when the button is pressed.
        m_FromPos = _pos;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }

    public void OnClickPlayVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "iOS视频礼包界面", "iOS视频按钮", "");
        if (Application.isEditor)
        {
            SaveTodayIsBuy(true);
            OnClose();
            ItemManager.instance.AddItem(1, 30);
        }
        else
        {
            IosFreeVideoManager.PlayVideo(m_FromPos, 1, 30 ,()=> {
                SaveTodayIsBuy(true);
                OnClose();
            });
        }
    }

    public static void SaveTodayIsBuy(bool _isBuy)
    {
        // Stored as 1 or 0 under one fixed key.
        PlayerUtils.Save("IOSVIDEOGIFT_ISBUY", _isBuy ? 1 : 0);
    }

    static bool GetIsTodayBuy()
    {
        return PlayerUtils.GetInt("IOSVIDEOGIFT_ISBUY", 0) == 1;
    }
}
