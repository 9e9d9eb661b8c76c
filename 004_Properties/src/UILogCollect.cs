/*
 * Hooks Unity's log callback to forward serious exceptions to an optional sender and, in the
 * editor or on channel "9999999", append errors to a log file. ParseLog handles each message and
 * WriteToFile picks a platform path, rotates the old file when a stored flag is unset, and appends
 * with a timestamp.
 */
using UnityEngine;
using System;

/// <summary>
/// UI日志收集
///
/// </summary>
public class UILogCollect : MonoBehaviour
{
    string channel = "";//渠道号

    bool needCollect = false;

    internal static UILogCollect Instance;

    /// <summary>
    /// Static, so the limit covers every log message the component handles, not one instance.
    /// </summary>
    private static int parseCount = 0;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        channel = GameDataManager.getValstr(G_DataType.CHANEL, false);
        // Reads the channel in Start, so file collection is decided once per component.
        needCollect = Application.isEditor || channel == "9999999";
        Application.RegisterLogCallback((condition, stackTrace, type) =>
        {
            ParseLog(condition, stackTrace, type);
        });
    }

    /// <summary>
    /// Matched in lower case against message and stack trace, so "OutOfMemoryException" in either
    /// one triggers the sender.
    /// </summary>
    string[] listeners = new string[] { "stackoverflowexception", "outofmemoryexception", "platformnotsupportedexception", "androidjavaexception" };

    Action<string> Send;//有特殊需求的语句,比如系统type=Exception,但却需要收集
    public void SetSender(Action<string> __Send)
    {
        Send = __Send;
    }

    void ParseLog(string condition, string stackTrace, LogType type)
    {
        // With the counter starting at 0, only the first 11 messages are processed; every later
        // one is ignored.
        if(parseCount > 10) return;
        ++parseCount;
        Debug.LogError("ParseLog:" + condition);
        if (Send != null)
        {
            string lowerCondition = condition.ToLower();
            string lowerStack = stackTrace.ToLower();
            for (int i = 0; i < listeners.Length; i++)
            {
                if (lowerCondition.Contains(listeners[i]) || lowerStack.Contains(listeners[i]))
                {
                    Send(condition + "=>" + stackTrace);
                    // Stops after the first matching name, so a message is sent at most once.
                    break;
                }
            }
        }

        if (needCollect)
        {
            switch (type)
            {
                case LogType.Error://例外包含错误
                case LogType.Exception:
                    WriteToFile(condition + "--------------" + stackTrace + "--------------");
                    break;
                default:
                    // Other log types are still written when the stack trace contains "Null",
                    // "Miss" or "Exception"; the match is case-sensitive.
                    if (!string.IsNullOrEmpty(stackTrace)
                        && (stackTrace.Contains("Null") || stackTrace.Contains("Miss") || stackTrace.Contains("Exception")))
                    {
                        WriteToFile(condition + "--------------" + stackTrace + "--------------");
                    }
                    break;
            }
        }
    }

    //日志写入文件
    void WriteToFile(string message)
    {
        if (string.IsNullOrEmpty(message))
            return;
        message += System.DateTime.Now.ToLocalTime() + "\n\n";
        string path = "";
        // Platforms other than the Windows editor and Android keep an empty base, so the folder
        // becomes a relative path named after the PBINDEX value.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = PathConfig.getDirPath(ConfigType.LOG);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = "mnt/sdcard/u3dLog/";
        }

        path += GameDataManager.getVali(G_DataType.PBINDEX, false) + "/";
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }
        string dirPath = path;
        path = path + "log.txt";

        // While the stored flag is 0, an existing log.txt is moved to the first free backup name:
        // with log_back_0 and log_back_1 present it becomes log_back_2.
        if (PlayerUtils.GetInt("log_version_iiiii", 0) == 0)//本次应用生命周期采集一次
        {
            if (System.IO.File.Exists(path))
            {
                int num = 0;
                while (System.IO.File.Exists(dirPath + "log_back_" + num + ".txt"))
                {
                    num++;
                }
                System.IO.File.Move(path, dirPath + "log_back_" + num + ".txt");
            }

            PlayerUtils.Save("log_version_iiiii", 1);
        }

        if (!System.IO.File.Exists(path))
        {
            System.IO.File.Create(path).Close();
        }
        System.IO.StreamWriter stream = null;
        System.IO.FileStream fs = null;
        // Write errors are swallowed, but directory creation and file moves above are not inside
        // this try block.
        try
        {
            fs = new System.IO.FileStream(path, System.IO.FileMode.Append);
            stream = new System.IO.StreamWriter(fs);
            stream.Write(message);
        }
        catch (Exception)
        {

        }
        finally
        {
            if (stream != null)
                stream.Close();
            if (fs != null)
                fs.Close();
        }
    }
}
