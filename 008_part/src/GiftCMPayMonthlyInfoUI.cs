/*
 * Opens the panel named GiftCUPayMonthlyInfoPanel 200 above the current top panel depth, and hides
 * it on close.
 */
using UnityEngine;

public class GiftCMPayMonthlyInfoUI : MonoBehaviour
{
    public static void Show()
    {
        // 显示预制体
        UIManager.instance.ShowPanel("GiftCUPayMonthlyInfoPanel", UIManager.instance.GetTopPanelZ() +200);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("GiftCUPayMonthlyInfoPanel");
    }
}
