/*
 * Holds the Inspector-set integer array spawnObstacleNum and has no behaviour.
 */
using UnityEngine;

public class RoadAssetInfo : MonoBehaviour
{
    public int[] spawnObstacleNum;
}
