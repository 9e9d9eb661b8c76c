/*
 * Serializable holders that copy a move attribute object's settings out and back in.
 * CreateFieldInfo builds a holder and fills it through GetData, and SetData writes the same values
 * back, so settings captured from one attribute can later be applied to that attribute or to
 * another.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MoveObstacleFieldInfo
{

    public float activeDistance;

    public float moveSpeed;

    /// <summary>
    /// Taken from the attribute's lowercase pointA, which is separate from PointA below; moveEnd
    /// pairs with pointB in the same way.
    /// </summary>
    public Vector3 moveStart;

    public Vector3 moveEnd;

    public Vector3 PointA;

    public Vector3 PointB;

    public float rotationSmooth;

    public bool isLoop;

    public static MoveObstacleFieldInfo CreateFieldInfo(MoveObstacleAttribute moveAttri)
    {
        MoveObstacleFieldInfo ret = new MoveObstacleFieldInfo() ;
        ret.GetData(moveAttri);
        return ret;
    }

    public void GetData(MoveObstacleAttribute moveAttri)
    {

        moveStart = moveAttri.pointA;
        moveEnd = moveAttri.pointB;
        PointA = moveAttri.PointA;
        PointB = moveAttri.PointB;
        moveSpeed = moveAttri.Speed;
        rotationSmooth = moveAttri.RoationSmooth;
        activeDistance = moveAttri.ActiveDistance;
        isLoop = moveAttri.isLoop;
    }
    /// <summary>
    /// Mirrors GetData field for field, so a field added to one method must also be added to the
    /// other or its value will not round-trip.
    /// </summary>
    public void SetData(MoveObstacleAttribute moveAttri)
    {
        moveAttri.pointA = moveStart;
        moveAttri.pointB = moveEnd;
        moveAttri.PointA = PointA;
        moveAttri.PointB = PointB;
        moveAttri.Speed = moveSpeed;
        moveAttri.RoationSmooth = rotationSmooth;
        moveAttri.ActiveDistance = activeDistance;
        moveAttri.isLoop = isLoop;
    }
}

[Serializable]
public class MoveToTargetFieldInfo
{
    public float moveSpeed;

    /// <summary>
    /// Follows the obstacle holder's capture pattern but carries only the speed.
    /// </summary>
    public static MoveToTargetFieldInfo CreateFieldInfo(MoveToTargetAttribute moveAttri)
    {
        MoveToTargetFieldInfo ret = new MoveToTargetFieldInfo();
        ret.GetData(moveAttri);
        return ret;
    }

    public void GetData(MoveToTargetAttribute moveAttri)
    {

        moveSpeed = moveAttri.speed;
    }
    public void SetData(MoveToTargetAttribute moveAttri)
    {
        moveAttri.speed = moveSpeed;
    }
}
