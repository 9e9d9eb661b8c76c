/*
 * Runs a sequence of monster waves, each described by a MonsterGneratorConfig. Init resets every
 * generator, picks the starting wave and loop count, and starts a wait of that wave's interval; in
 * game model -2 a looping run restores both from saved values. While the game state is Running and
 * spawning is enabled, Update first waits out that interval. It then ticks the current config
 * until MonsterManager has removed as many monsters as the wave holds, and moves on to the next
 * wave. After the last wave it either starts another loop through Init or stops spawning.
 */
using UnityEngine;

public class MonsterGeneratorManager : MonoBehaviour {
	
	public MonsterGneratorConfig[] generatorConfigs;
	
	public float waveInterval = 3.0f;
	
	/// <summary>
	/// The wave being spawned; set to null when a non-looping run ends.
	/// </summary>
	private MonsterGneratorConfig curConfig;

    //目标点
	public Transform monsterTarget;

    /// <summary>
    /// 守卫幸存者用的
    /// </summary>
    public int waveID;

    public int showSummonBtnWaveID;

    private float intervalTime;
    private bool isWaitInterval;

	private bool _isenable = false; //要不要生成怪物
	public bool isEnable { 
		get{return _isenable;} 
		// Every assignment is logged through Debug.LogError.
		set{Debug.LogError("gene mana is"+value.ToString());_isenable = value;} 
	}

    public bool isLoop = false;

    public bool isOneKeyKill = false;
	
    private int waveTotalNum = 0;

    private int loopTimes = 0;

    public bool startDaLuanDou = false;

    public void OnEnable()
    {
        isEnable = false;
    }

    void Awake()
    {
        loopTimes = 0;

        // In game model -2 the rmbNumInScene counter on MonsterDropManager starts from zero.
        if (GameDataManager.getVali(G_DataType.CurGameModel, false) == -2)
        {
            MonsterDropManager.instance.rmbNumInScene = 0;
        }
    }

    void OnGUI()
    {
        if (isOneKeyKill)
        {
            // Button drawn only while isOneKeyKill is set; it clears monsters around the player.
            if (GUI.Button(new Rect(200, 0, 100, 50), "一键清屏"))
            {
                if (PlayerControl.Instance != null)
                {
                    PlayerControl.Instance.attackCtrl.ClearAroundMonster();
                }
            }
        }
    }

    // 初始化所有波次，取得波次总怪物数
    public void Init()
    {
        for (int i = 0; i < generatorConfigs.Length; i++ )
        {
            for (int j = 0; j < generatorConfigs[i].generators.Length; j++)
            {
                generatorConfigs[i].generators[j].Init(monsterTarget);
            }
        }

        if (isLoop)
        {
            if (GameDataManager.getVali(G_DataType.CurGameModel, false) == -2)//无限模式
            {
                // Restores the loop count and wave index that Update saves in this model.
                loopTimes = PlayerUtils.GetInt("DaLuanDou_looptimes", 0);

                waveID = PlayerUtils.GetInt("DaLuanDou_waveID", 0);
            }

            Debug.Log("looptimes:"+loopTimes);
            Debug.Log("waveID:" + waveID);

            // A saved index past the end falls back to the first wave.
            if (waveID >= generatorConfigs.Length)
                waveID = 0;

            curConfig = generatorConfigs[waveID];
            waveTotalNum = curConfig.GetTotalNum();
            waveInterval = curConfig.interval;
            //循环活动怪物刷新开始
            isEnable = true;
            isWaitInterval = true;
            
            // The summon button appears on the first loop, or in model -2 on any loop, while the
            // player character is not riding.
            if (!PlayerControl.Instance.character.isRide && loopTimes == 0)
            {
                PlayerControl.Instance.attackCtrl.ShowSummonButton();
            }
            else
            {
                if (!PlayerControl.Instance.character.isRide && GameDataManager.getVali(G_DataType.CurGameModel, false) == -2)
                {
                    PlayerControl.Instance.attackCtrl.ShowSummonButton();
                }
            }

            //城墙失效但大乱斗开始
            if (startDaLuanDou)
            {
                startDaLuanDou = false;
                isEnable = false;
                // Spawning stays off for 8 seconds; OnHintEnd then enables it and shows the wave
                // alert.
                Invoke("OnHintEnd", 8f);
            }
        }
        else
        {
            //初始化参数
            waveID = 0;
            curConfig = generatorConfigs[0];
            waveTotalNum = curConfig.GetTotalNum();
            waveInterval = curConfig.interval;
            //标题开始
            isEnable = true;
            isWaitInterval = true;

            if(LTUIInterface.instance != null)
                LTUIInterface.instance.ShowTowerAlert(waveID + 1, waveTotalNum, generatorConfigs.Length);

            // At start the button is offered only when showSummonBtnWaveID is 0; other values are
            // handled in Update when the preceding wave ends.
            if (showSummonBtnWaveID == 0)
            {
                if (!PlayerControl.Instance.character.isRide && loopTimes == 0)
                {
                    PlayerControl.Instance.attackCtrl.ShowSummonButton();
                }
            }
        }

        if(GameControl.Instance.isLevelMode)
            LevelModelManager.Instance.SetTargetNum(GetMonsterTotalNum());

        PlayerControl.Instance.NeedShowHint();
    }

