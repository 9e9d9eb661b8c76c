/*
 * Keeps a persistent object that registers OnLog as Unity's global log callback while enabled and
 * clears it on disable. OnLog echoes each message, stack trace and type back to the log.
 */
using UnityEngine;

class ErrorUnload : MonoBehaviour{
    void Awake()
    {
        Debug.Log("ErrorUnload awake");
        DontDestroyOnLoad(this.gameObject);
        
    }
    void OnEnable()
    {
        Application.RegisterLogCallback(OnLog);
    }

    void OnDisable()
    {
        // Passing null removes the handler, so a disabled object receives no further log events.
        Application.RegisterLogCallback(null);
    }

    void OnLog(string message, string stacktrace, LogType type)
    {
        Debug.Log("error unload");
        Debug.Log("message:  " + message);
        Debug.Log("stacktrace:  " + stacktrace);
        Debug.Log("stacktrace:  " + type);
        

    }
}
