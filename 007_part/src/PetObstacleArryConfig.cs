/*
 * Serializable group of pet obstacle attack configs with an id, an idle time and a delay before
 * the first attack.
 */
using UnityEngine;

[System.Serializable]
public class PetObstacleArryConfig  {

    public int arrayConfigId;

    public float idleTime;

    /// <summary>
    /// 攻击开始的延迟时间
    /// </summary>
    public float firstDelyTime = 0;

    public PetObstacleConfig[] obstacleConfigs;
}
