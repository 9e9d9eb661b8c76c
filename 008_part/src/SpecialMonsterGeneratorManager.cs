/*
 * Keeps a singleton that loads a list of per-id health settings through FileUtil and indexes it by
 * id. It also keeps a persisted one-shot flag under the key HuaFei_GiveTo100. Awake sets the
 * instance, clears the flag and loads the config. OnGotResult sets the flag to 1, and
 * GetGiveResult reads and clears it. The update callback passed to FileUtil rebuilds the
 * dictionary when it reports the same config name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialMonsterGeneratorManager : MonoBehaviour
{
    public GameObject SpecialMonsterPrefab;
    public List<HuaFeiMonsterHealthConfig> HuaFeiMonsterHealthConfigList;
    public Dictionary<int, HuaFeiMonsterHealthConfig> HuaFeiMonsterHealthConfigDict; 

    public static SpecialMonsterGeneratorManager instance;

    /// <summary>
    /// Backed by PlayerUtils instead of a field, so the value sits in saved player data; 1 means a
    /// result is pending and any other value means none.
    /// </summary>
    private int giveTo100
    {
        get { return PlayerUtils.GetInt("HuaFei_GiveTo100"); }
        set { PlayerUtils.Save("HuaFei_GiveTo100", value); }
    }

    void Awake()
    {
        instance = this;
        giveTo100 = 0;
        ReadHuaFeiMonsterHealthConfigFile();
    }

    void OnDisable()
    {
        giveTo100 = 0;
    }

    public void BeginGetGiveResult()
    {
    }

    private void OnGotResult(bool result)
    {
        if (result)//如果获得红包给100元
        {
            giveTo100 = 1;
        }
    }

    /// <summary>
    /// 取出100元赠送结果，取出后清除
    /// </summary>
    public bool GetGiveResult()
    {
        // Read-and-clear: after one true result, further calls return false until OnGotResult sets
        // the flag again.
        if (giveTo100 == 1)
        {
            giveTo100 = 0;
            return true;
        }
        return false;
    }

    [ContextMenu("创建话费怪生命值配置文件")]
    public void CreateHuaFeiMonsterHealthConfigFile()
    {
        // Editor context-menu action that overwrites the saved list with one default entry (id 0,
        // health 1000).
        HuaFeiMonsterHealthConfigList = new List<HuaFeiMonsterHealthConfig>();
        HuaFeiMonsterHealthConfig huafeiMonsterHealthConfig = new HuaFeiMonsterHealthConfig();
        HuaFeiMonsterHealthConfigList.Add(huafeiMonsterHealthConfig);

        FileUtil.writeConfigToFile<List<HuaFeiMonsterHealthConfig>>("HuaFeiMonsterHealthConfigList", HuaFeiMonsterHealthConfigList);
    }

    private void ReadHuaFeiMonsterHealthConfigFile()
    {
        FileUtil.loadConfig<List<HuaFeiMonsterHealthConfig>>("HuaFeiMonsterHealthConfigList",
            ref HuaFeiMonsterHealthConfigList,
            OnCfgUpdateResult
            );

        // Rebuilt from scratch on each load; Dictionary.Add throws if two entries share an id, for
        // example two entries left at the default id 0.
        HuaFeiMonsterHealthConfigDict = new Dictionary<int, HuaFeiMonsterHealthConfig>();

        for (int i = 0; i < HuaFeiMonsterHealthConfigList.Count; i++)
        {
            HuaFeiMonsterHealthConfigDict.Add(HuaFeiMonsterHealthConfigList[i].id, HuaFeiMonsterHealthConfigList[i]);
        }
    }

    private void OnCfgUpdateResult(string param)
    {
        if (param == "HuaFeiMonsterHealthConfigList")
            ReadHuaFeiMonsterHealthConfigFile();
    }
}

public class HuaFeiMonsterHealthConfig
{
    public int id = 0;
    public int health = 1000;
}
