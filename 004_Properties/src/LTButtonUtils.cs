/*
 * Sets a UILabel's text from a config of alternative button captions, choosing one by the payment
 * SDK's user or card type or by the channel ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 改背景网上各种账号的按钮的文本
/// </summary>
public static class LTButtonUtils
{
    public static void Test()
    {
        
        UILabel label = null;
        
        LTButtonTxtConfig txts = new LTButtonTxtConfig();
        txts.normalTxt = "解锁";
        txts.mCTCard = "购买";
        
        label.SetButtonTxt(txts);
    }
    
 
    
    /// <summary>
    /// Priority: CM user text, then CT card text, then the text for the current channel, else
    /// normalTxt. An empty option falls through, so a CM user with an empty mCMUser still gets
    /// mCTCard if isCTCard is true.
    /// </summary>
    public static void SetButtonTxt(this UILabel label, LTButtonTxtConfig txts)
    {
        string normalStr=txts.normalTxt;           //默认文本
        
        if (PaymentManager.instance.paymentSdk.IsCMUser() && !string.IsNullOrEmpty(txts.mCMUser))
        {
            normalStr = txts.mCMUser;
        }
        else if (PaymentManager.instance.paymentSdk.isCTCard() && !string.IsNullOrEmpty(txts.mCTCard))
        {
            normalStr = txts.mCTCard;
        }
        else
        {
            string primaryIdStr =  AldeniaManager.instance.aldeniaSDK.getChannelID();//频道
            // Channel lookup is skipped when channels is null or lacks the ID; an empty entry also
            // falls back to normalTxt.
            if (txts.channels != null
                && txts.channels.ContainsKey(primaryIdStr)
                && !string.IsNullOrEmpty(txts.channels[primaryIdStr]))
            {
                normalStr = txts.channels[primaryIdStr];
            }
        }
        
        label.text = normalStr;
    }
}

/// <summary>
/// Captions for one button; any field left null or empty is skipped by SetButtonTxt, and normalTxt
/// is the fallback.
/// </summary>
public class LTButtonTxtConfig
{
    public string normalTxt;
    public string mCTCard;
    public string mCMUser;
    public Dictionary<string, string> channels;
}
