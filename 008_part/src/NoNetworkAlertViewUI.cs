using UnityEngine;

/// <summary>
/// 网络检测界面
/// </summary>
public class NoNetworkAlertViewUI : MonoBehaviour {

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClose()
    {
        // Closing only hides the panel, and nothing else is notified.
        UIManager.instance.HidePanel(PanelNames.NoNetworkAlertView);
    }
}
