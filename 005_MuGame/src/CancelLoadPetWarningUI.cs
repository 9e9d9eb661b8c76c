/*
 * Confirms cancelling the pet asset download. It hides itself and both loading panels, cancels the
 * download, then asks the pet panel, if it is open, to recheck the pet status.
 */
using UnityEngine;

/// <summary>
/// 停止下载训狗资源确认
/// </summary>
public class CancelLoadPetWarningUI : MonoBehaviour
{
    public static string Name = "CancelLoadPetWarningPanel";
	/// <summary>
    /// 确认按钮	
	/// </summary>
    public void OnConfirm()
    {
        UIManager.instance.HidePanel(Name);
        //被下载的界面关了
        UIManager.instance.HidePanel("LoadingAllPetAssetPanel");
        PetModelManager.SharedPetModelManager().CancelDownLoadPetAsset();
        UIManager.instance.HidePanel(LoadingPetAssetUI.Name);
		
        //通知主界面刷新按钮
        GameObject go = UIManager.instance.GetPanel(PetUI.Name);
        // The pet panel may not be open, so the message is sent only when it exists.
        if (go != null)
        {
            go.SendMessage("checkPetStatus");
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }					
		
}
