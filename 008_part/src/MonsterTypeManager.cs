/*
 * Scene-persistent owner of the monster-mode config list and mode choice. Awake sets the static
 * instance and loads the list from the MonsterModelConfig file; Start keeps the object across
 * scene loads and resolves the snow flag. The mode is read from a server parameter on every call,
 * and GetMonsterConfig maps it to a list entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterTypeManager : MonoBehaviour
{
    public static MonsterTypeManager instance;

    [UniName("显示雪花效果")]
    public bool ShowSnowEffect;  // 是否显示雪花效果
    List<MonsterModelConfig> monsterConfigs;
    void Awake()
    {
        instance = this;       
        loadConfig();
    }

    void Start() 
    {
        DontDestroyOnLoad(this.gameObject);
        refreshSnow();
    }

    private void loadConfig()
    {
        // The callback reruns loadConfig when it is invoked with this config's name, reloading the
        // list.
        FileUtil.loadConfig<List<MonsterModelConfig>>("MonsterModelConfig", ref monsterConfigs, new CallBack_Void_S((cfgName) =>
        {
            if (cfgName == "MonsterModelConfig")
            {
                loadConfig();
            }
        }), false);
    }

    /// <summary>
    /// 获得怪兽大乱斗的类型
    /// </summary>
    /// <returns></returns>
    public MonsterModelType GetMonsterModelType()
    {
        string gameType = "";
        gameType = ServerData.GetStringParam("MonsterModelType", "diamond");
        // The default is diamond, so any other server value selects the phone-fee mode.
        if (gameType == "diamond")
        {
            return MonsterModelType.钻石赛;
        }
        else
        { 
            return MonsterModelType.话费赛;
        }
    }

    public MonsterModelConfig GetMonsterConfig() 
    {
        MonsterModelType type = GetMonsterModelType();
        MonsterModelConfig config = new MonsterModelConfig();
        // The entry whose list index equals the mode's enum value is used; if the list is shorter,
        // a new empty config with null strings is returned.
        for (int index = 0; index < monsterConfigs.Count; index++)
        {
            if (index == (int)type)
            {
                config = monsterConfigs[index];
            }
        }
        return config;  
    }


    /// <summary>
    /// 刷新雪花效果
    /// </summary>
    private void refreshSnow()
    {
        // An inspector value of true is kept; otherwise the server flag decides.
        if (!ShowSnowEffect)
        {
            ShowSnowEffect = ServerData.GetBoolParam("ShowSnowEffect", false);
        }
    }
    //创建配置信息 (编辑器方法)
	[UnityEngine.ContextMenu("创建大乱斗配置文件")]
	public void CreateMonsterConfig() {
       List<MonsterModelConfig> configs = new List<MonsterModelConfig>();
       // Writes two entries with Type 0 and 1, matching the index lookup in GetMonsterConfig.
       for (int index = 0; index < 2; index++ )
       {
           MonsterModelConfig config = new MonsterModelConfig();
           config.Type = index;
           config.RuleIntroduction = "规则说明描述文字";
           config.SliderSprite = "开始界面收集数量滑动条上的图片";
           config.CardSprite = "开始界面钻石卡的图片名称";
           config.Card1 = "1元卡";
           config.Card2 = "2元卡";
           config.Card5 = "5元卡";
           config.Card10 = "10元卡";
           configs.Add(config);
       }
       FileUtil.writeConfigToFile<List<MonsterModelConfig>>("MonsterModelConfig", configs, false);
		
	}
}
