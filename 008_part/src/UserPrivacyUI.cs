/*
 * Handles the privacy consent panel, which Show opens at depth 1000. Exit quits through the SDK.
 * Agreeing saves the consent flag and hides the panel, then either starts the opening CG with its
 * skip panel when it has not been played or clears IsFirstEnterGame. The two remaining buttons
 * open the privacy and service pages.
 */
using UnityEngine;
using UserAgent;

public class UserPrivacyUI : MonoBehaviour {
    public GameObject CGStartPrefab;
    public const string Name = "UIUserPrivacy";
    public static UserPrivacyUI instance;

    void Awake () {
        instance = this;
	}

    public static void Show() {
        UIManager.instance.ShowPanel(Name, 1000);
    }

    public void OnclickExit() {
        SDKManager.instance.sdkInstance.ExitGame();
    }

    public void OnclickAgreement() {
        // Consent is saved as 1 under "isAgreePrivacy" before anything else runs.
        PlayerUtils.Save("isAgreePrivacy", 1);
        UIManager.instance.HidePanel(Name, false);

        if (!LTUIInterface.instance.IsCgStartPlay)
        {
            // The CG prefab is instantiated at the root and the skip panel is shown at depth 0.
            GameObject cg = GameObject.Instantiate(CGStartPrefab) as GameObject;
            UIManager.instance.ShowPanel("SkipCGPanel", 0);
        }
        else {
            LTUIInterface.instance.IsFirstEnterGame = false;
        }
    }
    public void OnclickUserPrivacy() {
        UserJumpAPI.jumpUserprivacyPage();
        Debug.LogError("111111");
    }

    public void OnclickUserServer() {
        Debug.LogError("2222222");
        UserJumpAPI.jumpUserServerPage();
    }
	
}
