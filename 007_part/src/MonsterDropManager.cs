/*
 * Loads drop entries from the MonsterDropItemConfigList config, groups them by MonsterId, and
 * gives monsters weighted random picks through the static instance that Awake sets. The object is
 * kept across scene loads, and rmbNumInScene, which MonsterControl raises and lowers, is reset
 * only in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonsterDropItemConfig
{
    public int MonsterId = 1;
    public int ItemId = 1;
    public int Nums = 1;
    public int DropWeight = 1;
    public string ItemName = "";
    public int AfterLoopTimes = 1;
   
}

public class MonsterDropManager : MonoBehaviour {
	[HideInInspector]
    public string ItemTexturePath = "/DaLuanDouItem/";

    public static MonsterDropManager instance;

    private Dictionary<int, List<MonsterDropItemConfig>> monsterDropCfgDict;

    [HideInInspector]
    public List<MonsterDropItemConfig> MonsterDropItemConfigList;

    public GameObject DropItemShowPrefab;
    //掉落道具场景中的充值点的人民币数量
	[HideInInspector]
    public int rmbNumInScene = 0;
	private bool firstShow;//只显示一次
	[HideInInspector]
	public bool needShowHuaFeiMonsterHintSound{
		get{
			if(firstShow)
				{firstShow = false;return true;}
			int randomResultA = Random.Range(0,100);
			if(randomResultA<33)
				return true;
			else
				return false;
		}
	}
	private void Awake(){
		instance = this;//由这里初始化
		ReadMonsterDropConfigFile();
		DontDestroyOnLoad(gameObject);
		rmbNumInScene = 0;
		firstShow = true;

	}

	private void Start(){
	}

	[ContextMenu("创建怪物掉落配置文件")]
	public void CreateMonsterDropConfigFile(){
        MonsterDropItemConfigList = new List<MonsterDropItemConfig>();
        MonsterDropItemConfig mdic = new MonsterDropItemConfig();
        MonsterDropItemConfigList.Add(mdic);
        FileUtil.writeConfigToFile("MonsterDropItemConfigList", MonsterDropItemConfigList,false);
    }

    private void ReadMonsterDropConfigFile(){
        // OnCfgUpdateResult calls this method again when this config reports an update, and the
        // dictionary is rebuilt from scratch.
        FileUtil.loadConfig<List<MonsterDropItemConfig>>("MonsterDropItemConfigList", ref MonsterDropItemConfigList,OnCfgUpdateResult,false);
        monsterDropCfgDict = new Dictionary<int, List<MonsterDropItemConfig>>();
        for (int i = 0; i < MonsterDropItemConfigList.Count; i++)
        {
            if (monsterDropCfgDict.ContainsKey(MonsterDropItemConfigList[i].MonsterId))
            {
                monsterDropCfgDict[MonsterDropItemConfigList[i].MonsterId].Add(MonsterDropItemConfigList[i]);
            }
            else
            {
                List<MonsterDropItemConfig> list = new List<MonsterDropItemConfig>();
                list.Add(MonsterDropItemConfigList[i]);
                monsterDropCfgDict.Add(MonsterDropItemConfigList[i].MonsterId, list);
            }
        }
    }

	//配置文件更新
    private void OnCfgUpdateResult(string param)
    {
        if (param == "MonsterDropItemConfigList")
            ReadMonsterDropConfigFile();
    }
	
	/// <summary>
	/// Works in two passes. The first sums the weights of entries unlocked at this loop count. The
	/// second walks the entries again until the running total exceeds a random value in [0, sum).
	/// At loop 1, weights 2, 3 and a locked 5 give a sum of 5, so 1.2 picks the first entry and 3.7
	/// the second. An unknown monsterid throws KeyNotFoundException, and a zero sum returns null.
	/// </summary>
	public MonsterDropItemConfig GetDropItemId (int monsterid, int looptimes)
    {
        int weightSum = 0;
        for (int i = 0; i < monsterDropCfgDict[monsterid].Count; i++)
        {
            if(monsterDropCfgDict[monsterid][i].AfterLoopTimes <= looptimes)
                weightSum += monsterDropCfgDict[monsterid][i].DropWeight;
        }
        if (weightSum == 0)
            return null;

        float randomValue = Random.Range(0f, (float)weightSum);
        weightSum = 0;

        for (int i = 0; i < monsterDropCfgDict[monsterid].Count; i++)
        {
            if( monsterDropCfgDict[monsterid][i].AfterLoopTimes > looptimes)
                continue;
           
            weightSum += monsterDropCfgDict[monsterid][i].DropWeight;
            
            if (randomValue < weightSum && monsterDropCfgDict[monsterid][i].AfterLoopTimes <= looptimes)
            {
                return monsterDropCfgDict[monsterid][i];
            }
        }
        return null;
    }

}
