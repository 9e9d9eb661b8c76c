// Stand-in for the log-upload SDK's LogPageManager: not the new SDK, and a flush writes a log line instead of uploading.
using UnityEngine;

public class LogPageManager
{
    public static bool isNewSDK { get { return false; } }

    static LogPageManager mInstance;
    public static LogPageManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new LogPageManager();
            }
            return mInstance;
        }
    }

    public void Flush()
    {
        Debug.Log("LogPageManager: page logs flushed (nothing uploaded)");
    }
}
