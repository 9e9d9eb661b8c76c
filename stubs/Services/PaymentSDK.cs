// Stand-in for the billing SDK's PaymentSDK (PaymentManager.paymentSdk): online while the server stand-in's folder is there or once
// the game turns the mobile network on (the server may still not answer), not a CU/CT/CM card user, no month subscription, no more-games page.
using UnityEngine;

public class PaymentSDK
{
    public static int SpecialControlValue;

    bool mobileNet;

    public bool isHaveInternet { get { return mobileNet || System.IO.Directory.Exists(Engine.ServerFolder); } }
    public bool MonthlyStatus { get { return false; } }
    public bool IsSpecialUser { get { return false; } }

    public bool isCUCard() { return false; }
    public bool isCTCard() { return false; }
    public bool IsCMUser() { return false; }
    public bool haveMoreGame() { return false; }

    public void InitOperator() { }
    public void InitPlayRec() { }
    public void SetMobileNet(bool on) { mobileNet = on; }

    public void startMoreGame()
    {
        Debug.Log("PaymentSDK: no more-games page (billing stand-in)");
    }

    public string getHelp() { return "No channel help page on this build."; }
    public string getAbout() { return "No channel about page on this build."; }

    public void exitGame()
    {
        Application.Quit();
    }
}
