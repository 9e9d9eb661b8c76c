using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDailyRewardPanel : MonoBehaviour
{
    private const string Name = "UIDailyRewardPanel";

    public static UIDailyRewardPanel instance;

    [UniName("杀敌总数")]
    public int TotalCount = 100;

    public float NumChangeSpeed = 0.1f;

    public UILabel KillCountLbl;


    public UIProgressBar KillProgress;

    public GameObject MoveIcon;

    public GameObject DailyChset;

    public GameObject BottomText1;
    public GameObject BottomText2;

    public TweenScale TsCurveLbl1;
    public TweenScale TsCurveLbl2;

    public TweenColor TcCurveA;
    public TweenColor TcCurveB;

    public Transform[] ChestContainers;

    public UILabel[] CountTips;

    public int[] TargetCount;

    public string[] RewardsItemStr;

    public Vector3[] TargetPos;

    public TweenScale TsCurveTitleLbl;
    public TweenRotation TrCurveTitleLbl;

    public TweenScale TsCurveCurcount;

    public GameObject StarsEffect;

    public UILabel TodayCountLbl;

    private List<Item> rewardsList = new List<Item>();
    private List<GameObject> chestModels = new List<GameObject>();

    private int openChestIndex = -1;

    private int curKillCount;

    private float sliderPercent;
    private float[] targetPercent;

    private Dictionary<int, List<Item>> tempListDic = new Dictionary<int, List<Item>>();

    private OpenDailyRewardFrom from;

    private TweenPosition tpCurveMoveIcon;
    private TweenScale tsCurveMoveIcon;
    private TweenRotation trCurveMoveIcon;

    private GameObject aniChest;
    private TweenScale tsCurveChest;

    private bool hasOpen;

    private bool tipsAniEnd = false;

    private bool restart = false;   //是否是在设置界面开始判断的无尽模式

    private float tempNumSpeed;
    private int tempChangeNum;
    private int tempTodayNum;
    private int tempIncreNum;

    private bool previewFlag = true;

    private bool availableReward;

    void Awake()
    {
        instance = this;
    }

    public static void Show(OpenDailyRewardFrom openFrom, int killCount, bool restart = false, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
#if UNITY_EDITOR
        if (instance == null) instance = GameObject.Find(Name).GetComponent<UIDailyRewardPanel>();
#endif
        instance.curKillCount = killCount;
        instance.restart = restart;
        instance.from = openFrom;
        instance.initPage();
    }
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    private void initPage()
    {
        initData();

        //杀怪总数
        int curSum = EndlessManager.instance.KillEnemyCount;
        TodayCountLbl.text = curSum + "";
        KillCountLbl.text = curKillCount + "";
        KillProgress.value = curSum * 1f / TotalCount;
        sliderPercent = KillProgress.value;
        EndlessManager.instance.KillEnemyCount = curSum + curKillCount;

        createChests();

        tipsAniEnd = false;
        initAnis();
        BottomText1.SetActive(curSum < TotalCount);
        BottomText2.SetActive(curSum >= TotalCount);
  
        
        previewFlag = openChestIndex + 1 >= TargetCount.Length || (curSum + curKillCount) < TargetCount[openChestIndex + 1];
    }

    void initData()
    {
        openChestIndex = -1;
        float todayKillPercent = EndlessManager.instance.KillEnemyCount * 1f / TotalCount;
        todayKillPercent = (float)System.Math.Round(todayKillPercent, 3);
        targetPercent = new float[TargetCount.Length];
        for (int i = 0; i < TargetCount.Length; i++)
        {
            targetPercent[i] = TargetCount[i] * 1f / TotalCount;
            targetPercent[i] = (float)System.Math.Round(targetPercent[i], 3);
            if (todayKillPercent >= targetPercent[i])
            {
                openChestIndex = i;
                CountTips[i].text = "已获得";
            }
            else
            {
                CountTips[i].text = TargetCount[i] + "";
            }
        }


        rewardsList.Clear();
        tempListDic.Clear();

        //初始化
        for (int i = 0; i < RewardsItemStr.Length; i++)
        {
            List<Item> itemList = ConfigAnalyse.ChangeStringToItems(RewardsItemStr[i]);
            tempListDic.Add(i, itemList);
        }
    }


    void Update()
    {
        if (KillProgress.value != sliderPercent)
        {
            KillProgress.value = Mathf.Lerp(KillProgress.value, sliderPercent, Time.deltaTime);
            if (Mathf.Abs(KillProgress.value - sliderPercent) <= 0.005f)
            {
                KillProgress.value = sliderPercent;
            }
        }
    }

    private void checkAvailableChest()
    {
        //杀敌数量完成，检测是否有可开启宝箱
        float tempKillPercent = (float)System.Math.Round(KillProgress.value, 3);
        for (int i = 0; i < targetPercent.Length; i++)
        {
            if (tempKillPercent >= targetPercent[i])
            {
                if (i > openChestIndex)
                {
                    if (tempChangeNum > 0)
                    {
                        StopCoroutine("changeNums");
                        KillCountLbl.text = "0";
                        TodayCountLbl.text = (EndlessManager.instance.KillEnemyCount) + "";
                    }

                    //存在可开启宝箱
                    openChestIndex = i;
                    chestModels[i].GetComponent<DailyChestAniCtr>().PlayOpen();
                    availableReward = true;

                    //组装奖励
                    List<Item> rewards = tempListDic[i];
                    
					rewardsList.Add(rewards[Random.Range(0, rewards.Count)]);
                }
            }
        }
    }

	public void OpenChest(){
		if (EndlessManager.instance.ShowDailyReward && availableReward && KillProgress.value == sliderPercent) {
			EndlessManager.instance.ShowDailyReward = false;
			Invoke ("showRewardPanel", 0.5f);
		}
	}

    private void showRewardPanel()
    {
        string rewardStrs = "";
        foreach (var item in rewardsList)
        {
            rewardStrs += item.itemId + "_" + item.Count + ",";
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "每日杀怪奖励界面", "打开奖励宝箱", "开到第" + (openChestIndex + 1) + "个箱子获得" + rewardStrs);
        UIDailyShowRewardPanel.Show(rewardsList, true, showTextAni);
    }

    void initTextAni()
    {
        if (EndlessManager.instance.KillEnemyCount >= TotalCount)
        {
            BottomText1.SetActive(false);
            BottomText2.SetActive(true);
            TsCurveLbl2.from = Vector3.one;
            TsCurveLbl2.to = Vector3.one * 1.5f;
            TsCurveLbl2.ResetToBeginning();
            TsCurveLbl2.enabled = false;
            TcCurveA.ResetToBeginning();
            TcCurveA.enabled = false;
            TcCurveB.ResetToBeginning();
            TcCurveB.enabled = false;
        }
        else
        {
            BottomText2.SetActive(false);
            BottomText1.SetActive(true);
            TsCurveLbl1.from = Vector3.one * 0.8f;
            TsCurveLbl1.to = Vector3.one * 1.5f;
            TsCurveLbl1.ResetToBeginning();
            TsCurveLbl1.enabled = false;
        }
    }

    void showTextAni()
    {
        tipsAniEnd = false;
        if (EndlessManager.instance.KillEnemyCount >= TotalCount)
        {
            BottomText1.SetActive(false);
            BottomText2.SetActive(true);
            TsCurveLbl2.from = Vector3.one;
            TsCurveLbl2.to = Vector3.one * 1.5f;
            TsCurveLbl2.ResetToBeginning();
            TsCurveLbl2.PlayForward();
            TcCurveA.ResetToBeginning();
            TcCurveA.PlayForward();
            TcCurveB.ResetToBeginning();
            TcCurveB.PlayForward();
        }
        else
        {
            BottomText2.SetActive(false);
            BottomText1.SetActive(true);
            TsCurveLbl1.from = Vector3.one * 0.8f;
            TsCurveLbl1.to = Vector3.one * 1.5f;
            TsCurveLbl1.ResetToBeginning();
            TsCurveLbl1.PlayForward();
        }

        //已开启的宝箱的说明不需要闪烁
        for (int j = 0; j <= openChestIndex; j++)
        {
            CountTips[j].text = "已获得";
        }

        previewFlag = true;
    }

    public void OnScaleAniEnd()
    {
        if (!tipsAniEnd)
        {
            tipsAniEnd = true;

            TsCurveLbl1.from = Vector3.one * 1.5f;
            TsCurveLbl1.to = Vector3.one * 0.8f;
            TsCurveLbl1.ResetToBeginning();
            TsCurveLbl1.PlayForward();
        }
    }

    public void OnScaleAniEnd2()
    {
        if (!tipsAniEnd)
        {
            tipsAniEnd = true;

            TsCurveLbl2.from = Vector3.one * 1.5f;
            TsCurveLbl2.to = Vector3.one;
            TsCurveLbl2.ResetToBeginning();
            TsCurveLbl2.PlayForward();
        }
    }

    private void createChests()
    {
        for (int i = 0; i < ChestContainers.Length; i++)
        {
            GameObject chest = GameObject.Instantiate(DailyChset) as GameObject;
            chest.transform.parent = ChestContainers[i];
            chest.transform.ResetTransform();

            chestModels.Add(chest);
            DailyChestAniCtr aniCtr = chest.GetComponent<DailyChestAniCtr>();

            //设置已经开启的宝箱
            if (i <= openChestIndex)
            {
                aniCtr.SetOpenedState();
            }
        }
    }

    public void OnClose()
    {
        //当还在动画的时候，点击关闭按钮直接推到最终状态及宝箱状态
        if (KillProgress.value != sliderPercent || tempChangeNum > 0)
        {
            KillProgress.value = sliderPercent;

            stopAnis();
            checkAvailableChest();
        }
        else
        {
            Hide();
            for (int i = 0; i < chestModels.Count; i++)
            {
               GameObject.Destroy(chestModels[i]);
            }
            chestModels.Clear();

            switch (from)
            {
                case OpenDailyRewardFrom.LevelMode:
                    LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
                    break;
                case OpenDailyRewardFrom.EndlessMode:
                    if (restart)
                    {
                        // 停止播放主城的背景音乐
                        MusicManager.instance.StopBGM();
                        RolesUI.instance.StartGameDontChangeRole(EnterLockRoleRrom.endless);
                    }
                    else
                    {
                        //转到选择界面
                        LTUIInterface.instance.GotoMenuScene(delegate()
                        {
                            GameObject.Find("Start").SendMessage("ZoomIn");
                            showRebuidHomeUI();
                        });
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void showRebuidHomeUI()
    {
        UIHomelandPanel.Show(0);
        if (UIManager.instance.GetPanel("UISignInPanel"))
        {
            UISignInPanel.Hide();
        }
    }

	private void OnMenuLoaded()
	{
		UIManager.instance.HidePanel("GameOverPanel");
		GameObject.Find ("Start").SendMessage ("ShowRolesUIFromGame");
		LTUIInterface.instance.ShowPushXPanel ();
	}

    private void initAnis()
    {
        initTextAni();
        StarsEffect.SetActive(false);
        TsCurveTitleLbl.ResetToBeginning();
        TsCurveTitleLbl.PlayForward();
        TrCurveTitleLbl.ResetToBeginning();
        TrCurveTitleLbl.PlayForward();

        tpCurveMoveIcon = MoveIcon.GetComponent<TweenPosition>();
        tsCurveMoveIcon = MoveIcon.GetComponent<TweenScale>();
        trCurveMoveIcon = MoveIcon.GetComponent<TweenRotation>();

        if (openChestIndex + 1 < chestModels.Count && curKillCount > 0)
        {
            //找到要进行动画的宝箱
            aniChest = chestModels[openChestIndex + 1];
            tsCurveChest = aniChest.GetComponent<TweenScale>();

            float firstAniTime = TsCurveTitleLbl.duration + TsCurveCurcount.duration;

            tpCurveMoveIcon.delay = firstAniTime;
            tsCurveMoveIcon.delay = firstAniTime;
            trCurveMoveIcon.delay = firstAniTime;


            tpCurveMoveIcon.to = TargetPos[openChestIndex + 1];
            tpCurveMoveIcon.ResetToBeginning();
            tpCurveMoveIcon.PlayForward();

            tsCurveMoveIcon.ResetToBeginning();
            tsCurveMoveIcon.PlayForward();

            trCurveMoveIcon.ResetToBeginning();
            trCurveMoveIcon.PlayForward();

            tsCurveChest.AddOnFinished(onChestScaleEnd);

            hasOpen = false;
            availableReward = false;
        }

        if (curKillCount > 0)
        {
            tempChangeNum = curKillCount;
            tempTodayNum = EndlessManager.instance.KillEnemyCount;
            if (curKillCount <= 70)
            {
                tempNumSpeed = NumChangeSpeed;
                if (curKillCount <= 40) tempIncreNum = 1;
                else tempIncreNum = 2;
            }
            else if (curKillCount < 170)
            {
                tempNumSpeed = NumChangeSpeed * 0.5f;
                tempIncreNum = 2;
            }
            else
            {
                tempNumSpeed = NumChangeSpeed * 0.25f;
                tempIncreNum = 3;
            }
        }
    }

    void onChestScaleEnd()
    {
        if (KillProgress.value == sliderPercent && hasOpen == false)
        {
            hasOpen = true;
            checkAvailableChest();
        }
    }

    public void OnMoveIconEnd()
    {
        if (KillProgress.value != sliderPercent)
        {
            tpCurveMoveIcon.delay = 0;
            tsCurveMoveIcon.delay = 0;
            trCurveMoveIcon.delay = 0;
            tpCurveMoveIcon.ResetToBeginning();
            tpCurveMoveIcon.PlayForward();

            tsCurveMoveIcon.ResetToBeginning();
            tsCurveMoveIcon.PlayForward();

        }
        tsCurveChest.ResetToBeginning();
        tsCurveChest.PlayForward();
    }

    private void stopAnis()
    {
        tpCurveMoveIcon.enabled = false;
        tsCurveMoveIcon.enabled = false;
        trCurveMoveIcon.enabled = false;
        MoveIcon.transform.ResetTransform();
        StopCoroutine("changeNums");
        tempChangeNum = 0;
        KillCountLbl.text = "0";
        TodayCountLbl.text = (EndlessManager.instance.KillEnemyCount) + "";
        TsCurveCurcount.ResetToBeginning();
        TsCurveCurcount.enabled = false;
        hasOpen = true;
    }

    public void OnTitleAniEnd()
    {
        MusicManager.instance.PlayStarReward(0);
        iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0), 0.1f);
        StarsEffect.SetActive(true);
        if (tempChangeNum > 0)
        {
            TsCurveCurcount.ResetToBeginning();
            TsCurveCurcount.PlayForward();
        }
        showTextAni();
    }

    public void StartNumAnis()
    {
        int curSum = EndlessManager.instance.KillEnemyCount;
        sliderPercent = Mathf.Clamp(curSum, 0, TotalCount) * 1f / TotalCount;
        EndlessManager.instance.ShowDailyReward = KillProgress.value != sliderPercent;
        StartCoroutine("changeNums");
    }

    IEnumerator changeNums()
    {
        do
        {
            yield return new WaitForSeconds(tempNumSpeed);
            MusicManager.instance.PlayKillCountChange();
            tempChangeNum -= tempIncreNum;
            if (tempChangeNum < 0) tempChangeNum = 0;
            KillCountLbl.text = tempChangeNum + "";
            TodayCountLbl.text = (tempTodayNum - tempChangeNum) + "";
        } while (tempChangeNum > 0);
    }

    public void PreviewRewards(GameObject chestObj)
    {
        if (!previewFlag || KillProgress.value != sliderPercent) return;
        string number = chestObj.name.Substring(6);
        int index = short.Parse(number);
        List<Item> previewList = new List<Item>();
        previewList = tempListDic[index - 2];
        UIDailyShowRewardPanel.Show(previewList, false);
    }



    [ContextMenu("设置杀敌数")]
    public void SetKillCount()
    {
        EndlessManager.instance.KillEnemyCount += 90;
    }

    [ContextMenu("清空杀敌数")]
    public void ClearKillCount()
    {
        EndlessManager.instance.KillEnemyCount = 0;
    }
}
