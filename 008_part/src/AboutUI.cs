/*
 * Fills the other label with the payment SDK's about text on every enable; OnClose hides
 * AboutPanel.
 */
using UnityEngine;


public class AboutUI : MonoBehaviour
{
    public UILabel other;
    public UILabel gameName;
    void OnEnable()
    {
        other.text = PaymentManager.instance.paymentSdk.getAbout();
    }
    // Update is called once per frame
    void Update()
    {
    }


    public void OnClose()
    {
        UIManager.instance.HidePanel("AboutPanel", false);
    }
}
