/*
 * Handles the confirm dialog. OK hides it along with the pause and run panels, then loads the menu
 * scene; Cancel only hides the dialog.
 */
using UnityEngine;

/// <summary>
/// 暂停界面里返回主菜单的确认框：确认则结束本局回到主菜单
/// </summary>
public class BackMainUI : MonoBehaviour
{
    void OnOk()
    {
        UIManager.instance.HidePanel(PanelNames.BackMainPanel);
        UIManager.instance.HidePanel(PauseUI.Name);
        UIManager.instance.HidePanel(PanelNames.GameRun);
        LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
    }

    void OnCancel()
    {
        UIManager.instance.HidePanel(PanelNames.BackMainPanel);
    }

    /// <summary>
    /// Passed to GotoMenuScene as its callback; shows the main menu.
    /// </summary>
    void OnMenuLoaded()
    {
        MainUI.Show();
    }
}
