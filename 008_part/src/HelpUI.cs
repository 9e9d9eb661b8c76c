/*
 * Fills the help label and player id each time the panel is enabled, and hides HelpPanel on close.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour
{
    public UILabel help;
    public UILabel m_PlayerUid;
    void OnEnable()
    {
        m_PlayerUid.text = "用户编号:"+AldeniaManager.instance.aldeniaSDK.getUid();
        help.text = PaymentManager.instance.paymentSdk.getHelp();
    }

    public void OnClose()
    {

        UIManager.instance.HidePanel("HelpPanel");
    } 
}
