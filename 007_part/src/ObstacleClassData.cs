/*
 * Serializable data types: an animation clip entry with a playback speed, and an activation result
 * that can swap in a new prefab, play a clip, or do both, with speed, angle, gravity, timing and
 * hit values for the obstacle's fly-out.
 */
using UnityEngine;


[System.Serializable]
public class ObstacleAnimClip
{
    public AnimationClip clip;
    public float speed = 1.0f;
    WrapMode wrapMode = WrapMode.ClampForever;
}

/// <summary>
/// 激活结果，播放动画或者改变prefab，以及两者一起做并不互斥
/// </summary>
[System.Serializable]
public class TriggerResultData
{
    public GameObject newPrefab;
    public ObstacleAnimClip triggerAnimClip;
    public Transform bounceTarget;
    public Transform bounceStart;
    public float upSpeed = 15.0f;
    public float flySpeed = 15.0f;
    public float shiftAngle = 10.0f;
    public float gravity = 15.0f;

    public float flyTime = 2.0f;                                    //障碍物飞出时间
    public float newPrefabTime = 1.0f;                              //更换预制件的时间
    public float accTime = 0.7f;
    public float accHitDamage = 1.0f;
    public float accHitMaxSpeed = 60;
}
