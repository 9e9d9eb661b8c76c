/*
 * Creates and swaps the models shown for the player. Init stores a callback, starts the
 * CreatePlayer coroutine, creates the pet and initialises the Healthy component found in Awake.
 * CreatePlayer loads the role prefab by index under PlayerContainer, hands its model controller to
 * SkillManager and calls the callback once after a one-second wait. startRide and endRide move
 * PlayerContainer onto a driver bone and back, saving the original parent and pet offset in
 * between. StartRideAirShip spawns an air ship and stops the runner, and DriveAirShip moves the
 * player model onto the ship before setting the game state to Running.
 */
using UnityEngine;
using System.Collections;

public class ShipsControl : MonoBehaviour {
	//角色脚本类型
	private Healthy healthy;
	public delegate void OnPlayerInitCallback();
	/// <summary>
	/// Held until CreatePlayer finishes, then cleared so it fires at most once per Init.
	/// </summary>
	private OnPlayerInitCallback onPlayerInitCallback;
	[HideInInspector]
	public GameObject playerObj;//角色实例
	[HideInInspector]
	public PlayerModelController playerModelCtrl;
	public GameObject PlayerContainer; //角色父节点
	[HideInInspector]
	public GameObject Pet = null;
	public GameObject PetContainer = null; // 宠物放置的父物体
	[HideInInspector]
	public PetModelController petModelCtrl;
	[HideInInspector]
	public int petId;
	[HideInInspector]
	public bool isHavePet = false ;
	[HideInInspector]
	public GameObject Driver = null  ;
	[HideInInspector]
	public GameObject DriverContainer = null ;
	[HideInInspector]
	public DriverModelController driverModelCtrl ;
	[HideInInspector]
	public bool isDriver = false ;
	private int playerId = -1;//当前角色的id
	private Transform tempPlayerParent = null ;
	private Vector3 tempPetConPos = Vector3.zero ;
	public CharacterControl characterCtrl;
	private GameObject AirShip = null ;
	public float gotoShipSpeed = 10.0f;
	public float airShipHeight = 1.5f ;
	public int airShipCameraID = 3;
	/// <summary>
	/// Releasing P triggers the pet skill.
	/// </summary>
	void Update(){
		if(Input.GetKeyUp (KeyCode.P)){
			UsePetSkill();
		}
	}

	private void UsePetSkill(){
		// The skill event is sent only while the player is running and a pet model exists.
		if(SkillManager.Instance.PlayerIsRunning()&&Pet){
			GameEventDispatcher.dispatcherEvent(this,new UsePetSkillEvent(SkillType.PET_SHEXIAN2,25f));
		}
	}

	void Awake () {
		healthy = GetComponentInChildren<Healthy>();
	}
	
