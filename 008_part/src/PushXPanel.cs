/*
 * Pushes one of two gift packs: a role pack tagged automFamily or a pet pack tagged
 * petPackageGift. Show picks the role pack unless all roles are unlocked or the role gift is
 * bought. In that case it uses the pet pack, and shows nothing if every pet is owned. Closing the
 * role pack while pets are still missing swaps the two buttons and shows the pet pack instead of
 * hiding. A successful payment unlocks roles or adds pet items, then takes the same close path.
 */
using UnityEngine;

public class PushXPanel : MonoBehaviour 
{
	private const string Name = "PushXPanel";
    public static PushXPanel instance;
	
	public UILabel contentLabel;
    public UISprite spRoleLogo;
	public UILabel labTitle;
    public UILabel labPrice;
    public Transform modelContainer;
    public UIButton buttonBuy;
    public UIButton buttonContinue;
    public UILabel labBtn;
    public GameObject rlPetGift;
    public GameObject rlRoleGift;

    GameObject model = null;
    static int curPushRoleId = 0;
    /// <summary>
    /// curPushGift is static and serves as both the payment tag and the switch for RefreshPage,
    /// ClosePage and OnBuyClick. Show resets it on each call.
    /// </summary>
    static string curPushGift = "";
    UIAnimatorControl anima1;
    int roleIndex = 0;

    void Awake()
    {
        instance = this;
    }

    public void OnClose()
    {

    }

    public static void Show()
    {
        curPushGift = "automFamily";
        if(RoleManager.instance.IsAllRoleUnlock() || RoleManager.instance.IsRoleGiftHasBuy())
        {
            curPushGift = "petPackageGift";
            if (PetManager.SharedPetManager().IsAllPetGot())
            {
                return;
            }
        }

        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1500);
        instance.RefreshPage();
    }

    public void ClosePage()
    {
        if(curPushGift == "automFamily"){
            if (!PetManager.SharedPetManager().IsAllPetGot())
            {
                curPushGift = "petPackageGift";
                // Positions are swapped, not restored, so each role-to-pet transition flips the
                // buy and continue buttons again.
                Vector3 tempPos = buttonBuy.transform.localPosition;
                buttonBuy.transform.localPosition = buttonContinue.transform.localPosition;
                buttonContinue.transform.localPosition = tempPos;
                instance.RefreshPage();
                return;
            }
        }
        if (model != null) Destroy(model);
        UIManager.instance.HidePanel(Name, true);
    }

    void RefreshPage()
    {
        if(model != null)Destroy(model);

        // Only priceInMoney is filled here from FindGiftMoney; the coin and diamond fields are not
        // set in this method.
        PayConfigItem item = new PayConfigItem();
        item.priceInMoney = PaymentManager.FindGiftMoney(curPushGift);
        string topic = "";
        if(curPushGift == "automFamily")
        {
            topic = "奥特家族大礼包";
            rlRoleGift.SetActive(true);
            rlPetGift.SetActive(false);
        }
        else
        {
            topic = "宠物大礼包";
            rlRoleGift.SetActive(false);
            rlPetGift.SetActive(true);
        }
        
        // {0} takes the pack title and {1} the price string. For example, a money price of 30
        // gives 30元 in the sentence.
        string flag = "点击即为确认花费{1}购买{0}";
        string priceStr = "";
        GameChannel curChannel = GameDataManager.getCurrentChannel();

        if (EndlessManager.instance.IsShowValidateUI() || (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl()))
        {
            labBtn.text = "立即购买";
        }
        else
        {
            labBtn.text = "立即获得";
        }
        if (item.priceInMoney > 0)
        {
            // The price label is visible only in validation mode, but its text is always set.
            labPrice.gameObject.SetActive(EndlessManager.instance.IsShowValidateUI());
            labPrice.text = item.priceInMoney + " 元";
            priceStr = item.priceInMoney + "元";
            // On TG_IOS101, an odd integer part drops by one in the confirmation text only. For
            // example, 29 gives 28元 while labPrice still reads 29 元.
            if (curChannel == GameChannel.TG_IOS101) {
                if ((int)item.priceInMoney % 2 == 1) {
                    priceStr = (item.priceInMoney - 1) + "元";
                }
            }
        }
        else
        {
            labPrice.gameObject.SetActive(false);
            if (item.priceInCoin > 0)
                priceStr = item.priceInCoin + "金币";
            else
                priceStr = item.priceInDiamond + "钻石";
        }

        contentLabel.text = string.Format(flag, topic, priceStr);

        // The price label's parent is placed 100 left of and 100 above the buy button, so it
        // follows the button after a swap.
        labPrice.transform.parent.transform.localPosition = buttonBuy.transform.localPosition + new Vector3(-100, 100, 0);
        labTitle.text = topic;
    }
    void CreateRoles()
    {
        if (roleIndex >= 100)
        {
            roleIndex -= 100;
        }
        // For example, curPushRoleId 105 gives roleIndex 5, equipment id 305 and weapon id 205.
        // Selection plays for index 4 now and for index 5 after 0.4 seconds in PlayPlayer2Anima.
        roleIndex = curPushRoleId - 100;
        int equipid = roleIndex + 300;
        int gunid = roleIndex + 100;
        int usenum = ItemManager.instance.GetItem(equipid).Count;
        int usenum2 = ItemManager.instance.GetItem(gunid).Count;
        anima1 = model.GetComponent<UIAnimatorControl>();
        anima1.ShowEffect();
        anima1.PlaySelect(roleIndex - 1, true, false, true);
        Invoke("PlayPlayer2Anima", 0.4f);
    }

    void PlayPlayer2Anima()
    {
        int level = RoleManager.instance.GetRoleLevel(curPushRoleId);
        anima1 = model.AddComponent<UIAnimatorControl>();
        anima1.ShowEffect();
        anima1.PlaySelect(roleIndex, true, true, true);
        model.SendMessage("EquipWeapon", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void OnBuyClick()
	{
        PaymentManager.instance.StartPayByTag(-1,curPushGift,1, (result, p1, p2) => {
            if(result)
            {
                if(curPushGift == "automFamily")
                {
                    // The loop starts at 1, so with a role count of 5 it unlocks ids 101 to 104
                    // and leaves id 100 untouched.
                    for (int i = 1; i < RoleManager.instance.GetRoleCount(); i++)
                    {
                        LTUIInterface.instance.UnlockRole(100 + i, false);
                    }
                }
                else
                {
                    for(int i = 0;i < PetManager.SharedPetManager().GetPetCount();i ++)
                    {
                        // Pet items are consecutive ids from 31; for example, 4 pets add items 31
                        // to 34.
                        ItemManager.instance.AddItem(31 + i, 1);
                    }
                }
                UIManager.instance.showAlertTip("恭喜你获得" + labTitle.text);
                // After a role-pack purchase, ClosePage can still switch to the pet pack if pets
                // are missing.
                ClosePage();
            }
        });
	}

    void BuyRoleResult(bool result)
    {
        if (result)
            ClosePage();
    }

}
