/*
 * Handles the exit dialog's buttons: confirm quits the application, while cancel and close both
 * hide ExitGamePanel.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour
{
    public void OnSure()
    {
        Application.Quit();
    }

    public void OnCancel()
    {
        UIManager.instance.HidePanel("ExitGamePanel", false);
    }

    public void OnClose()
    {
        OnCancel();
    }
}
