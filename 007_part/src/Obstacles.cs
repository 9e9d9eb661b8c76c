/*
 * Builds a debug label from its own name plus the first child ObstacleGroup's name, if there is
 * one.
 */
using UnityEngine;

/// <summary>
/// 赛道上的障碍物组的名字（调试显示当前赛道）
/// </summary>
public class Obstacles : MonoBehaviour
{
    public string GetObstacleName()
    {
        ObstacleGroup group = GetComponentInChildren<ObstacleGroup>();
        return group != null ? name + "/" + group.name : name;
    }
}
