/*
 * Answers SDK callback queries with fixed values and writes each incoming notification to Unity's
 * error log, keeping no state between calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class Impy_GMGSSDK : SDKCallback
{
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.LogError("OnGotServerData:" + data);
    }
    public void UseUIMode(int modeId)
    {
        Debug.LogError("UseUIMode:" + modeId);
        
    }
    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:" + count);
    }
    /// <summary>
    /// Returns 1 whether isMax is true or false.
    /// </summary>
    public int GetGameLevel(bool isMax)
    {
        int level = 1;

        return level;
    }

    /// <summary>
    /// Returns 0 on every call.
    /// </summary>
    public int GetMaxScore()
    {
       int  score = 0;

       return score;
    }

    /// <summary>
    /// Returns the same comma-separated string on every call.
    /// </summary>
    public string GetUserData()
    {
        string customData = "";

        customData = "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";

        return customData;
    }

    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }
    public void ShowTips(string tip)
    {
      Debug.LogError("ShowTips:" + tip);
    }



}
