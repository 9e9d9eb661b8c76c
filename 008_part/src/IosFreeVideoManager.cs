using UnityEngine;

public class IosFreeVideoManager : MonoBehaviour
{
    public static void PlayVideo(IosVideoType _pos, int _itemId, int _itemCount , CallBack_Void _callBack)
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
public enum IosVideoType
{
    钻石UI = 1, // 钻石UI界面免费视频按钮
    武将UI, // 武将UI界面免费视频响应
    商店UI, // 商店UI界面免费视频响应
    战斗UI, // 战斗UI界面免费视频响应
    副本UI, // 副本UI界面免费视频响应
    兑换界面, // 兑换界面免费视频响应
    首页横幅, // 首页横幅
    武将卡快速升级, // 武将卡片快速升级
    兑换免费体验, //兑换免费体验
    视频礼包, // 视频礼包界面
    RMBGift = 20, // 充值礼包免费视频功能
}
