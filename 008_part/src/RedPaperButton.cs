/*
 * Shows this red-packet entry only when the server parameter RandomControl is 1. A click logs the
 * page with panelName and opens the red-packet panel.
 */
using UnityEngine;

public class RedPaperButton : MonoBehaviour
{
    public string panelName;

    public UILabel labTime;

    void OnEnable()
    {
        this.gameObject.SetActive(ServerData.GetIntParam("RandomControl", 0) == 1);
        labTime.text = "";
        UIButton btn = GetComponent<UIButton>();
        // Clearing first keeps repeated enables from stacking Clicked handlers.
        btn.onClick.Clear();
        btn.onClick.Add(new EventDelegate(Clicked));
    }

    void Clicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, panelName, "天天抢红包按钮", "");
        UIRedPaperPanel.Show();
    }
}