	/// <summary>
	/// StartCoroutine runs CreatePlayer up to its first yield at once, so the model and
	/// healthy.renders are set before healthy.Init; only the callback waits the extra second.
	/// </summary>
	public void Init (OnPlayerInitCallback _callback) {
		onPlayerInitCallback = _callback;
		InitContainer();
		healthy.Init();
	}
	private void InitContainer(){
		StartCoroutine(CreatePlayer());
		//加载当前宠物
		petId = GameDataManager.getCurrentPetIndex();//当前宠物
		CreatePet();
	}
	//玩家角色升级之后调用  更新 角色模型
	public void UpgradeRoleInGame(){
			PlayerControl.Instance.playerContainer.healthy.ResetHealth();
	}
	/// <summary>
	/// Prefab names are 1-based: role index 0 loads the prefab ending in 1. Any previous model is
	/// destroyed first.
	/// </summary>
	IEnumerator CreatePlayer () {
		playerId = GameDataManager.getCurrentRoleIndex();
		// 加载角色CharacterControl的prefab
		
		if (playerObj != null) {
			Destroy(playerObj);
			playerObj = null;
		}		
		
		Debug.Log("PlayerPath is "+(WordConfig.PLAYER_MODEL_RESOURCE_PATH + (playerId + 1) + ".prefab"));
		
		playerObj = (GameObject)Instantiate(
			Resources.Load(WordConfig.PLAYER_MODEL_RESOURCE_PATH + (playerId + 1),typeof(GameObject)),
			Vector3.zero ,
			Quaternion.identity);
		playerObj.transform.parent = PlayerContainer.transform;
		
		playerObj.transform.localPosition = Vector3.zero;
		playerObj.transform.localRotation = Quaternion.identity;
		playerObj.transform.localScale = Vector3.one;
		
		// 加载角色的 PlayerModelController脚本	
		
		playerModelCtrl = playerObj.GetComponent<PlayerModelController>();
		if (playerModelCtrl != null)
		{
			playerModelCtrl.Init(PlayerControl.Instance, false);
			//将PlayerModelController传入到技能管理器中，用来通过PlayerControl获得角色的指定骨骼位置信息
			SkillManager.Instance.SetPlayerModelCtrl(playerModelCtrl);
		}
		
		// 健康状态脚本组建初始化 颜色
		healthy.renders = GetComponentsInChildren<SkinnedMeshRenderer>();
		
		
		// Unloads assets no longer referenced after the swap, then waits a second before
		// signalling the caller.
		Resources.UnloadUnusedAssets();	
		yield return new WaitForSeconds(1.0f);	
		
		if(onPlayerInitCallback!=null)	onPlayerInitCallback();
		onPlayerInitCallback = null;
	}
	
