/*
 * Confirming closes this dialog and both loading panels, cancels the pet asset download in
 * PetModelManager, then asks an open PetUI panel to recheck pet status through SendMessage;
 * closing only hides the dialog.
 */
using UnityEngine;

/// <summary>
/// 选择取消下载宠物资源时 
/// </summary>
public class CancelDownloadPanel : MonoBehaviour 
{
    public static string Name = "CancelDownloadPanel";

    public void OnConfirm()
    {
        UIManager.instance.HidePanel(Name, false);
        UIManager.instance.HidePanel("LoadingAllPetAssetPanel", false);
        PetModelManager.SharedPetModelManager().CancelDownLoadPetAsset();
        UIManager.instance.HidePanel(LoadingPetAssetUI.Name, false);//取消loading界面

        GameObject _curpanel = UIManager.instance.GetPanel(PetUI.Name);
        if (_curpanel != null)
        {
            _curpanel.SendMessage("checkPetStatus");
        }
    }
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    } 
}
