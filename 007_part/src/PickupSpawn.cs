/*
 * Pooled pickup that is collected in one of two ways: a Player-tagged trigger touches it, or the
 * player's magnet is active and it comes within 10 units and flies in. The target is the pet when
 * a pet exists and the pet launches skills, otherwise the player. Collection plays the coin sound,
 * credits each PickupData, triggers panel animations chosen by spawnID, spawns an impact particle
 * and returns the object to SpawnManager's pool. OnEnable resets the flags so a reused object
 * starts fresh.
 */
using UnityEngine;

public class PickupSpawn : SpawnBase {
    private Transform Self;
    private Character character;
    private Transform playerTransform;
    private bool HasHit = false;
    private float speed=10f;

    private float distance;
    public PickupData[] pickupDatas;

    public GameObject particle=null;
    private float velocity = 0;
    private float time=0;
    private Vector3 moveDirect;

    private bool startMagnet=false;
	private bool canBeMagnet = false;
    void Awake()
    {
        Self = transform;
    }
	
	void OnEnable () {
        canBeMagnet = true;
        startMagnet = false;
		HasHit = false;
		character = PlayerControl.Instance.character;
        // 默认速度10，这样可以保证在角色进入磁铁范围之前，收集物和角色之间始终保持同样的间隙（它们的速度是一致的）
        speed = 10f;
        // 用于收集物的平滑减速
        velocity = 0;
	}

    /// <summary>
    /// Turns back on the collider, which collection and magnet start switch off, and the component,
    /// which DestroySelf disables.
    /// </summary>
    public void Init()
    {
        GetComponent<Collider>().enabled = true;
        enabled = true;
    }
    void Update()
    {
        if (startMagnet)
        {
            MagnetMove();
        }
        else
        {
            NormalMove();
        }
    }
    /// <summary>
    /// The target transform is chosen once per magnet period and cleared whenever the magnet is
    /// off, so the next activation checks again between pet and player.
    /// </summary>
    void NormalMove()
    {
        if (character == null) character = PlayerControl.Instance.character;
        if (character.isMagnet && canBeMagnet)
        {
            if (playerTransform == null) {

                if (PlayerControl.Instance.character.skillCtrl.playerContainer.isHavePet && PlayerControl.Instance.character.skillCtrl.skillLauncher == SkillLauncher.PET)
                {
                    playerTransform = PlayerControl.Instance.character.skillCtrl.playerContainer.petModelCtrl.transform;
                }
                else playerTransform = PlayerControl.Instance.transform;
            }
            if (Vector3.Distance(transform.position, playerTransform.position) < 10)
            {
                startMagnet = true;
				canBeMagnet = false;
                // The collider goes off so the trigger cannot fire during the flight; collection
                // then comes from the distance check in MagnetMove.
                GetComponent<Collider>().enabled = false;
                // 收集物本身的移动速度

                speed = PlayerControl.Instance.characterState.speed * 0.4f;
                distance = Vector3.Distance(transform.position, playerTransform.position);
                speed = 60;
                // The direction is fixed at magnet start and aims 0.5 units above the target's
                // pivot.
                moveDirect = (playerTransform.position + Vector3.up * 0.5f - transform.position).normalized;
            }
        }else playerTransform = null;
    }

    /// <summary>
    /// SmoothDamp raises speed from 60 toward 250 with a 0.5 s smoothing time. The position is
    /// rebuilt from the moving target each frame, so the pickup follows it. At speed 60 and dt 0.02
    /// the gap shrinks by about 1.2 units per frame.
    /// </summary>
    void MagnetMove()
    {
        // 根据速度进行差值 实现逐渐减速的效果，velocity是一个变化的数 *理論上是以逐漸增大的加速度增大速度
        speed = Mathf.SmoothDamp(speed, 250, ref velocity, 0.5f);

        distance -= Time.deltaTime * speed;
        transform.position = playerTransform.position + Vector3.up * 0.5f - moveDirect * distance;
        if (distance < 1 )
        {
            OnContackPlayer();
        }
    }

    void OnTriggerEnter(Collider player)
    {
        if (player.CompareTag("Player") && !HasHit)
        {
            //hit player effect
            playerTransform = player.transform;
            OnContackPlayer();
        }
    }

