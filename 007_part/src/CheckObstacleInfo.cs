/*
 * Holds one obstacle check's result: the obstacle found, a found flag, a swipe direction and a
 * track id.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckObstacleInfo
{
    public ObstacleComponent roadObjInfo = null; //空的物体, 角色碰撞器包含这个碰撞器 就算碰撞障碍物

    public bool isHaveObstacle = false;
    public SwipeDir dir = SwipeDir.None;
    public int trackId = 0;
}
