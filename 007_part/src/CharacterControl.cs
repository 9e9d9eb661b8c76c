/*
 * Base component for a running character. Init caches the transform, the event receiver, Character
 * and Running components, initialises Running and makes it the active CharacterState. Trigger
 * contacts are sorted by tag into obstacle, boss-bomb and prop handling. Movement queries
 * (GetMoveDirect, GetCurrentSpeed) are passed to whichever CharacterState is active. The state can
 * be set directly or from a state-change event. The changeCharacterState flag, set by the event
 * receiver after a switch, makes the next direction query reuse the cached direction once.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Character), typeof(CharacterController))]
public class CharacterControl : MonoBehaviour
{
    public float startSpeed = 30;//初始速度
    public float roadWidth = 3;//路宽
    private static CharacterControl instance;
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public CharacterState characterState;
    [HideInInspector]
    public Character character;
    [HideInInspector]
    public Running running;
    [HideInInspector]
    public SplineRun splineRun;
    [HideInInspector]
    public RailMove railMove;
    [HideInInspector]
    public bool changeCurGround = false;
    public float currentSpeed;//记录当前速度
    public float verticalSpeed;//记录垂直运动速度
    public float gravity;//重力      
    public PlayerModelController playerModelCtrl;
    public AnimatorControl playerAnimCtrl;
    public CharacterEventReceiver eventReveiver;
    /// <summary>
    /// Maps a collider's GameObject to the ObstacleComponent found on it or its nearest ancestor.
    /// Only successful lookups are stored, so a collider with no ObstacleComponent is searched
    /// again on every contact.
    /// </summary>
    Dictionary<GameObject, ObstacleComponent> obstacleCompDic;
    [HideInInspector]
    public bool changeCharacterState = false;
    /// <summary>
    /// Last direction returned by the active state, reused once right after a state switch.
    /// </summary>
    Vector3 characterStateMoveDirect;
    /// <summary>
    /// Evaluated on every access from the GameObject's tag.
    /// </summary>
    public bool IsPlayer { get { return gameObject.CompareTag("Player"); } }

    /// <summary>
    /// Unity calls Start once, so Init runs once unless a subclass or another caller invokes it
    /// again.
    /// </summary>
    public void Start()
    {
        Init();
    }

    /// <summary>
    /// Virtual so subclasses can extend setup. Running must already exist on the GameObject,
    /// because it becomes the active state here.
    /// </summary>
    public virtual void Init()
    {
        trans = transform;
        eventReveiver = GetComponent<CharacterEventReceiver>();
        character = GetComponent<Character>();
        running = GetComponent<Running>();
        // Running is initialised before it is made the active state, so the first movement query
        // sees an initialised state.
        if (running != null) running.Init();
        obstacleCompDic = new Dictionary<GameObject, ObstacleComponent>();
        // splineRun and railMove are not assigned here, so only Running is active after Init.
        SetCharacterState(running);
    }

    /// <summary>
    /// LateUpdate only forwards to the virtual UpdateLate, so subclasses hook late-frame work
    /// without redeclaring the Unity message.
    /// </summary>
    public void LateUpdate()
    {
        UpdateLate();
    }

    /// <summary>
    /// 滞后更新
    /// </summary>
    public virtual void UpdateLate()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        // Bomb is one of the obstacle tags, so a bomb contact enters this branch.
        if (col.CompareTag("Obstacle") || col.CompareTag("Obstacle_Interective") || col.CompareTag("BossObstacle") || col.CompareTag("Bomb"))
        {
            ObstacleComponent obstacleComp = GetObstacleComponentUpwards(col.gameObject);
            // The obstacle applies when its triggerType is OnlyOnce, or 上跳 while the character is
            // not jumping, or 下滑 while it is neither rolling nor roll-looping. For example, a 上跳
            // obstacle touched while character.isJump is true is ignored.
            if (obstacleComp != null && ((obstacleComp.triggerType == TriggerType.OnlyOnce || (obstacleComp.triggerType == TriggerType.上跳 && !character.isJump)) || (obstacleComp.triggerType == TriggerType.下滑 && !character.isRoll && !character.isRollLoop)))
            {
                // Monster-death and level-target reporting only happen when GetObstacle returns
                // true.
                if (obstacleComp.GetObstacle(this))
                {
                    //怪物消失
                    if (obstacleComp.staticsticsType == StatisticsType.怪物)
                    {
                        GameEventDispatcher.dispatcherEvent(this, new MonsterDieEvent(obstacleComp));
                    }
                    if (GameControl.Instance.isLevelMode)
                    {
                        // In level mode each obstacle that counts is reported by its obstacleID
                        // against the level's targets.
                        LevelModelManager.Instance.CompareTarget(LevelType.GetObstacle, obstacleComp.obstacleID);
                    }
                }
            }

            //炸弹碰到boss时爆炸
            if (col.CompareTag("Bomb") && gameObject.CompareTag("Boss"))
            {
                BossHurtBomb b = col.GetComponent<BossHurtBomb>();
                if (b != null)
                {
                    b.Bomb();
                }
            }
        }
        else if (col.CompareTag("Prop") && !gameObject.CompareTag("Boss"))
        {
            PropSpawn propSpawn = col.GetComponent<PropSpawn>();
            if (propSpawn != null)
            {
                propSpawn.GetProp(this);
                if (GameControl.Instance.isLevelMode)
                {
                    LevelModelManager.Instance.CompareTarget(LevelType.GetProp, propSpawn.spawnID);
                }
            }
        }
        else if (col.CompareTag("Bomb"))
        {
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(1, true));
        }
    }

    /// <summary>
    /// Checks the cache first. Otherwise it walks from the collider's transform up through its
    /// parents until an ObstacleComponent is found, and returns null when no ancestor has one.
    /// </summary>
    private ObstacleComponent GetObstacleComponentUpwards(GameObject col)
    {
        ObstacleComponent obstacleComp = null;
        if (obstacleCompDic.ContainsKey(col))
        {
            obstacleComp = obstacleCompDic[col];
        }
        else
        {
            Transform t = col.transform;
            while (t != null)
            {
                obstacleComp = t.GetComponent<ObstacleComponent>();
                if (obstacleComp != null)
                {
                    // The key was just checked to be absent, so Add cannot hit a duplicate key
                    // here.
                    obstacleCompDic.Add(col, obstacleComp);
                    break;
                }
                t = t.parent;
            }
        }
        return obstacleComp;
    }

    /// <summary>
    /// 改变角色的状态
    /// </summary>
    /// <param name="characterState"></param>
    public void SetCharacterState(CharacterState characterState)
    {
        this.characterState = characterState;
    }

    /// <summary>
    /// 角色的状态发生变化
    /// </summary>
    /// <param name="gameEvent"></param>
    public void SetCharacterState(CharacterStateChangeEvent gameEvent)
    {
        // Any state type other than Running and SplineRun leaves the active state unchanged.
        switch (gameEvent.characterStateType)
        {
            case CharacterStateType.Running:
                characterState = running;
                break;
            case CharacterStateType.SplineRun:
                characterState = splineRun;
                break;
        }
    }

    /// <summary>
    /// 获取当前角色的移动方向
    /// </summary>
    /// <returns></returns>
    public Vector3 GetMoveDirect()
    {
        // Normally asks the active state for its direction and caches it. After a switch it
        // returns the cached direction once and clears the flag. The first frame of a new state
        // therefore keeps the previous state's direction.
        if (!changeCharacterState)
        {
            return characterStateMoveDirect = characterState.GetMoveDirect();
        }
        else
        {
            changeCharacterState = false;
            return characterStateMoveDirect;
        }
    }

    /// <summary>
    /// 获取当前角色的速度
    /// </summary>
    /// <returns></returns>
    public float GetCurrentSpeed()
    {
        // The state's own speed is scaled by a multiplier shared by all states. For example, a
        // speed of 10 with a multiplier of 1.5 gives 15.
        return characterState.speed * CharacterState.speedMultiplier;
    }

    #region 对外接口
    /// <summary>
    /// 飞完跳板
    /// </summary>
    public virtual void OnFlyOver()
    {
    }

    /// <summary>
    /// 跳起
    /// </summary>
    public virtual void OnJump()
    {
    }

    /// <summary>
    /// 下滑
    /// </summary>
    public virtual void OnRoll()
    {
    }

    /// <summary>
    /// 向左转
    /// </summary>
    public virtual void OnTurnLeft(bool isTurnBack)
    {
    }
    /// <summary>
    /// 向右转
    /// </summary>
    public virtual void OnTurnRight(bool isTurnBack)
    {
    }
    /// <summary>
    /// 在陆地上加速
    /// </summary>
    public virtual void OnStartAcc()
    {
    }
    /// <summary>
    /// 弹跳
    /// </summary>
    public virtual void OnBounceJump()
    {
    }

    /// <summary>
    /// 接触地面
    /// </summary>
    public virtual void OnGround()
    {
    }

    /// <summary>
    ///受击
    /// </summary>
    public virtual void OnHurt()
    {
    }

    /// <summary>
    /// 死
    /// </summary>
    public virtual void OnDead()
    {
    }

    /// <summary>
    /// 死后复活
    /// </summary>
    public virtual void OnResurrect()
    {
    }

    /// <summary>
    /// 摧毁障碍物时处理
    /// </summary>
    public virtual void OnDestroyObstacle()
    {
    }

    #endregion
}
