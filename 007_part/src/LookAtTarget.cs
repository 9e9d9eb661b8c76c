/*
 * Turns this object to face the target every late frame, when one is set.
 */
using UnityEngine;

/// <summary>
/// 始终朝向目标（攻击点的准星朝向摄像机）
/// </summary>
public class LookAtTarget : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null)
            transform.LookAt(target);
    }
}
