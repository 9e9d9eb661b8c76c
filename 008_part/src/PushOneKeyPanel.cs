/*
 * Offers a paid upgrade that takes one role straight to its maximum level. Show opens the panel
 * above the current top panel, stores the role id on the static instance and refreshes sprites,
 * name, price and caption. It returns early in validation mode or on iOS. The buy button starts
 * the upgrade payment. On success it adds the role's equipment item, raises fight value and plays
 * the closing tween.
 */
using UnityEngine;

public class PushOneKeyPanel : MonoBehaviour 
{
	public const string Name = "PushOneKeyPanel";
	int roleId = 0;
    public static PushOneKeyPanel instance;

	public UISprite roleIcon;
	public UISprite equipIcon;

    public UIPayLabel mUpgradePrice;
	public UILabel nameLabel;

    TweenPosition[] tps;

    public UILabel BtnLabel;

    void Awake()
    {
        // Show reaches the panel through this static after ShowPanel, so Awake must have set it
        // before then.
        instance = this;
    }

    public static void Show(int roleid)
    {
        if (EndlessManager.instance.IsShowValidateUI() || DataController.IsIos)
            return;
        
		UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
		// The role id must be set before RefreshPage, which reads it for every sprite, name and
		// price lookup.
		instance.roleId = roleid;

		instance.RefreshPage();
	}

	void RefreshPage()
	{
		roleIcon.spriteName = RoleManager.instance.GetHalfBodySprite(roleId);
        roleIcon.SetMaxScale(400);
        equipIcon.spriteName = EquipmentManager.instance.GetEquipSpriteByRole(roleId);
        equipIcon.MakePixelPerfect();

		nameLabel.text = ItemManager.instance.GetItem(roleId).name;

        int priceId = RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice;
        PayConfigItem item = PayConfigManager.getPayConfig(priceId);

        mUpgradePrice.BindData(item);
        // The tweens are fetched from this object on each refresh. OnClose therefore needs a
        // refresh first, with index 1 as the closing tween.
        tps = this.gameObject.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }

        if(EndlessManager.instance.IsShowValidateUI())
        {
            if(item.priceInMoney > 0)
            {
                BtnLabel.text = item.priceInMoney + "元购买\n一键满级";
            }
            else
            {
                BtnLabel.text = "购买";
            }
        } else {
            BtnLabel.text = "获得";
        }
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
	public void OnBuyClick()
    {
        LogSender.SaveIntentPayInfo((PayReason)PayReason.Upgrade, roleId, 5, 3, PayPos.UIUpgrade, "");
        int priceId = RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice;
        // Upgrades to the level from GetRoleMaxLevel using the role's one-key price id.
        // UpgradeMaxResult receives the outcome.
        PayTools.UpgradeMaxLevel(roleId, LTUIInterface.instance.GetRoleMaxLevel(), priceId, UpgradeMaxResult);
    }

	void UpgradeMaxResult( bool result )
	{
		if(result)
		{
			int equipId = EquipmentManager.instance.GetEquipidByRole( roleId );
			ItemManager.instance.AddItem(equipId, 1);
			RolePropertyConfig property = RolePropertyManager.instance.GetRoleProperty( roleId );
			// Success grants one of the role's equipment items and adds 5000 fight value at once,
			// then updates the roles UI if it is open.
			property.AddFightValueImmediate( 5000 );

			if(RolesUI.instance != null)
			{
				RolesUI.instance.UpdateFightValue();
			}

            // This only plays the closing tween; hiding is done through HidePanel.
            OnClose();
		}
	}

    public void OnClose()
    {
        if (tps[1] != null)
        {
            tps[1].ResetToBeginning();
            tps[1].PlayForward();
        }
    }

    public void HidePanel()
    {
        UIManager.instance.HidePanel(Name, false);
    }

}
