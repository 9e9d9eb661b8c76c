/*
 * Static wrapper that sends error messages to Unity's console.
 */
using UnityEngine;

/// <summary>
/// 调试日志
/// </summary>
public static class Debuger
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
