/*
 * Lazily created singleton that holds the story config rows: Initialize loads the "StoryConfig"
 * config into scs and passes OnCfgUpdate as the callback, which reruns Initialize only when the
 * notified name matches, so the list is reloaded.
 */
using System.Collections.Generic;

/// <summary>
/// 剧情管理器
/// </summary>
public class StoryManager
{
    private static StoryManager _instance;

    public static StoryManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StoryManager();
            }
            return _instance;
        }
    }

    private const string CfgName = "StoryConfig";

    public List<StoryConfig> scs = new List<StoryConfig>();

    public void Initialize()
    {
        FileUtil.loadConfig(CfgName, ref scs, OnCfgUpdate, false);
    }

    void OnCfgUpdate(string cfgName)
    {
        if (cfgName == CfgName)
        {
            Initialize();
        }
    }
}
