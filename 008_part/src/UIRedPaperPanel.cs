/*
 * Runs a timed tapping minigame in which red packets appear in waves and the player collects what
 * they hold. A start first checks the daily limit and activity state, then either runs a one-time
 * guide or charges the entry price, counts down three seconds and lets FixedUpdate spawn a wave
 * every two seconds. Each packet reports back through OnDestroyItem, which tallies rewards and
 * grabs a treasure box on a randomly chosen tap. After the last wave, any box is animated and
 * opened, and the panel returns to its menu with packets pooled for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//红包界面
public class UIRedPaperPanel : MonoBehaviour
{
    internal static UIRedPaperPanel instance;
    const string Name = "UIRedPaperPanel";
    public TweenPosition tpTip;
    public TweenScale tsReward;
    public TweenAlpha taDesc;

    public TweenPosition tpButton;

    public UILabel labTimer;
    public TweenScale tsTimer;

    public GameObject rlMenu;
    public GameObject rlGame;
    public GameObject rlGuid;
    public UILabel labPrice;
    public UILabel labCanStartTimes;
    public List<GameObject> rlGuidItems;

    
    public GameObject redPaperPrefab;
    public Transform redpaperContainer;

    public GameObject boxPrefab;
    GameObject boxModel;
    public Vector2 screenSize;


    public UILabel labReward;
    public UILabel labCoin;
    public UILabel labBox;
    public UILabel labRedPaperCount;

    public UISlider mTimeSlider;

    public GameObject btnClose;
    bool IsPlayingAni = false;
    bool isGuiding = false;

    /// <summary>
    /// Hidden packets waiting for reuse; FixedUpdate takes from the front of this list before
    /// instantiating new ones.
    /// </summary>
    List<UIRedPaperItem> caching = new List<UIRedPaperItem>();

    /// <summary>
    /// Counts taps in the timed round only, not guide taps, so the box can only come from the
    /// round.
    /// </summary>
    int clickCount = 0;
    //抢到宝箱
    bool isGetBox = false;
    /// <summary>
    /// Totals per item id for the current round, plus two counters: -2 for packets tapped, guide
    /// included, and -1 for boxes grabbed. It is cleared when a round starts.
    /// </summary>
    Dictionary<int, int> GetRewards = new Dictionary<int, int>();
    /// <summary>
    /// Entry cost after the first ever play, rebuilt from fixed arguments each time the panel is
    /// enabled.
    /// </summary>
    Item mPrice;
    //宝箱能开？
    bool isCanOpenBox = false;
    //红包生成时间
    float lastCreateTime = 0;
    //是否可以生成红包
    bool isReadToCreateRedpaper = false;
    //生成红包波序号
    int waveTime = 0;
    //第几次点击可以抢到宝箱
    int getBoxTime = -100;
    //总游戏时间
    float totalTime = 0;
    /// <summary>
    /// Real time of the first wave; the countdown slider measures from it.
    /// </summary>
    float startGameTime = 0;

    /// <summary>
    /// Packets per wave: ten waves, 39 packets in all. The last value, 6, also sets the grid size
    /// in GetRedPaperPositions.
    /// </summary>
    List<int> redPaperCountPreWave = new List<int>() { 1, 2, 3, 3, 4, 4, 5, 5, 6, 6 };

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        mPrice = ItemManager.instance.CloneItem(2, 10000, 2000);
    }

    public static void Show()
    {
        int topPanelZ = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(Name, topPanelZ + 1000);
        instance.Refresh();
    }

    void RefreshPriceAndTimes()
    {
        // The label assumes ten plays a day; the actual check is the manager's CanStart.
        int playTimes = UIRedPaperManager.Instance.GetTodayPlayTimes();
        labCanStartTimes.text = "今天剩余次数:" + (10 - playTimes);
        // The first ever play is free, matching RealStartGame, which only charges once the total
        // is above zero.
        if (UIRedPaperManager.Instance.GetTotalPlayTimes() == 0)
        {
            labPrice.text = "本次抢红包免费";
        }
        else
        {
            labPrice.text = string.Format("{0} x {1}", mPrice.name, mPrice.Count);
        }
    }

    void Refresh()
    {
        rlMenu.SetActive(true);
        rlGame.SetActive(false);
        btnClose.SetActive(true);
        labReward.text = "";
        labBox.text = "0";
        labRedPaperCount.text = "0";
        labCoin.text = "0";
        mTimeSlider.value = 1;
        // Ten waves two seconds apart give the slider 20 seconds.
        totalTime = redPaperCountPreWave.Count * 2;

        PlayStartAni();
        RefreshPriceAndTimes();
    }

    void PlayStartAni()
    {
     
    }

    public void OnClickStart() {
        // The checks run in order: daily limit, activity open, animation still playing. The first
        // one that fails shows its tip.
        if (!UIRedPaperManager.Instance.CanStart())
        {
            UIManager.instance.showAlertTip("今日可用次数已用完，请明天再来~");
            return;
        }
        if (!UIRedPaperManager.Instance.IsActivityOpen)
        {
            UIManager.instance.showAlertTip("红包正在路上，请耐心等待~");
            return;
        }
        if (IsPlayingAni)
        {
            UIManager.instance.showAlertTip("红包还没有准备好哦~~~");
            return;
        }
        // On the first ever play a guide runs instead. The game view is set up, but nothing is
        // charged and no timer starts until every guide packet is tapped, which OnDestroyItem
        // tracks.
        if (UIRedPaperManager.Instance.GetTotalPlayTimes() == 0)
        {
            DoSthBeginGame();
            //开始引导
            isGuiding = true;
            rlGuid.SetActive(true);
            labTimer.gameObject.SetActive(false);
            for (int i=0;i< rlGuidItems.Count;i++)
            {
                rlGuidItems[i].SetActive(true);
                var reward = GetRedPaperReward();
                // Guide packets get indices -1, -2 and so on, unlike grid cells, which start at 0.
                rlGuidItems[i].GetComponent<UIRedPaperItem>().Init(reward,-(i+1));
            }
            return;
        }
        RealStartGame(false);
    }

    /// <summary>
    /// Switches to the game view, removes a box left over from an earlier round and clears the
    /// reward tallies.
    /// </summary>
    private void DoSthBeginGame()
    {
        rlMenu.SetActive(false);
        btnClose.SetActive(false);
        rlGame.SetActive(true);
        if (boxModel != null)
            Destroy(boxModel);
        GetRewards.Clear();
    }

    void RealStartGame(bool isGuid)
    {
        // If the player is past the free play and the price cannot be paid, the purchase flow
        // opens. A successful purchase retries this whole method; a failed one starts nothing.
        if(UIRedPaperManager.Instance.GetTotalPlayTimes() > 0&& !ItemManager.instance.UseItem(mPrice.itemId, mPrice.Count))
        {
            //不够钱买
            PaymentManager.instance.StartBuyItem(-1,mPrice.itemId,mPrice.Level,(result,p0,p2)=> {
                    if(result) {
                        RealStartGame(isGuid);
                    }
                });
            return;
        }
        //开始游戏
        if (!isGuid)
        {
            // The guide path already ran this from OnClickStart, so it is not repeated.
            DoSthBeginGame();
        }
        
        isGuiding = false;
        rlGuid.SetActive(false);
        labTimer.gameObject.SetActive(true);
        StartCoroutine(ShowTimer());
        // The play is counted as soon as the countdown begins.
        UIRedPaperManager.Instance.AddTodayPlayTimes();
    }

    /// <summary>
    /// Shows 3, 2 and 1 a second apart, each with a pop, then arms wave spawning.
    /// </summary>
    IEnumerator ShowTimer()
    {
        labTimer.gameObject.SetActive(true);
        labTimer.text = "3";
        tsTimer.ResetToBeginning();
        tsTimer.PlayForward();
        yield return new WaitForSeconds(1);
        labTimer.text = "2";
        tsTimer.ResetToBeginning();
        tsTimer.PlayForward();
        yield return new WaitForSeconds(1);
        labTimer.text = "1";
        tsTimer.ResetToBeginning();
        tsTimer.PlayForward();
        yield return new WaitForSeconds(1);
        ShowRedPaper();
    }

    /// <summary>
    /// True only when a red packet page rule exists, its percent roll passes and CanPushGift allows
    /// its gift type.
    /// </summary>
    bool CanPushRedPaperConfig()
    {
        var data = ShowGiftsBoxManager.Instance.GetRedPaperPageConfig();
        if (data == null) return false;
        var random = UnityEngine.Random.Range(0, 100);
        if(random < data.showRate)
            return ShowGiftsBoxManager.Instance.CanPushGift((ShowGiftsPushGiftType)data.giftType);
        return false;
    }

    /// <summary>
    /// Resets the round. A lastCreateTime of -1 lets the first wave spawn on the next FixedUpdate.
    /// The box goes to the 5th to 10th tap, because the upper bound of the int Range is excluded.
    /// </summary>
    void ShowRedPaper() {
        waveTime = 0;
        lastCreateTime = -1;
        clickCount = 0;
        isCanOpenBox = false;
        isGetBox = false;
        getBoxTime = UnityEngine.Random.Range(5, 11);
        labTimer.gameObject.SetActive(false);
        isReadToCreateRedpaper = true;
    }

    /// <summary>
    /// Runs once per round: it clears the flag FixedUpdate checks, so no later tick reaches it
    /// again.
    /// </summary>
    void OnGameOver() {
        isReadToCreateRedpaper = false;
        if (isGetBox)
        {
            //显示宝箱
            boxModel.SetActive(true);
            var tc = boxModel.AddComponent<TweenScale>();
            tc.from = Vector3.zero;
            tc.to = Vector3.one;
            tc.PlayForward();
            tc.ResetToBeginning();
            var tp = boxModel.AddComponent<TweenPosition>();
            tp.onFinished.Clear();
            // A throwaway object placed at labBox and then re-parented to boxPrefab gives labBox's
            // position in boxPrefab's local space, because setting transform.parent keeps the
            // world position.
            GameObject go = new GameObject();
            go.transform.parent = labBox.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.parent = boxPrefab.transform;
            tp.from = go.transform.localPosition;
            Destroy(go);
            tp.to = Vector3.zero;
            tp.PlayForward();
            tp.ResetToBeginning();
            var animation = boxModel.GetComponentInChildren<Animator>();
            animation.SetTrigger("IsUnlock");
            // When the box lands it becomes openable and opens half a second later; the menu
            // returns only after GetBoxReward.
            tp.SetOnFinished(() => {
                isCanOpenBox = true;
                tp.onFinished.Clear();
                Destroy(tp);
                Destroy(tc);
                animation.SetTrigger("ChestMoveEnd");
                Invoke("OpenBox", 0.5f);

            });
        }
        else
        {
            ShowMenuAfterGame();
        }
    }

    /// <summary>
    /// Plays the open animation, then hands out the reward half a second later.
    /// </summary>
    void OpenBox() { 
        var animation = boxModel.GetComponentInChildren<Animator>();
        animation.SetTrigger("IsOpen");
        Invoke("GetBoxReward", 0.5f);
    }

    void GetBoxReward()
    {
        Destroy(boxModel);
        // With no push chosen, the player gets a fixed pair of items and a tip, then returns to
        // the menu. Otherwise the panel closes and ShowGiftsBoxManager.TryShow, which makes its
        // own roll and cap check, decides whether a gift panel appears.
        if (!CanPushRedPaperConfig()) {
            getBoxTime = -1;
            ItemManager.instance.AddItem(2, 1000);
            ItemManager.instance.AddItem(1, 5);
            UIManager.instance.showAlertTip(string.Format("获得{0} x {1} \n {2} x {3}",
                ItemManager.instance.GetItem(2).name, 1000, ItemManager.instance.GetItem(1).name, 5));
        }
        else
        {
            ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.抢红包界面);
            UIManager.instance.HidePanel(Name);
            return;
        }
        ShowMenuAfterGame();
    }

    /// <summary>
    /// Returns to the menu view and calls AddTodayLevel. It then rebuilds the pool from the packets
    /// still active under redpaperContainer and hides them.
    /// </summary>
    void ShowMenuAfterGame()
    {
        rlMenu.SetActive(true);
        btnClose.SetActive(true);
        rlGame.SetActive(false);
        labReward.text = "";
        labBox.text = "0";
        labRedPaperCount.text = "0";
        labCoin.text = "0";
        startGameTime = 0;
        mTimeSlider.value = 1;
        UIRedPaperManager.Instance.AddTodayLevel();
        caching.Clear();
        var rps = redpaperContainer.GetComponentsInChildren<UIRedPaperItem>();
        for (int i = 0; i < rps.Length; i++)
        {
            rps[i].gameObject.SetActive(false);
            caching.Add(rps[i]);
        }
        isCanOpenBox = false;
        RefreshPriceAndTimes();
    }


    void FixedUpdate()
    {
        // Spawning stays idle until ShowRedPaper arms it, and while the guide runs.
        if (!isReadToCreateRedpaper) return;
        if (isGuiding) return;
        if (waveTime == 0)
        {
            startGameTime = Time.realtimeSinceStartup;
        }
        // The slider drains in real time: 5 s after the first wave it reads (20 - 5) / 20 = 0.75.
        mTimeSlider.value = (totalTime - Time.realtimeSinceStartup + startGameTime) / totalTime;
        // realtimeSinceStartup ignores time scale, so waves come at about 0, 2, ..., 18 s, and the
        // check at about 20 s ends the game.
        if (Time.realtimeSinceStartup - lastCreateTime < 2) return;
        int showCount = 0;
        //最后一波
        if (waveTime >= redPaperCountPreWave.Count)
        {
            OnGameOver();
        }
        else
        {
            //创建红包
            showCount = redPaperCountPreWave[waveTime];
            var poses = GetRedPaperPositions(showCount);
            for (int i = 0; i < showCount; i++)
            {
                UIRedPaperItem item = null;
                if (caching.Count > 0)
                {
                    // Reuse a pooled packet when one is available, otherwise instantiate the
                    // prefab.
                    item = caching[0];
                    caching.RemoveAt(0);
                }
                var reward = GetRedPaperReward();
                if (item == null)
                {
                    item = Instantiate(redPaperPrefab).GetComponent<UIRedPaperItem>();
                }
                item.Init(reward, poses[i].index);
                item.gameObject.SetActive(true);
                item.gameObject.transform.parent = redpaperContainer;
                // Setting the parent keeps world scale, so local scale is reset to one here.
                item.gameObject.transform.localScale = Vector3.one;
                item.gameObject.transform.localPosition = poses[i].pos;
            }
            waveTime++;
            lastCreateTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Draws a float in [0, 100). Under 0.5 gives 1 to 5 of item 1; 0.5 to 1 gives one of three
    /// listed items; 1 to 90 gives 50 to 100 of item 2; anything higher gives 100 to 200 of item 2.
    /// </summary>
    Item GetRedPaperReward()
    {
        //有概率为钻石 金币 宝箱钥匙
        float val = UnityEngine.Random.Range(0f, 100);
        Item item = null;
        if(val < 0.5f) {
            item = ItemManager.instance.CloneItem(1, UnityEngine.Random.Range(1, 6));
        }else if (val < 1) {
            var plist = new List<int>() { 1300, 1301, 20 };
            item = ItemManager.instance.CloneItem(plist[UnityEngine.Random.Range(0, plist.Count)],  1);
        }
        else if (val < 90)
        {
            item = ItemManager.instance.CloneItem(2, UnityEngine.Random.Range(50, 101));
        }
        else
        {
            item = ItemManager.instance.CloneItem(2, UnityEngine.Random.Range(100, 201));
        }
        return item;
    }




    //根据出现的数量，把这些红包按照一定大小分散在画布里面
    List<CellInfo> GetRedPaperPositions(int showCount) {
        // Splits screenSize into a square grid whose side is the largest wave size, 6 by 6, with
        // each pos at the cell's lower-left corner relative to the center. Each pick takes a
        // random remaining cell and removes it along with its four direct neighbours, so no two
        // packets in a wave touch. Picking index 8 (row 1, column 2) also removes 2, 7, 9 and 14.
        // Six picks remove at most 30 of the 36 cells, so a cell is always left.
        List<CellInfo> poss = new List<CellInfo>();
        int row = redPaperCountPreWave[redPaperCountPreWave.Count - 1];
        int colum = row;
        //分成row *colum个区块
        List<int> indexsNoCheck = new List<int>();
        Dictionary<int, CellInfo> infos = new Dictionary<int,CellInfo>();
        float width = screenSize.x;
        float height = screenSize.y;
        for(int i = 0; i < row; i++)
            for(int j = 0; j < colum; j++)
            {
                int index = i * colum + j;
                indexsNoCheck.Add(index);
                infos.Add(index, new CellInfo() { row = i, column = j, flag = 0, index = index ,
                    pos = new Vector3(width / colum * j,height / row * i,0) - new Vector3(width / 2,height / 2,0)});
            }
        for (int i = 0; i < showCount; i++)
        {
            int index = UnityEngine.Random.Range(0, indexsNoCheck.Count);
            index = indexsNoCheck[index];
            var info = infos[index];
            if (info.index - colum >= 0 && infos.ContainsKey(info.index - colum))
            {
                infos.Remove(info.index - colum);
                indexsNoCheck.Remove(info.index - colum);
            }
            if (info.index + colum < row * colum && infos.ContainsKey(info.index + colum))
            {
                infos.Remove(info.index + colum);
                indexsNoCheck.Remove(info.index + colum);
            }
            // index % colum != 0 stops the left neighbour from wrapping to the previous row's last
            // cell; the next check does the same on the right.
            if (info.index % colum != 0 && infos.ContainsKey(info.index - 1))
            {
                infos.Remove(info.index - 1);
                indexsNoCheck.Remove(info.index - 1);
            }
            if ((info.index + 1) % colum != 0 && infos.ContainsKey(info.index + 1))
            {
                infos.Remove(info.index + 1);
                indexsNoCheck.Remove(info.index + 1);
            }
            poss.Add(info);
            infos.Remove(info.index);
            indexsNoCheck.Remove(info.index);
        }
        return poss;
    }

    //点击关闭按钮
    public void OnClose() {
        // Closing is ignored while a round or the guide is running.
        if(!rlMenu.gameObject.activeSelf){
            return;
        }
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// Called when a packet goes away, tapped or not. It is hidden, and pooled unless the guide is
    /// running.
    /// </summary>
    public void OnDestroyItem(UIRedPaperItem item,bool isClick) {
        item.gameObject.SetActive(false);
        if (!isGuiding)
        {
            caching.Add(item);
        }
        if (isClick)
        {
            if (isGuiding)
            {
                // Tapping the last guide packet starts the real round.
                rlGuidItems.Remove(item.gameObject);
                if (rlGuidItems.Count == 0)
                {
                    RealStartGame(true);
                }
            }
            else
            {
                clickCount++;
            }
            if (item.mReward != null)
            {
                if (!GetRewards.ContainsKey(item.mReward.itemId))
                {
                    GetRewards[item.mReward.itemId] = 0;
                }
                GetRewards[item.mReward.itemId] += item.mReward.Count;
            }
            if (!GetRewards.ContainsKey(-2))
            {
                GetRewards[-2] = 0;
            }
            GetRewards[-2]++;
            // Fires on exactly the getBoxTime-th tap, so at most once per round. The box appears
            // where the packet was tapped and shrinks as it moves toward the box counter.
            if (clickCount == getBoxTime)
            {
                isGetBox = true;
                boxModel = Instantiate(boxPrefab);
                boxModel.SetActive(true);
                boxModel.transform.parent = boxPrefab.transform.parent;
                boxModel.transform.localPosition = boxPrefab.transform.localPosition;
                boxModel.GetComponentInChildren<Animator>().SetTrigger("PlayIdle");
                boxModel.transform.position = item.gameObject.transform.position;

                var tc = boxModel.AddComponent<TweenScale>();
                tc.from = Vector3.one;
                tc.to = Vector3.zero;
                tc.PlayForward();
                tc.ResetToBeginning();
                var tp = boxModel.AddComponent<TweenPosition>();
                tp.from = boxModel.transform.localPosition;
                GameObject go = new GameObject();
                go.transform.parent = labBox.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.parent = boxPrefab.transform;
                tp.to = go.transform.localPosition;
                Destroy(go);
                tp.onFinished.Clear();
                tp.ResetToBeginning();
                tp.PlayForward();
                tp.SetOnFinished(() => {
                    UIManager.instance.showAlertTip("获得神秘宝箱x1");
                    Destroy(tp);
                    Destroy(tc);
                    tp.onFinished.Clear();
                    boxModel.SetActive(false);

                });
                if (!GetRewards.ContainsKey(-1))
                {
                    GetRewards[-1] = 0;
                }
                GetRewards[-1]++;
            }
            if (GetRewards.ContainsKey(-1))
            {
                labBox.text = GetRewards[-1]+"";
            }
            labRedPaperCount.text = GetRewards[-2] + "";
            // The coin label shows the tally for item 2.
            labCoin.text = (GetRewards.ContainsKey(2) ? GetRewards[2] : 0) + "";
        }
    }
}
/// <summary>
/// A grid cell from GetRedPaperPositions. index is row times the column count plus column, and pos
/// is relative to the container center.
/// </summary>
class CellInfo {
    public int row;
    public int column;
    public int index;
    public int flag;
    public Vector3 pos;
}
