/*
 * Each time the pause panel becomes active, OnEnable refreshes the coin, distance and kill labels
 * for the current game mode, rebuilds the player's 3D model under rolePos, notifies the SDK of the
 * pause and, depending on platform, starts a pause-screen video. Continuing hides the panel and
 * starts the run screen's pause countdown; the menu button opens the back-to-main panel.
 */
using UnityEngine;

/// <summary>
/// 暂停面板脚本
/// </summary>
public class PauseUI : MonoBehaviour {

    public const string Name = "GamePausePanel";
	public UILabel currentCoin;
	public UILabel currentDistance;
    public UILabel currentKill;
    public Transform rolePos;

    private GameObject player;
    public static PauseUI instance;
    public UILabel exitBtnLabel;

    private EnterPauseType enterType;
    public GameObject DistanceObj;
    public Transform KillObjPos;
    public GameObject BtnUpgrade;
    UIAnimatorControl playerAni;
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="_type">进入暂停界面的原因 (点击按钮 返回 复活双倍奖励)</param>
    public static void Show(EnterPauseType _type) 
    {
        UIManager.instance.ShowPanel(PauseUI.Name);
        instance.enterType = _type;
    }

    void Awake() 
        {
            instance = this;
        }
    
    void OnEnable()
    {
        // The brawl mode shows the monster coin count and hides the distance row, moving the kill
        // row up to y -86 to fill its place; other modes use y -127.
        if (LTUIInterface.instance.gameModel == GameModel.怪兽大乱斗)
        {
            currentCoin.text = "" + MonsterModelManager.instance.monsterCoinCount;
            DistanceObj.SetActive(false);
            KillObjPos.localPosition = new Vector3(0, -86, 0);
        }
        else 
        {
            currentCoin.text = GameDataManager.getVali(G_DataType.CurrentCoin).ToString();
            DistanceObj.SetActive(true);
            KillObjPos.localPosition = new Vector3(0, -127, 0);
        }

        // Distance is truncated to int and shown as its absolute value: -120.7 becomes -120 and is
        // shown as 120.
        int dis = (int) DynamicData.RunDistance;
        if (dis >= 0)
        {
            currentDistance.text = "" + dis;
        }
        else
        {
            currentDistance.text = "" + (- dis);
        }

		currentKill.text = GameDataManager.getVali (G_DataType.CurrentKill).ToString ();
        
        if (LTUIInterface.instance.gameModel == GameModel.怪兽大乱斗)
        {
            exitBtnLabel.text = "退出大乱斗";
        }
        else {
            exitBtnLabel.text = "重新开始";
        }
        
        // Runs on every activation and destroys the previous model first, so only one model stays
        // under rolePos.
        CreateRoleModel();
        // 结束计时
        SDKManager.instance.sdkInstance.OnGamePause();
        if (EndlessManager.instance.IsShowValidateUI())
        {
            BtnUpgrade.SetActive(false);
        }
        else
        {
            BtnUpgrade.SetActive(true);            
        }

        // iOS plays through IosFreeVideoManager; Android and the editor play only when the ad
        // switch is on.
        if (DataController.IsIos)
        {
            IosFreeVideoManager.PlayVideo(IosVideoType.暂停界面, 0, 0, null);
        }
        else if(Application.platform == RuntimePlatform.Android || UnityEngine.Application.isEditor)
        {
            if (GMGSDKAssist.isAds_ADOpen())
            {
                int placeId = 2;//暂停界面广告位
                GMGSDKAssist.AndroidPlayVideo(placeId, 0, 0, null);
            }
        }

       
    }



    private void OnClose() {
        ContinueGame();
    }

    //继续游戏
    public void ContinueGame(){
        // The panel is hidden before the countdown starts; the countdown is skipped when no run
        // screen exists.
        UIManager.instance.HidePanel(PauseUI.Name);

        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowPauseTimeCount();
        }
    }

    public void OnUpgrade() {
        UpgradeUI.Show(GameDataManager.getCurrentRoleId(), EnterUpgradeUIReason.Level_Model, 500);
    }


    #region 3D模型
    private void CreateRoleModel() {
        int roleId = GameDataManager.getCurrentRoleId();
        //移除已有的模型
        if (player != null) {
            UnityEngine.Object.Destroy(player);
        }
        player = RoleManager.instance.getRoleModel(roleId);
        player.transform.parent = rolePos;
        player.transform.localRotation = Quaternion.identity;
        player.layer = LayerMask.NameToLayer("UI");
        // SetChildLayer covers the children, since setting player.layer alone changes only the
        // root.
        NGUITools.SetChildLayer(player.transform, LayerMask.NameToLayer("UI"));
		player.transform.localScale = Vector3.one;
        player.transform.localPosition = Vector3.zero;
        // A new UIAnimatorControl is added to each fresh model and starts it in its idle
        // animation.
        playerAni = player.AddComponent<UIAnimatorControl>();
        playerAni.PlayIdle(0);

    }

	#endregion
    
    //退出游戏
    void OnMenu(){
		UIManager.instance.ShowPanel (PanelNames.BackMainPanel, 500);
    }
    
    void OnMenuLoaded(){
        Debug.Log("PauseUI  :  OnMenuLoaded");
        MainUI.Show();
    }
}
