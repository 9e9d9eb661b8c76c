/*
 * Represents one obstacle inside a group and applies its trigger result to a character on contact.
 * Init and OnEnable re-arm it, and GetObstacle acts only on the first contact after that.
 * Serialized builds an ObstacleComponentFieldInfo from this object, its move component and any
 * ObstacleAwardComponent, and Deserialize writes the same kinds of data back onto the transform,
 * trigger data, two-point move settings and award.
 */
using UnityEngine;

/// <summary>
/// 障碍物：角色撞上时按触发结果受伤、加速或弹跳（跳过上跳障碍、滑过下滑障碍则不撞），每次出现只撞一次；
/// 摆放在障碍物组里的位置和参数序列化为ObstacleComponentFieldInfo
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;
    public TriggerType triggerType = TriggerType.普通;
    public StatisticsType staticsticsType = StatisticsType.障碍;
    public TriggerResult triggerResult = TriggerResult.角色受伤;
    public TriggerResultData triggerData;
    public float showRate = 1f;                     //出现的概率
    public ObstacleMoveComponent moveComponent;
    private bool isGot = false;

    /// <summary>
    /// Both transform properties return this object's own transform.
    /// </summary>
    public Transform obstacleTrans
    {
        get { return transform; }
    }

    public Transform ObstacleTrans
    {
        get { return obstacleTrans; }
    }

    /// <summary>
    /// 从障碍物组取出后：重新开始移动、奖励
    /// </summary>
    public void Init()
    {
        // Clearing the hit flag lets a reused obstacle be hit again, and the move component
        // restarts from its current position.
        isGot = false;
        if (moveComponent != null)
            moveComponent.Reset(true);
        ObstacleAwardComponent award = GetComponent<ObstacleAwardComponent>();
        if (award != null)
            award.Reset(obstacleTrans);
    }

    public ObstacleComponentFieldInfo Serialized()
    {
        ObstacleComponentFieldInfo info = ObstacleComponentFieldInfo.CreateObstacleComponentInfo(this);
        // Move data is added only when a move component exists.
        if (moveComponent != null)
            info.SetObstacleAttribute(this);
        ObstacleAwardComponent award = GetComponent<ObstacleAwardComponent>();
        if (award != null)
            award.Serialized(info);
        return info;
    }

    /// <summary>
    /// 按序列化的数据摆放
    /// </summary>
    public void Deserialize(ObstacleComponentFieldInfo info)
    {
        // Transform values are local, so they place the obstacle relative to its parent group.
        obstacleTrans.localPosition = info.localPosition;
        obstacleTrans.localRotation = info.localRotation;
        obstacleTrans.localScale = info.localScale;
        showRate = info.showRate;
        if (triggerData != null)
        {
            triggerData.flySpeed = info.flySpeed;
            triggerData.upSpeed = info.upSpeed;
            triggerData.gravity = info.gravity;
            triggerData.accTime = info.accTime;
            // Bounce points are written only for the 弹跳 result and only when both transforms
            // exist.
            if (triggerResult == TriggerResult.弹跳 && triggerData.bounceTarget != null && triggerData.bounceStart != null)
            {
                triggerData.bounceTarget.localPosition = info.bounceTarget;
                triggerData.bounceStart.localPosition = info.bounceStart;
            }
        }
        // Only the 两点移动 type takes move data; needActive is left unchanged.
        if (moveComponent != null && moveComponent.type == ObstacleMoveType.两点移动 && moveComponent.moveObstacleAttribute != null)
        {
            MoveObstacleAttribute move = moveComponent.moveObstacleAttribute;
            move.pointA = info.moveStart;
            move.pointB = info.moveEnd;
            move.PointA = info.PointA;
            move.PointB = info.PointB;
            move.Speed = info.moveSpeed;
            move.RoationSmooth = info.rotationSmooth;
            move.ActiveDistance = info.activeDistance;
            move.isLoop = info.isLoop;
        }
        ObstacleAwardComponent award = GetComponent<ObstacleAwardComponent>();
        if (award != null)
            award.Deserialize(info);
    }

    void OnEnable()
    {
        isGot = false;
    }

    /// <summary>
    /// 角色撞上障碍物，返回是否撞到
    /// </summary>
    public bool GetObstacle(CharacterControl characterCtrl)
    {
        // The flag limits each appearance to one hit; repeated contacts return false and send no
        // events.
        if (isGot)
            return false;
        isGot = true;
        switch (triggerResult)
        {
            case TriggerResult.加速:
            // 加速 and 加速推送 both send the acceleration event; only 加速推送 can also open the speed-up
            // gift panel.
            case TriggerResult.加速推送:
                GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterAccEvent(true, characterCtrl, triggerData.accTime));
                if (triggerResult == TriggerResult.加速推送 && EndlessManager.instance.IsShowSpeedUpGift())
                    UISpeedUpGiftPanel.Show(EndlessManager.instance.GetChestGiftCfg(EndlessManager.instance.LevelChestGiftIndex));
                break;
            case TriggerResult.加速攻击:
                GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterAccHitEvent(true, characterCtrl, triggerData.accTime, triggerData.accHitDamage, triggerData.accHitMaxSpeed));
                break;
            case TriggerResult.弹跳:
                // The bounce uses the world positions of the start and target transforms.
                if (characterCtrl.eventReveiver != null)
                    characterCtrl.eventReveiver.OnCharacterBounce(triggerData.bounceStart.position, triggerData.bounceTarget.position, triggerData.flySpeed, triggerData.gravity);
                break;
            // Every other result, including 角色受伤, is reported as a plain obstacle hit.
            default:
                if (characterCtrl.eventReveiver != null)
                    characterCtrl.eventReveiver.OnCharacterGetObstacle();
                break;
        }
        // Sent for every result, after the result-specific handling.
        GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterGetObstacleEvent(this, characterCtrl));
        return true;
    }
}