	/// <summary>
	/// A negative petId means no pet. isHavePet stays false unless a model is obtained, and the
	/// saved previous pet id is petId on success or -1 otherwise.
	/// </summary>
	public void CreatePet(){
		Debug.Log("当前宠物id："+petId);
		isHavePet = false;
		if(petId < 0 ) {
			return;
		}
		if (Pet != null) {
			Destroy(Pet);
			Pet = null;
		}
		//实例化宠物
		if(PetModelManager.SharedPetModelManager() != null) Pet = PetModelManager.SharedPetModelManager().GetPetModel(petId , ModelType.Normal);
		if(Pet){
			//初始化预览宠物
			PetContainer.transform.localEulerAngles = Vector3.zero ;
			Pet.transform.parent = PetContainer.transform;
			Pet.transform.localPosition = Vector3.zero;
			Pet.transform.localRotation = Quaternion.identity;
			Pet.transform.localScale = Vector3.one;
			
			petModelCtrl = Pet.GetComponent<PetModelController>();
			if(petModelCtrl != null){
				petModelCtrl.setPetId(petId);
				petModelCtrl.init(PlayerControl.Instance);
				petModelCtrl.playPetRollAroundPlayer();
				// The controller's scale_fix replaces the unit scale set above.
				Pet.transform.localScale = new Vector3(petModelCtrl.scale_fix,petModelCtrl.scale_fix,petModelCtrl.scale_fix);
			}
			Resources.UnloadUnusedAssets();
			isHavePet = true ;
			GameDataManager.setVal(G_DataType.PRE_PET_ID, petId);
		}else{
			GameDataManager.setVal(G_DataType.PRE_PET_ID, -1);
		}
	}
	
	
	/// <summary>
	/// Bike id is fixed at 1, so the prefab loaded ends in 2. The player's original parent is saved
	/// only when none is stored yet, and the pet is lifted one unit with its old offset kept for
	/// endRide.
	/// </summary>
	public void startRide(){
		Debug.Log("ShipsControl startRide!");
		isDriver = true ;
		int currentBikeId = 1 ;
		if(Driver != null){
			Destroy(Driver);
			Driver = null;
		}
		Driver =(GameObject)Instantiate(Resources.Load("Players/Driver/Driver_"+(currentBikeId+1),typeof(GameObject)));
		Driver.transform.parent = DriverContainer.transform ;
		Driver.transform.localPosition = Vector3.zero ;
		Driver.transform.localRotation = Quaternion.identity;
		Driver.transform.localScale = Vector3.one ;
		
		driverModelCtrl = Driver.GetComponent<DriverModelController>();
		Debug.Log("driverModelCtrl :"+driverModelCtrl);
		if(driverModelCtrl != null){
			driverModelCtrl.init(PlayerControl.Instance);
			if(tempPlayerParent == null) tempPlayerParent = PlayerContainer.transform.parent ;
			PlayerContainer.transform.parent = driverModelCtrl.playerDriverBoneTrans;
			PlayerContainer.transform.localPosition = Vector3.zero ;
			tempPetConPos = PetContainer.transform.localPosition ;
			PetContainer.transform.localPosition +=Vector3.up;
			playerModelCtrl.startDriver();
		}
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Does nothing unless riding; restores the saved parent, transform and pet offset, then
	/// removes the driver model.
	/// </summary>
	public void endRide(){
		if(!isDriver)return ;
		isDriver = false ;
		PlayerContainer.transform.parent = tempPlayerParent;
		PlayerContainer.transform.localPosition = Vector3.zero ;
		PlayerContainer.transform.localEulerAngles = Vector3.zero;
		PlayerContainer.transform.localScale = Vector3.one ;
		playerModelCtrl.endDriver();
		PetContainer.transform.localPosition = tempPetConPos ;
		if(Driver != null){
			Destroy(Driver);
			Driver = null ;
		}
		driverModelCtrl = null ;
	}
	/// <summary>
	/// Spawns the ship from the attack controller's driver id and detaches it into the scene. Input
	/// is disabled, the lane reset to the centre and speed zeroed whether or not the ship has a
	/// BulletEmitter; the weapon and the drive coroutine start only when it does.
	/// </summary>
	public void StartRideAirShip(){
		if(AirShip!=null){
			Destroy(AirShip);
			AirShip=null;
		}
		
		AirShip = (GameObject)Instantiate(Resources.Load("Players/Driver/Driver_"+PlayerControl.Instance.attackCtrl.driverId,typeof(GameObject)));
		AirShip.transform.parent = PlayerContainer.transform;
		AirShip.transform.localPosition =AirShip.transform.position;
		AirShip.transform.localRotation = Quaternion.identity;
		AirShip.transform.localScale = Vector3.one ;
		AirShip.transform.parent=null;
		AirShip.SetRecursivelyLayer(LayerMask.NameToLayer("Default"));
		BulletEmitter be = AirShip.GetComponent<BulletEmitter>();
		
		if(be!=null){
			PlayerControl.Instance.attackCtrl.EnableWeapon(be);

			StartCoroutine("DriveAirShip");
		}
		PlayerControl.Instance.EnableInput = false;
		PlayerControl.Instance.character.trackId = 0;
		PlayerControl.Instance.characterState.SetSpeedImmediate(0);
		Resources.UnloadUnusedAssets();	
	}
	/// <summary>
	/// Marks the character as riding, waits 0.7 s, moves the player model onto the ship at
	/// airShipHeight, and after another second resumes running and shows the cross and, unless its
	/// stored flag is -2, the NPC tutorial.
	/// </summary>
	IEnumerator DriveAirShip(){
		playerModelCtrl.startDriveAirShip();
		characterCtrl.character.isRide=true;
		yield return new WaitForSeconds(0.7f);
		Vector3 target = new Vector3(AirShip.transform.position.x,PlayerControl.Instance.transform.position.y,AirShip.transform.position.z);
		Vector3 moveDirct =  (target - PlayerControl.Instance.transform.position).normalized * gotoShipSpeed; 
		AirShip.transform.parent = DriverContainer.transform ;
		playerObj.transform.parent = AirShip.transform;
		playerObj.transform.localRotation = Quaternion.identity ;
		playerObj.transform.localPosition = new Vector3(0,airShipHeight,0);
		playerObj.transform.localScale =Vector3.one;
		yield return new WaitForSeconds(1.0f);
		Master.GameState = GameState.Running ;
		if(LTUIInterface.instance != null) LTUIInterface.instance.SetIsShowCross(true);
		if(LTUIInterface.instance != null && GameDataManager.getVali(G_DataType.CALL_NPC_TUTORIAL , false) != -2) LTUIInterface.instance.ShowCallNpcTutorial();
	}
}
