/*
 * Confirmation popup for unlocking or buying a locked role or pet. Show opens the panel, stores
 * the source and an optional callback, and ShowPage fills in the avatar or pet model, the price
 * and the button text from the item's pay config, then plays one of two position tweens.
 * OnButtonClick buys through PayTools, and BuyRoleResult either passes the result to the callback
 * for the gamerun source or sets the current role and closes through OnClose.
 */
using UnityEngine;

/// <summary>
/// UI模式的人物偷瞄,
/// </summary>
public class LockRoleViewUI : MonoBehaviour {

	/// <summary>
	/// UI的name标志符
	/// </summary>
	public const string  Name = "LockRoleAlertView";
	/// <summary>
	/// Assigned in Awake; both Show overloads use it.
	/// </summary>
	private static LockRoleViewUI instance;
	public UILabel priceLabel;
	public UILabel roleName;
	public UILabel btnLabel;
	public UISprite roleAvatar;
	public Transform lockRolePos;
	
	private int roleId =-1;
	
	/// <summary>
	/// Only the four-argument Show sets this; the other overload leaves any earlier callback in
	/// place.
	/// </summary>
	private CallBack_Void_B callBack;
	
	//来自chouka 和  gamerun
	public EnterLockRoleRrom from;

	/// <summary>
	/// Decides the role or pet branch in both ShowPage and OnButtonClick.
	/// </summary>
	private string itemTag = "role";

	public static void Show (int roleId, EnterLockRoleRrom _from,int depth = 0) 
	{		
		UIManager.instance.ShowPanel (Name,depth);
		instance.from = _from;
		instance.ShowPage(roleId);
	}
	
	public static void Show (int roleId, EnterLockRoleRrom _from,int depth , CallBack_Void_B _callBack ) 
	{		
		UIManager.instance.ShowPanel (Name,depth);
		instance.from = _from;
		instance.callBack = _callBack;
		instance.ShowPage(roleId);
		
	}
	
	/// <summary>
	/// 展示页面
	/// </summary>
	private void ShowPage (int buyId)
	{
		roleId = buyId;
		
		Item item = ItemManager.instance.GetItem(buyId);
		itemTag = item.tag;
		// Stays 1 when the item is tagged neither role nor pet.
		int unlockPayConfigId = 1;
		
		// Removes a pet model left from an earlier showing.
		UI_TransformExtension.DeleteAllChild(lockRolePos);
		
		if(itemTag == "role")
		{
			roleAvatar.gameObject.SetActive(true);
			unlockPayConfigId = RoleManager.instance.getRoleAttr(buyId).unlockPayConfigId;
			roleAvatar.spriteName = RoleManager.instance.GetHalfBodySprite(buyId);
		} else if(itemTag == "pet")
		{
			PetAttribute attribute = PetManager.SharedPetManager().GetPetAttribute(buyId);
			unlockPayConfigId = attribute.m_Config.payConfigId;
			// Pets 31 and 34 use fixed avatar sprites; other pets show a model snapped to
			// lockRolePos.
			if (roleId == 31)
			{
				roleAvatar.gameObject.SetActive(true);
				roleAvatar.spriteName = "PET1";
			} else if (roleId == 34)
			{
				roleAvatar.gameObject.SetActive (true);
				roleAvatar.spriteName = "PET4";
			} else {
				roleAvatar.gameObject.SetActive (false);
				GameObject pet = PetModelManager.SharedPetModelManager().getPetSpine(buyId);
				pet.transform.parent = lockRolePos;
				pet.transform.localPosition = Vector3.zero;
				pet.transform.localRotation = Quaternion.identity;
				pet.transform.localScale = Vector3.one;
			}
		}
		
		PayPrice pp = PayTools.GetPrice(unlockPayConfigId);
		
		// At least two TweenPosition components are expected: index 1 plays for gamerun, index 0
		// for every other source.
		TweenPosition[] TPs = gameObject.GetComponents<TweenPosition>();
		if (from == EnterLockRoleRrom.gamerun) {
			TPs[1].ResetToBeginning();
			TPs[1].PlayForward();
		} else {
			TPs[0].ResetToBeginning();
			TPs[0].PlayForward();
		}
		
		// Item-priced offers name the pay item; other offers show a money amount.
		if (pp.payType == PayType.COUNT_WITH_ITEM) {
			Item payItem = ItemManager.instance.GetItem(pp.itemId);
			priceLabel.text = "是否花费"+pp.payNum+payItem.name;
		} else {
			priceLabel.text = "是否花费"+pp.payNum+"元";
		}
		
		
		if(PaymentManager.instance.paymentSdk.isCTCard()) roleName.text = "购买" + item.name + "?"; else roleName.text = "解锁" + item.name + "?";
		
		UI_TransformExtension.SetMaxScale(roleAvatar,300);
		
		//设置按钮文字
		if (btnLabel != null) {
			if (PaymentManager.instance.paymentSdk.isCTCard()) {
				btnLabel.text = "立刻购买";
			}
		}
		
		//是否需要显示链接，显示 得显示金额,
		if (EndlessManager.instance.IsShowValidateUI()) {
			if (pp.payType == PayType.COUNT_WITH_MONEY) {
				btnLabel.text = pp.payNum+"元购买";
			} else {
				btnLabel.text = "购买";
			}
		} else {
			btnLabel.text = "获得";
		}

	}
	
