/*
 * Opens GiftCUPayMonthlyInfoPanel 2000 above the current top panel depth, and hides it on close.
 */
using UnityEngine;

public class GiftCUPayMonthlyInfoUI : MonoBehaviour
{
    public static void Show()
    {
        // 显示预制体
        UIManager.instance.ShowPanel("GiftCUPayMonthlyInfoPanel", UIManager.instance.GetTopPanelZ() + 2000);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("GiftCUPayMonthlyInfoPanel");
    }
}
