/*
 * Shows and hides the menu's sub-panels by toggling their active state, and opens the upgrade-max
 * panel together with a Flush message to its components.
 */
using UnityEngine;

/// <summary>
/// 菜单面板控制器
/// </summary>
public class MenuUIManager : MonoBehaviour {
    public static MenuUIManager self; 
    
    //五个菜单子面板
    public GameObject MenuUI;
    public GameObject SelectRoleUI;
    public GameObject UpgradeUI;
    public GameObject UpgradeMaxUI;
    public GameObject ExitUI;
    void Start () {
        self = this;
	}
	
	void Update () {
	
	}
    //显示面板
    public void ShowPanel(GameObject obj)
    {
        obj.SetActive(true);
    }
    //隐藏面板
    public void HidePanel(GameObject obj)
    {
        obj.SetActive(false);
    }
    #region 升级终极面板
    void ShowUpgradeMaxUI()
    {
       ShowPanel(UpgradeMaxUI);
       // Sent after ShowPanel, so the panel is already active when its Flush handlers run.
       UpgradeMaxUI.SendMessage("Flush");
    }
    void CloseUpgradeMaxUI()
    {
        HidePanel(UpgradeMaxUI);
    }
    #endregion
}
