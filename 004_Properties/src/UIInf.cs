/*
 * Contract for UI actions: alert tips, showing and fetching panels by name, and note panels.
 */
using UnityEngine;

public interface UIInf 
{
    void ShowAlertTip(string message);
    void ShowPanel(string panelName, int depth = 0);
    GameObject getPanel(string panelName);
    void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "");
}
