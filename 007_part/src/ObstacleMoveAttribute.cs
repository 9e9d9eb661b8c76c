/*
 * Holds the move settings for obstacles. BaseObstacleMoveAttribute supplies empty virtual Init,
 * Reset and Update hooks for subclasses to override. MoveComponentFieldInfo keeps one data block
 * per move type (two-point, spline or move-to-target). CreateFieldInfo fills only the block that
 * matches the component's type, and SetFieldInfoData writes that same block back, so the two
 * should be used on the same type.
 */
using UnityEngine;
using System;


/// <summary>
///  障碍物 移动属性
/// </summary>
[Serializable]
public class BaseObstacleMoveAttribute
{
    public virtual void Init(Transform self, Transform moveableChild)
    {

    }

    public virtual void Reset()
    {

    }

    public virtual void Update()
    {

    }
}

/// <summary>
/// 障碍物位置的 移动参数, 单个点的移动或者 两点来回移动
/// </summary>
[Serializable]
public class MoveComponentFieldInfo
{
    [SerializeField]
    public MoveObstacleFieldInfo twoPointMoveInfo = null;

    [SerializeField]
    public SplineMoveFieldInfo splineMoveInfo = null;

    [SerializeField]
    public MoveToTargetFieldInfo moveToTargetInfo = null;


    public static MoveComponentFieldInfo CreateFieldInfo(ObstacleMoveComponent moveComponent)
    {
        MoveComponentFieldInfo moveComponentFieldInfo = new MoveComponentFieldInfo();

        // Only the field matching the type is created; the other two stay null. A type with no
        // case returns an object with all three null.
        switch (moveComponent.type)
        {
            case ObstacleMoveType.曲线移动:

                moveComponentFieldInfo.splineMoveInfo = new SplineMoveFieldInfo();
                moveComponentFieldInfo.splineMoveInfo.GetData(moveComponent.splineObstacleAttribute);

                break;

            case ObstacleMoveType.两点移动:

                moveComponentFieldInfo.twoPointMoveInfo = new MoveObstacleFieldInfo();
                moveComponentFieldInfo.twoPointMoveInfo.GetData(moveComponent.moveObstacleAttribute);

                break;

            case ObstacleMoveType.向目标移动:

                moveComponentFieldInfo.moveToTargetInfo = new MoveToTargetFieldInfo();
                moveComponentFieldInfo.moveToTargetInfo.GetData(moveComponent.move2TargetAttribute);
                break;
        }

        return moveComponentFieldInfo;
    }

    public void SetFieldInfoData(ObstacleMoveComponent moveComponent, Transform trans)
    {
        // Reads only the field for the current type, so it relies on CreateFieldInfo having run
        // for that type. The spline case also needs the Transform.
        switch (moveComponent.type)
        {
            case ObstacleMoveType.曲线移动:

                this.splineMoveInfo.SetData(moveComponent.splineObstacleAttribute, trans);

                break;

            case ObstacleMoveType.两点移动:

                this.twoPointMoveInfo.SetData(moveComponent.moveObstacleAttribute);

                break;

            case ObstacleMoveType.向目标移动:

                this.moveToTargetInfo.SetData(moveComponent.move2TargetAttribute);
                break;
        }
    }


}
