/*
 * Drives the chasing NPC runner and detects when the player passes it. Init wires up the model
 * controller and the required NPCRoadChecker. Update moves the NPC only while it is less than 100
 * units ahead of the player in world z, and it checks the road every frame the game runs.
 * UpdateLate measures the player's position in the NPC's local frame: it marks the catch once, and
 * it reports the gap to the UI. Movement callbacks turn into AnimatorEvents sent through
 * GameEventDispatcher with this control as the sender.
 */
using UnityEngine;

[RequireComponent(typeof(NPCRoadChecker))]
public class NPCControl : CharacterControl
{
    NPCRoadChecker roadChecker = null;
    [HideInInspector]
    public int npcModelId = 0;
    
    private PlayerModelController npcModelCtrl;
	public GameObject npcModel;
    /// <summary>
    /// Once set to true, it stays true until Init runs again, so the catch is reported only once
    /// per run.
    /// </summary>
    bool isCatch = false;
    /// <summary>
    /// Holds the player's local z relative to the NPC. After the catch it stops updating and keeps
    /// its last value.
    /// </summary>
    float dis2Player = 0;

    #region Override
    public override void Init()
    {
        base.Init();
        isCatch = false;
		if (npcModel != null)
			npcModelCtrl = npcModel.GetComponent<PlayerModelController>();
        if (npcModelCtrl != null)
            npcModelCtrl.Init(this, true);
        
        roadChecker = GetComponent<NPCRoadChecker>();
        // The checker gets its back-reference before its own Init runs, so Init can already use
        // npcCtrl.
        roadChecker.npcCtrl = this;
        roadChecker.Init();
        Debug.Log("NpcControl is Init.");
    }
    #endregion

    #region Custom

    void createNpcModel()
    {
        // The path adds 1 to the id, so npcModelId 0 loads "Npc/Npc_1".
        npcModel = Instantiate(Resources.Load("Npc/Npc_" + (npcModelId + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        npcModel.transform.parent = transform;
		npcModel.transform.localPosition = Vector3.zero;
		npcModel.transform.localRotation = Quaternion.identity;
		
		
		npcModelCtrl = npcModel.GetComponent<PlayerModelController>();
        if(npcModelCtrl != null)
            npcModelCtrl.Init(this, false);

        Resources.UnloadUnusedAssets();
    }
    #endregion

    public override void UpdateLate()
    {
        if (Master.GameState == GameState.Running)
        {
            if (characterState != null)
            {
                characterState.UpdateLate();
            }
            if (!isCatch)
            {
                // A positive local z means the player is in front of the NPC along its forward
                // axis. For example, a player at local z 0.5 counts as having caught it.
                dis2Player = trans.InverseTransformPoint(PlayerControl.Instance.trans.position).z;
                if (dis2Player > 0)
                {
                    isCatch = true;
                    NPCManager.Instance.CatchByPlayer();
                    // Stores 1 under the npc data key when the catch happens.
                    GameDataManager.setVal(G_DataType.npc, 1);
                }
            }

            if (LTUIInterface.instance != null)
                LTUIInterface.instance.SetEnemyPosition((int)-dis2Player);
        }
    }
    
    public bool IsCatch { get { return isCatch; } }
    
	
	
    public void Update()
    {
        if (Master.IsGameRun)
        {
            if (characterState != null)
            {
                // Movement pauses once the NPC is 100 world-z units ahead of the player and
                // resumes when the player closes in. This compares world z, not the track's
                // direction.
                if (trans.position.z < PlayerControl.Instance.trans.position.z + 100f)
                    characterState.Move();
            }

            roadChecker.checkRoadObstacle();
        }
    }
	
    #region 通讯接口
    /// <summary>
    /// 处理玩家控制信号
    /// </summary>
    /// <param name="swipeDir"></param>
    public void HandleControl(SwipeDir swipeDir)
    {
        if (characterState != null)
        {
            characterState.HandleSwipe(swipeDir);
        }
    }
    #endregion
    #region PlayerCallBack

    public override void OnJump()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Jump, 0));
    }

    public override void OnRoll()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Roll, 0));
    }

    public override void OnTurnLeft(bool isTurnBack)
    {
        // The turn event's parameter is 1 for a turn back and 0 otherwise. The right turn uses the
        // same encoding.
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Turn_Left, isTurnBack ? 1 : 0));
    }

    public override void OnTurnRight(bool isTurnBack)
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Turn_Right, isTurnBack ? 1 : 0));
    }

    public override void OnBounceJump()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.HighJump, 0));
    }

    public override void OnGround()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Fall_To_Ground, 0));
    }

    public override void OnHurt()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Hurt, 0));
    }
    public override void OnDead()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Dead, 0));
    }

    #endregion
}
