/*
 * Handles rewarded-video requests and failure codes for iOS. In the editor, PlayVideo grants the
 * item when _itemId is above 0 and runs the callback at once. On a device it only logs and turns
 * the music volume off, so no reward or callback happens here.
 */
using UnityEngine;

public class IosFreeVideoManager : MonoBehaviour
{
    public static void PlayVideo(IosVideoType _pos, int _itemId = 0, int _itemCount = 0, CallBack_Void _callBack = null)
    {
        if (Application.isEditor)
        {
            if (_itemId > 0)
            {
                ItemManager.instance.AddItem(_itemId, _itemCount);
            }
            if (_callBack != null)
            {
                _callBack();
            }
        }
        else
        {
            Debug.LogError("ccccccccc");
            MusicManager.instance.TurnVolumeOff(); // 关闭游戏背景音乐
        }
    }

    public static void PlayVideoFailed(string data)
    {
        // Only the codes -1, 0 and 2 show a tip; any other string shows nothing.
        switch(data)
        {
            case "-1" : // 今日看完
                UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                break;
            case "0" : // 视频播放失败
                UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                break;
            case "2" : // 视频中途中断
                UIManager.instance.showAlertTip("视频未看完，不能获得钻石哦!");
                break;
        }
    }
}
/// <summary>
/// iOS 外购渠道视频广告类型
/// </summary>
