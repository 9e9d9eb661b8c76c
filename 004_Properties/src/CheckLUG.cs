/*
 * Component that registers itself as the static instance when it wakes.
 */
using UnityEngine;

/// <summary>
/// 由AldeniaSDK.initSDK在它的对象上添加一次；调用方只查询它是否存在
/// </summary>
public class CheckLUG : MonoBehaviour
{
    public static CheckLUG instance;

    void Awake()
    {
        instance = this;
    }
}
