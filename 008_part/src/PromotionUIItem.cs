/*
 * Pairs a transform with the local position it takes when no promotion is shown.
 */
using UnityEngine;

[System.Serializable]
public class PromotionUIItem
{
    public Transform rectTrans;
    /// <summary>
    /// 未显示推广时的坐标
    /// </summary>
    public Vector2 nonePos;
}
