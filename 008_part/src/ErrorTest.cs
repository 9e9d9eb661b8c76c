/*
 * Handles log entries by echoing each message, stack trace and type to the Unity log. For
 * exceptions it also assembles a JSON-like error text that carries a timestamp.
 */
using UnityEngine;

public class ErrorTest : MonoBehaviour {
    private static string HOST = "http://203.0.113.10/game/";
    static string currentTime = "";
    void Awake()
    {
    }

    void OnLog(string message, string stacktrace, LogType type)
    {

        Debug.Log("error unload");
        Debug.Log("message:  " + message);
        Debug.Log("stacktrace:  " + stacktrace);
        Debug.Log("stacktrace:  " + type);
        if (type == LogType.Exception)
        {

            currentTime = getcurrentTime().ToString();
            // Newlines are stripped from the message and the stack trace so that each stays on one
            // line inside its quoted value.
            string error = "{\n\"message\":\"" + message.Replace("\n", "") + "\",\n\"stacktrace\":\"" + stacktrace.Replace("\n", "") + "\",\n\"time\":\"" + currentTime + "\"\n\"device\":\"\n}";
            
        }
       
     
    }


   
    /// <summary>
    /// Builds a year-month-day hour:minute:second text without zero padding; for example, hour 9
    /// and minute 5 appear as 9:5.
    /// </summary>
    public static string getcurrentTime()
    {
        System.DateTime timeNow = System.DateTime.Now;
        return timeNow.Year + "-" + timeNow.Month + "-" + timeNow.Day + " " + timeNow.Hour + ":" +
        timeNow.Minute + ":" + timeNow.Second;
    }
}
