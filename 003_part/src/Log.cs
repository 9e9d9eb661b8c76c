/*
 * Thin wrappers that send debug and error messages to Unity's console.
 */
using UnityEngine;

public class Log
{
    public static void d(object message)
    {
        Debug.Log(message);
    }

    public static void e(object message)
    {
        Debug.LogError(message);
    }
}