    /// <summary>
    /// The collider and flags are cleared before rewards are granted, so neither path can collect
    /// the same pickup twice.
    /// </summary>
    void OnContackPlayer()
    {
        GetComponent<Collider>().enabled = false;
        startMagnet = false;
		canBeMagnet = false;
        HasHit = true;
        if (MusicManager.instance!= null) MusicManager.instance.PlayCoin();
        AddPickupData();
        DestroySelf();
    }
    void AddPickupData()
    {
        // For spawnID 2, 3 and 4 the first entry is only shown by the panel animation and skipped
        // in the loop below; without a UIManager, firstIndex stays 0 and that entry is credited
        // normally.
        int firstIndex = 0;//第一个放在了棒干里时，需要从第2个开始，默认从第一个开始
        if (MusicManager.instance != null)
        {
            MusicManager.instance.PlayCoin();
        }
        switch (spawnID)
        {
            case 2:
                if (UIManager.instance != null) {
                    firstIndex = 1; 
                    // The message has the form id_type_num; e.g. spawnID 2 with type value 3 and
                    // num 50 gives "2_3_50". Case 4 sends 1 as its prefix.
                    UIManager.instance.CallPanelFunction("GameRunPanel","PlayBingGanAni",2+"_"+(int)pickupDatas[0].type+"_"+pickupDatas[0].num);
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("ShowGold50", gameObject, SendMessageOptions.DontRequireReceiver);
                }
                
                break;
			case 3:
				if (UIManager.instance != null) {
                    firstIndex = 1; 
                    UIManager.instance.CallPanelFunction("GameRunPanel","PlayBingGanAni",3+"_"+(int)pickupDatas[0].type+"_"+pickupDatas[0].num);
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("ShowGold50", gameObject, SendMessageOptions.DontRequireReceiver);
                }
                
                break;
			case 4:
				if (UIManager.instance != null) {
                    firstIndex = 1;
                    UIManager.instance.CallPanelFunction("GameRunPanel", "PlayBingGanAni", 1 + "_" + (int)pickupDatas[0].type + "_" + pickupDatas[0].num);
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("ShowGold50", gameObject, SendMessageOptions.DontRequireReceiver);
                }
                
                break;
			case 5://boss1
                if (UIManager.instance != null)
                {
                    UIManager.instance.CallPanelFunction("GameRunPanel", "PlayBoxAni", null);
                }
                break;

        }

        // ELECTRIC entries are credited by id with a collect animation, types from 重建材料A upward go
        // to the endless panel as parts, and all others are added by type.
        for (int i = firstIndex; i < pickupDatas.Length; i++)
        {
            if (pickupDatas[i].type == PickUpType.ELECTRIC)
            {
                GameDataManager.addVal(pickupDatas[i].type, pickupDatas[i].id, pickupDatas[i].num);
                if (LTUIInterface.instance != null) LTUIInterface.instance.ShowElectricCollectAni(pickupDatas[i].id, pickupDatas[i].num);
            }
            else if (pickupDatas[i].type >= PickUpType.重建材料A)
            {
                UIEndlessGamePanel.instance.RefreshCollectPart((PickUpTypeExtend)pickupDatas[i].type, pickupDatas[i].num);
            }
            else
            {
                GameDataManager.addVal(pickupDatas[i].type, pickupDatas[i].num);
            }
            // 累加奖励积分
            if (pickupDatas[i].type == PickUpType.SCORE && !TutorialManager.Instance.IsTutorial) DynamicData.RunScore += pickupDatas[i].num;
        }
        if(GameControl.Instance.isLevelMode){
            LevelModelManager.Instance.CompareTarget(LevelType.GetPickup,spawnID);
        }
    }

    void DestroySelf()
    {
        // The particle is parented to playerTransform so it follows the collector; on the trigger
        // path this is the touching collider's transform.
        if (particle != null && !QualityManager.isLow)
        {
            GameObject gameObject=Instantiate(particle,transform.position, transform.rotation);//收集物冲击效果
            gameObject.transform.parent = this.playerTransform;
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
            Destroy(gameObject, 1f);
        }

        // The reference is cleared before pooling so the next use picks its target again.
        playerTransform = null;
        enabled = false;
        SpawnManager.Instance.AddObjectToPool(gameObject);
    }

}
/// <summary>
/// One reward entry: id is passed along only for ELECTRIC types, num is the amount.
/// </summary>
[System.Serializable]
public class PickupData
{
    public int id;
    public PickUpType type = PickUpType.SCORE;
    public int num;

}
//中间的路通过组 生成
[System.Serializable]
public class PickupSpawnGroupInfo
{
    public string groupName = "收集物组";
    public int pickupID = 1;
    public Vector3 position;
    public Quaternion rotation;
    public SpawnGroupType groupType = SpawnGroupType.曲线;
    public Vector3[] splinePointsPos;
    public Vector3[] pickUpsPos;
    public int pickupNum = 0;

}
/// <summary>
/// Serializable placement record for a prop, with collider radius and showRate both defaulting to
/// 1.
/// </summary>
[System.Serializable]
public class PropSpawnInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    public int spawnID;
    public float duration;
    public float colliderRadius = 1f;
    public float showRate = 1;
}
