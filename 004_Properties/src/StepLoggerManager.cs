/*
 * Keeps one persistent logger component reachable through Instance, finding an existing one or
 * creating a new object. SendStep now only logs an error, and the PlayerPrefs helpers record
 * per-step flags.
 */
using UnityEngine;

/// <summary>
///  注意这个日志游戏可以不用调用了
///  日志统计管理器
/// </summary>
public class StepLoggerManager : MonoBehaviour
{

    public string appId = "-1"; //默认时间统计功能appId是-1
    public bool printSendData = false;//是否输出发送的数据,默认关闭

    static object lockObj = new object();

    private static StepLoggerManager _instance;
    /// <summary>
    /// Lazy lookup: an object already in the scene is reused before a new GameObject is created and
    /// kept across scene loads.
    /// </summary>
    public static StepLoggerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                //尝试查找对象
                _instance = FindObjectOfType<StepLoggerManager>();
                //判断查找下来的对象是否为空
                if (_instance == null)
                {
                    //为空就创建Unity对象
                    GameObject obj = new GameObject("StepLoggerManager");
                    DontDestroyOnLoad(obj);
                    //单例模式变换的实例（赋值）
                    _instance = obj.AddComponent<StepLoggerManager>();
                }
            }
            //返回方法
            return _instance;
        }
    }
    private void Awake()
    {
        // Awake also assigns the instance, so one placed in a scene becomes the singleton and
        // persists across loads.
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SendStep(int step)
    {
        Debug.LogError("StepLoggerManager的日志游戏可以不用调用了，2017年7月18日10:41:39");
    }

    void SaveStepSaved(int step)
    {
        // The key joins step and version with no separator: step 3 with version 0 gives
        // "Step_Logger_30".
        PlayerPrefs.SetInt("Step_Logger_" + step + version, 1);
        PlayerPrefs.Save();
    }

    bool IsStepSend(int step)
    {
        // Returns true only when the stored flag equals 1; an unset key reads as 0.
        return PlayerPrefs.GetInt("Step_Logger_" + step + version, 0) == 1;
    }


    int version = 0;
    string channelId = "0";
    string imei = "";

}
