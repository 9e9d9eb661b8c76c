/*
 * Shows a timed versus screen: the panel is opened, the name, power and rank are filled for the
 * player and an opponent, and both role models are placed under UI anchors. After three seconds
 * the models are destroyed, the panel is hidden and the game scene is loaded. Static Show relies
 * on the instance set in Awake, so ShowPanel must create the panel before ShowPage runs.
 */
using UnityEngine;

public class UIActivityVSPanel : MonoBehaviour
{
	private const string Name = "ActivityVSPanel";
	private static UIActivityVSPanel 	instance;
	public UIActivityVSPropertyInfo mSelfData;
	public UIActivityVSPropertyInfo mOhterData;
	public Transform tranSelfModel;
	public Transform tranOhterModel;
	private int curRoleId;//当前角色
	private int otherRoleId;//对手角色
	private GameObject rlSelfModel;
	private GameObject rlOtherModel;


	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// 页面显示接口
	/// </summary>
	public static void Show()
	{

		UIManager.instance.ShowPanel(Name, 0);
		instance.ShowPage();
	}
	
	public void ShowPage()
	{
		curRoleId = GameDataManager.getCurrentRoleId();
		//查找对手的角色
		otherRoleId = GameDataManager.getVali(G_DataType.VIP对战UID);
		RefreshPage();
		// The string must match ClosePage's name; that method removes the models RefreshPage
		// creates.
		Invoke("ClosePage",3.0F);
	}
	
	public void RefreshPage()
	{
		//玩家主体
		ActivityRankItem selfData = UIActivityManager.Instance.GetSelfRankData();
		ActivityRankItem otherData = UIActivityManager.Instance.GetRankData(otherRoleId);

		//刷新属性
		FillProperty(selfData,mSelfData);
		FillProperty(otherData,mOhterData);

		//显示角色
		rlSelfModel = FillRoleModel(tranSelfModel,curRoleId,true);
		// The opponent model comes from a separate unlock-role value, while otherRoleId only
		// selects the rank data.
		rlOtherModel = FillRoleModel(tranOhterModel,GameDataManager.getVali(G_DataType.VIP对战UnLockRole),false);
	}

	//装载模型
	GameObject FillRoleModel(Transform tran,int roleId,bool isSelf)
	{
		GameObject rlw = RoleManager.instance.getRoleModel(roleId);
		NGUITools.SetLayer(rlw, LayerMask.NameToLayer("UI"));
		rlw.transform.parent = tran;
		rlw.transform.localEulerAngles = new Vector3(0, 180, 0);
		rlw.transform.localPosition = Vector3.zero;
		rlw.transform.localScale = 150*Vector3.one;
		var back = rlw.AddComponent<UIAnimatorControl> ();
		if (back != null) {
			// Passes roleId minus 100, so role 103 gives 3.
			back.PlaySelect (roleId - 100, isSelf,true,false);
		}
		
		return rlw;
	}

	void FillProperty(ActivityRankItem item,UIActivityVSPropertyInfo ui)
	{
		ui.labName.text = item.nickName;//名字
		// For the player's own entry, the power is the current role's live FightValue rather than
		// the stored attack.
		ui.labAttack.text = (item.isMine ? RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).FightValue : item.attack) + "";//战力
		// 99999999 marks an unranked entry.
		ui.labRank.text = item.rank==99999999? "暂无":item.rank+"";//排名
	}

	void ClosePage()
	{
		Destroy(rlSelfModel);
		Destroy(rlOtherModel);
		UIManager.instance.HidePanel(Name, true);
		LTUIInterface.instance.GotoGameScene();
	}
}
