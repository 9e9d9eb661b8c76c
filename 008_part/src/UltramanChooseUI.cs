/*
 * Lets the player pick a helper. Show opens Name1 when _isRight is 0 and Name2 otherwise, placed
 * 1600 above the current top panel, then stores the ids and callback on the static instance set in
 * OnEnable. RefreshChooseIcon hides the excluded candidates and gives each visible one a
 * consecutive 1-based position plus the shared visible count, which ChooseUltraIItem uses for
 * layout. ChooseRoleId passes the pick and isRight to the callback and hides the panel.
 */
using UnityEngine;
using LitJson;

public class UltramanChooseUI : MonoBehaviour {
    public delegate void callBack_II(int id,int isRight);
    public const string Name1 = "UltramanChoosePanel";
    public const string Name2 = "UltramanChoosePanel1";

    public static UltramanChooseUI instance;

    public GameObject       chooseObj;
    public TweenScale       chooseAni;
    public UISprite         bacSprite;
    public ChooseUltraIItem[] chooseItems;
    public GameObject       spfinger;

    public UILabel          title;
    public UILabel          title2;

    int leftRoleId = -1;
    int rightRoleId = -1;
    int isRight = 0;

    int showCount = 0;

    callBack_II callBack;

    Vector3 ultramanSize = Vector3.one;

    void OnEnable()
    {
        instance = this;
        // Screens wider than 0.55 width-to-height keep full scale, and narrower ones use 0.9. For
        // example, 1080x2340 gives about 0.46, so 0.9 is used.
        if (((float)Screen.width) / ((float)Screen.height) > 0.55f)
        {
            ultramanSize = Vector3.one;
        }
        else
        {
            ultramanSize = new Vector3(0.9f, 0.9f, 0.9f);
        }

        for (int i = 0; i < chooseItems.Length; i++)
        {
           chooseItems[i].transform.localScale = ultramanSize;
        }
        
        
    }

    public static void Show(int _isRight, int _leftRoleid, int _rightRoleId, callBack_II _callBack) {

        UIManager.instance.ShowPanel(_isRight == 0 ? Name1 : Name2, UIManager.instance.GetTopPanelZ() + 1600);

        instance.isRight = _isRight;
        instance.leftRoleId = _leftRoleid;
        instance.rightRoleId = _rightRoleId;
        instance.callBack = _callBack;

        instance.RefreshPage();
    }

    private void RefreshPage()
    {
        if (LTUIInterface.instance.IsCallUltraTutorial)
        {
            spfinger.SetActive(true);
            // During the tutorial the backdrop is almost fully transparent and the finger hint is
            // shown.
            bacSprite.color = new Color(0, 0, 0, 0.001f);
        }
        else
        {
            spfinger.SetActive(false);
             bacSprite.color = new Color(0, 0, 0, 0.2745098f);
        }
        chooseAni.ResetToBeginning();
        chooseAni.PlayForward();
        RefreshChooseIcon ();
    }

    private void RefreshChooseIcon() {
        if (isRight == 1)
        {
            title.text = title2.text = "选择一个奥特曼帮助您!";
            // Role ids are the slot index plus 100. The count drops one for the current role and
            // one more when rightRoleId is set.
            showCount = RoleManager.instance.GetRoleCount()-1;
            if (rightRoleId != -1)
            {
                showCount--;
            }

            int refreshIndex = 1;

            for (int i = 0; i < chooseItems.Length; i++)
            {
                int roleId = i + 100;
                // Example: with 4 roles, current role 100 and rightRoleId -1, showCount is 3, and
                // ids 101, 102 and 103 get positions 1, 2 and 3.
                if (roleId != GameDataManager.getCurrentRoleId() && roleId != rightRoleId && i < RoleManager.instance.GetRoleCount())
                {
                    chooseItems[i].Refresh(roleId, true,refreshIndex,showCount);
                    refreshIndex++;
                }
                else {
                    chooseItems[i].Refresh(roleId, false, refreshIndex, showCount);
                }
                
            }
        }
        else {
            title.text = title2.text = "选择一个宠物帮助您!";
            // Pet ids are the slot index plus 31. The count drops for leftRoleId when it is set
            // and for the current pet when it is above 0.
            showCount = PetManager.SharedPetManager().GetPetCount();
            Debug.LogError("111111111111" + leftRoleId + "aaaa" + GameDataManager.getCurrentPetId());

            if (leftRoleId != -1)
            {
                Debug.LogError("2222222222222" + leftRoleId);
                showCount--;
            }
            if (GameDataManager.getCurrentPetId() > 0)
            {
                Debug.LogError("33333333333");
                showCount--;
            }

            int refreshIndex = 1;

            for (int i = 0; i < chooseItems.Length; i++)
            {
                int petid = i + 31;
                Debug.LogError("INNNNNNNNNNN"+petid + "GetPetCount" + PetManager.SharedPetManager().GetPetCount());
                if (petid != leftRoleId && i < PetManager.SharedPetManager().GetPetCount() && petid != GameDataManager.getCurrentPetId())
                {
                    chooseItems[i].Refresh(petid, true, refreshIndex, showCount);
                    refreshIndex++;
                }
                else {
                    chooseItems[i].Refresh(petid, false, refreshIndex, showCount);
                }
                
            }
        }
    }

	public void ChooseRoleId(int roleId)
    {   
        if(callBack != null)
        {
            // isRight goes back with the id so the caller knows which side was chosen.
            callBack(roleId, isRight);
        }
        HidePanel();
    }

    public void OnClose()
    {
        if (LTUIInterface.instance.IsCallUltraTutorial)
        {
            // The tutorial blocks closing, so a choice must be made.
            return;
        }
        UIManager.instance.HidePanel(isRight == 0 ? Name1 : Name2, false);
        // Only this close path resumes the game. ChooseRoleId hides the panel without resuming.
        LTUIInterface.instance.ResumeGame();
    }

    private void HidePanel() {
        UIManager.instance.HidePanel(isRight == 0 ? Name1 : Name2, false);
    }
}
