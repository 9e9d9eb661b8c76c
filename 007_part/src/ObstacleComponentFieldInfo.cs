/*
 * Captures an obstacle component's setup as a plain serializable set of values, so it can be
 * stored and cloned apart from the scene object. CreateObstacleComponentInfo fills in the
 * transform pose, ID, show rate and the data for the chosen trigger result. Movement data is added
 * only by a separate call to SetObstacleAttribute, which picks the two-point or spline copier by
 * move type. Fields that a branch does not touch keep their initializer default or their earlier
 * value.
 */
using System;
using UnityEngine;

#region ObstacleComponentFieldInfo

/// <summary>
/// ObstacleComponent中需要序列化和克隆的字段
/// </summary>
[Serializable]
public class ObstacleComponentFieldInfo
{
    public bool isSpawned;
    public bool isHide;
    public int obstacleID;

    /// <summary>
    /// isLoop starts false and AutoClose starts true; both movement copiers overwrite isLoop, but
    /// only the spline copier writes AutoClose.
    /// </summary>
    public bool isLoop = false;
    public bool AutoClose = true;

    public float moveSpeed;
    public float activeDistance;

    //起始位置
    public Vector3 localPosition;
    //起始旋转
    public Quaternion localRotation;
    //起始大小
    public Vector3 localScale;

    //移动点1
    public Vector3 moveStart;
    //移动点2
    public Vector3 moveEnd;

    public Vector3 PointA;
    public Vector3 PointB;

    public float rotationSmooth;

    public Vector3[] splineNodePos; 
    public Quaternion[] splineNodeRot;

    /// <summary>
    /// These initializers are fallbacks, because SetTriggerResultData copies only the fields for
    /// the chosen trigger result; for 加速 only accTime is taken, so flySpeed, upSpeed and gravity
    /// stay 15.
    /// </summary>
    public float newObjTime = 1;
    public float flyTime = 1;
    public float shiftAngle = 0;

    public float upSpeed = 15;
    public float flySpeed = 15;

    public Vector3 bounceTarget;
    public Vector3 bounceStart;

    public float gravity = 15;
    public float accTime = 0.7f;
    public Vector3 newObjPos;
    public Vector3[] awardPoses;
    public float[] awardTimes;
    public bool up = false;
    public bool down = false;
    public bool left = false;
    public bool right = false;
    //type 分类类型 追加rate 进度
    public AIType aiType;
    public bool random=false;
    public float showRate = 1.0f;

    public static ObstacleComponentFieldInfo CreateObstacleComponentInfo(ObstacleComponent obstacleComponent)
    {
        // A new instance supplies the initializer defaults, and SetStaticObstacleInfo runs first
        // so obstacleID is set before the trigger data is copied.
        ObstacleComponentFieldInfo info = new ObstacleComponentFieldInfo();
        info.SetStaticObstacleInfo(obstacleComponent);
        info.SetTriggerResultData(obstacleComponent);
        return info;
    }

    public void SetStaticObstacleInfo(ObstacleComponent obstacleComp)
    {
        // The pose is read in local space, so the stored values are relative to the obstacle's
        // parent.
        Transform tran = obstacleComp.transform;
        obstacleID = obstacleComp.obstacleID;
        localPosition = tran.localPosition;
        localRotation = tran.localRotation;
        localScale = tran.localScale;
        showRate = obstacleComp.showRate;
    }

    /// <summary>
    /// 设置障碍物属性
    /// </summary>
    public void SetObstacleAttribute(ObstacleComponent obstacleComponent)
    {
        // Move types other than these two leave all movement and spline fields unchanged.
        switch (obstacleComponent.moveComponent.type)
        {
            case ObstacleMoveType.曲线移动:
                this.SetSplineObstacleInfo(obstacleComponent.moveComponent.splineObstacleAttribute);
                break;
            case ObstacleMoveType.两点移动:
                this.SetMoveObstacleInfo(obstacleComponent.moveComponent.moveObstacleAttribute);
                break;
        }
    }

    public void SetMoveObstacleInfo(MoveObstacleAttribute attribute)
    {
        this.moveStart = attribute.pointA;
        this.moveEnd = attribute.pointB;
		PointB = attribute.PointB;
        this.moveSpeed = attribute.Speed;
        this.rotationSmooth = attribute.RoationSmooth;
        this.activeDistance = attribute.ActiveDistance;
        this.isLoop = attribute.isLoop;
    }

    public void SetSplineObstacleInfo(SplineObstacleAttribute attribute) 
    {
        this.isLoop = attribute.isLoop;
        this.AutoClose = attribute.AutoClose;
        this.moveSpeed = attribute.speed;
        this.activeDistance = attribute.ActiveDistance ;
        // With no guide transforms the method only logs, leaving splineNodePos and splineNodeRot
        // as they were, which is null on a fresh instance; the logged obstacleID reads 0 unless
        // SetStaticObstacleInfo ran earlier.
        if (attribute.mTransforms == null || attribute.mTransforms.Length == 0)
        {
            Debug.Log("移动障碍没有设置引导点，obstacleID = "+obstacleID);
        }
        else
        {
            // Both arrays are sized to mTransforms, so index i in each holds the same guide node's
            // local position and rotation; three guide transforms give two parallel arrays of
            // length three.
            splineNodePos = new Vector3[attribute.mTransforms.Length];
            for (int i = 0; i < splineNodePos.Length; i++)
            {
                splineNodePos[i] = attribute.mTransforms[i].localPosition;
            }
            splineNodeRot = new Quaternion[attribute.mTransforms.Length];
            for (int i = 0; i < splineNodeRot.Length; i++)
            {
                splineNodeRot[i] = attribute.mTransforms[i].localRotation;
            }
        }
        
    }

    /// <summary>
    /// 设置触发效果的数据
    /// </summary>
    /// <param name="obstacleComp"></param>
    public void SetTriggerResultData(ObstacleComponent obstacleComp)
    {
        TriggerResultData triggerData = obstacleComp.triggerData;
        // Trigger results with no case here copy nothing, so every trigger field keeps its current
        // value.
        switch (obstacleComp.triggerResult)
        {
            case TriggerResult.弹跳:
                this.bounceTarget = triggerData.bounceTarget.localPosition;
                this.bounceStart = triggerData.bounceStart.localPosition;
                this.flySpeed = triggerData.flySpeed;
                this.gravity = triggerData.gravity;
                break;
            case TriggerResult.碰撞击飞:
                this.flySpeed = triggerData.flySpeed;
                this.upSpeed = triggerData.upSpeed;
                this.gravity = triggerData.gravity;
                this.newObjTime = triggerData.newPrefabTime;
                this.flyTime = triggerData.flyTime;
                this.shiftAngle = triggerData.shiftAngle;
                break;
            case TriggerResult.加速:
                this.accTime = triggerData.accTime;
                break;
            case TriggerResult.加速攻击:
                this.accTime = triggerData.accTime;
                break;
            case TriggerResult.加速推送:
                this.accTime = triggerData.accTime;
                break;
            case TriggerResult.生成物体:
                // The spawn position is read from obstacleTrans rather than from triggerData, and
                // it is stored in local space.
                this.newObjPos = obstacleComp.obstacleTrans.localPosition;
                break;
        }
    }
}
#endregion
