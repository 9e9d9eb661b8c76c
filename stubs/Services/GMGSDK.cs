// Stand-in for the GMG ads/free-video SDK (GMGSDK, GMGSDKAssist, GmgAdId, SDKCallback, GRewardItem): no video is ever available and a play request fails.
using System.Collections.Generic;
using UnityEngine;

public class GMGSDK
{
    public static bool checkCanDisplayVideoEnter(int placeId)
    {
        return false;
    }

    public static void SendGamePromotionLog(int pos, int promotionId)
    {
        Debug.Log("GMGSDK: promotion log pos " + pos + " id " + promotionId);
    }
}

public static class GMGSDKAssist
{
    public static bool isAds_ADOpen()
    {
        return false;
    }

    public static void AndroidPlayVideo(int placeId, int rewardType = 0, int count = 0, CallBack_Void_B callback = null)
    {
        Debug.Log("GMGSDKAssist: no video for place " + placeId + " (ads stand-in)");
        if (callback != null)
        {
            callback(false);
        }
    }
}

// Ad place ids.
public enum GmgAdId
{
    主城 = 1,
    一级界面 = 2,
}

// A reward the GMG server hands out with its data.
public class GRewardItem
{
}

// The game's side of the GMG SDK (implemented by Impy_GMGSSDK).
public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    void OnMailCountChanged(int count);
    int GetGameLevel(bool isMax);
    int GetMaxScore();
    string GetUserData();
    void JumpPage(string data);
    void ShowTips(string tip);
}
