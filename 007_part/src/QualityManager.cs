/*
 * Reports low quality only when Unity's active quality level index is zero.
 */
using UnityEngine;

/// <summary>
/// 画质：低画质时省去特效、缩小天空盒
/// </summary>
public static class QualityManager
{
    public static bool isLow
    {
        get { return QualitySettings.GetQualityLevel() == 0; }
    }
}