	void Awake () {
		instance = this;
	}
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void OnClose()
	{
		
		UIManager.instance.HidePanel (Name);
		// For these sources, with the roles panel open, closing starts the game with the role
		// unchanged.
		if ((from == EnterLockRoleRrom.normal 
			|| from == EnterLockRoleRrom.level
			|| from == EnterLockRoleRrom.endless
			|| from == EnterLockRoleRrom.towerEndless) && UIManager.instance.GetPanel("RolesPanel") != null) {
				RolesUI.instance.StartGameDontChangeRole(from);
		}	
		
		// Tells a gamerun caller that nothing was bought.
		if(from == EnterLockRoleRrom.gamerun && callBack!=null)
			callBack(false);
	}
	
	/// <summary>
	///  隐藏界面
	/// </summary>
	public void HidePanel()
	{
	}

	private void ClosePanel()
	{
		UIManager.instance.HidePanel(Name);
	}

	/// <summary>
	/// 按钮被点击时调用
	/// </summary>
	public void OnButtonClick ()
	{
		if(itemTag == "role")
		{
			RoleAttr roleAttr = RoleManager.instance.getRoleAttr(roleId);
		
			PayTools.BuyItem(roleId,roleAttr.unlockPayConfigId,1,PayPos.ROLE,BuyRoleResult);
		} else if(itemTag == "pet")
		{
			PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(roleId);
	
			// Pet purchases also report through BuyRoleResult with the ROLE pay position.
			PayTools.BuyItem(roleId,petAttribute.m_Config.payConfigId,1,PayPos.ROLE,BuyRoleResult);
		}
	}
	
	private void BuyRoleResult (bool result)
	{
		if(result)
		{
			// A gamerun caller gets true and the panel closes through ClosePanel, skipping OnClose
			// so the callback does not also receive false. Any other source stores the bought id
			// as CURRENT_ROLE_ID and closes through OnClose.
			if(from == EnterLockRoleRrom.gamerun && callBack!=null) {
				callBack(true);
				ClosePanel();
			} else { GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, roleId); OnClose(); }
		}
	}
	
	/// <summary>
	/// Acts only for a gamerun caller with a callback; other sources get no response here.
	/// </summary>
	private void BuyPetResult (bool result)
	{
		if(result)
		{
			if(from == EnterLockRoleRrom.gamerun && callBack!=null) {
				callBack(true);
				ClosePanel();
			}
		}
	}
}