    void OnHintEnd()
    {
        isEnable = true;
        if(LTUIInterface.instance != null)
            LTUIInterface.instance.ShowTowerAlert(waveID + 1 + loopTimes * generatorConfigs.Length, waveTotalNum, generatorConfigs.Length);
    }
    
    public void Update ()
    {
        if (Master.GameState == GameState.Running)
        {
            if (isEnable)
            {
                if (isWaitInterval)
                {
                    intervalTime += Time.deltaTime;
                    if (intervalTime > waveInterval)
                    {
                        isWaitInterval = false;
                    }
                }
                else
                {
                    // A wave ends when enough monsters have been removed, not when enough have
                    // spawned.
                    if(isWaveFinish)
                    {
                        // 该波已完成，若有下波，则开始下波的等待时间
                        if (showSummonBtnWaveID  == (waveID + 1) && !PlayerControl.Instance.character.isRide && loopTimes == 0)
                        {
                            PlayerControl.Instance.attackCtrl.ShowSummonButton();
                        }
                        else
                        {
                            waveID ++;
                            if (waveID < generatorConfigs.Length)
                            {
                                intervalTime = 0f;
                                isWaitInterval = true;
                                curConfig = generatorConfigs[waveID];
                                waveTotalNum = curConfig.GetTotalNum();
                                waveInterval = curConfig.interval;
                                // The removal counter is per wave, so it restarts whenever the
                                // next wave begins.
                                MonsterManager.Instance.monsterRemovedNum = 0;
                                if (LTUIInterface.instance != null)
                                    LTUIInterface.instance.ShowTowerAlert(waveID + 1 + loopTimes * generatorConfigs.Length, waveTotalNum, generatorConfigs.Length);

                                PlayerControl.Instance.NeedShowHint();

                                if (GameDataManager.getVali(G_DataType.CurGameModel, false) == -2)
                                    PlayerUtils.Save("DaLuanDou_waveID", waveID);
                            }
                            // 该波已经完成，且没有下波，代表怪物已经生成完毕，通关
                            else
                            {
                                if (isLoop)
                                {
                                    loopTimes++;
                                    waveID = 0;

                                    if (GameDataManager.getVali(G_DataType.CurGameModel, false) == -2)
                                    {
                                        PlayerUtils.Save("DaLuanDou_waveID", waveID);
                                        PlayerUtils.Save("DaLuanDou_looptimes", loopTimes);
                                    }

                                    // Init re-initialises every generator and, in model -2,
                                    // reloads the values just saved, so the next loop starts at
                                    // wave 0 with the higher loop count.
                                    Init();
                                    MonsterManager.Instance.monsterRemovedNum = 0;
                                }
                                else
                                {
                                    // With no loop, spawning stops for good and curConfig is
                                    // dropped.
                                    curConfig = null;
                                    isEnable = false;
                                    Debug.Log("塔防结束！");
                                }
                            }
                        }
                    }
                    else
                    {
                       curConfig.Update(loopTimes);
                    }
                    
                }

                

            }
        }
       
	}

    bool isWaveFinish
    {
        get
        {
            // The count comes from MonsterManager.RemoveMonsterOutGround calls, compared with the
            // sum of the wave's maxNum values.
            return MonsterManager.Instance.monsterRemovedNum >= waveTotalNum;
        }
    }

    [ContextMenu("获取怪物总数")]
    public int GetMonsterTotalNum()
    {
        int total = 0;
        for (int i = 0; i < generatorConfigs.Length; i++)
        {
            total += generatorConfigs[i].GetTotalNum();
        }
        Debug.Log("怪物总数：" + total);
        return total;
    }
}
