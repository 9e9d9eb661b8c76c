/*
 * Hides the no-network alert panel; OnClose and OnConfirm do the same.
 */
using UnityEngine;

/// <summary>
/// 网络检测
/// </summary>
public class NetworkAlert : MonoBehaviour {

	public void OnConfirm()
    {
        UIManager.instance.HidePanel("NoNetworkAlertView");
    }

    public void OnClose() {
        OnConfirm();
    }


}
