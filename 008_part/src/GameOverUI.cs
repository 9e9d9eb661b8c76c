/*
 * Runs the game-over screen: when enabled it fills in the final coin, debris, time and score
 * labels, shows the bonus badges, sends the score to the ranking, hides the old reward pictures
 * and asks ItemDropMgr to open a treasure box, passing itself as the callback target. GetItems
 * takes up to three dropped items, records them in ItemIDS and awardPicLists, adds them to the
 * inventory, spawns a chest model and starts playAnim, which plays the chest animation and then
 * tweens each award picture out to its slot. OnItemClick later reads the ItemIDS that GetItems
 * wrote. Closing goes through OnRestart, which pays out the round's coins, logs the run, clears
 * the card distance and leaves the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameOverUI:MonoBehaviour,IOpenTresureBox
{
    public UILabel finalCoin;//UILabel
    public UILabel finalDebris;
    public UILabel finaltTimes;
    public UILabel finalScore;

    public UILabel continueLabel;
    public UILabel continueLabel2;
    public GameObject continueSprite;
    public GameObject baoxiangObject;
    public GameObject mask;
    public Transform[] awardTargetPos;
    public GameObject[] awardPicLists;

    public GameObject[] allAwards;
    private GameObject bx;
    public UILabel[] itemNumLabel;
    public UISprite additionCoinSprite;
    public UILabel additionCoinLabel;
    public UISprite additionScoreSprite;
    public UILabel additionScoreLabel;

    public GameObject ResBtns;
    public GameObject restartBtn;
	public GameObject canNotResBtn;

    /// <summary>
    /// The position of each ID in this array is its picture number: GetAwardPicId returns that
    /// position, and GetItems looks up the child named "Item" plus that number, so ItemID.Key at
    /// position 3 shows "Item3".
    /// </summary>
    private ItemID[] allAwardItemID = new ItemID[]{ItemID.DebrisRandom,ItemID.Coin,ItemID.MagicWeapon,ItemID.Key,ItemID.Debris1,ItemID.Debris2,ItemID.Debris3,
        ItemID.Debris4,ItemID.Debris5,ItemID.Debris6,ItemID.Debris7,ItemID.Debris8,ItemID.Debris9,ItemID.ToyCard,ItemID.SkillCardRandom,ItemID.WeaponCardRandom};

    /// <summary>
    /// Holds one item id for each of the three award slots; RestRewardPic zeroes it and GetItems
    /// fills it.
    /// </summary>
    private int[] ItemIDS = new int[3];

    public int boxNum = 1;

    private int randomCardNum;

	public AnimationClip anim;

    void OnEnable()
    {
        int year = GameDataManager.getVali(G_DataType.CURRENTTIME_YEAR);
        // At 30 or above, both restart buttons are hidden and canNotResBtn is shown; below 30 it
        // is the other way round.
        if (year >= 30)
        {
            ResBtns.SetActive(false);
            restartBtn.SetActive(false);
			canNotResBtn.SetActive(true);
        }
        else
        {
            ResBtns.SetActive(true);
            restartBtn.SetActive(true);
			canNotResBtn.SetActive(false);
        }
        
        // The labels show totals that include the additions; the separate add values below only
        // drive the "+N" badges.
        finalCoin.text = "" + LTUIInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.Coin);
        finalDebris.text = "" + LTUIInterface.instance.GetPlayerDebris();
        finaltTimes.text = LTUIInterface.instance.GetPlayerRunTime();
        finalScore.text = "" + LTUIInterface.instance.GetPlayerRunScoreWithAdd();
        int coinAdd = LTUIInterface.instance.GetPlayerSingleRoundCurrencyAdd(ItemID.Coin);
        if (coinAdd > 0)
        {
            additionCoinLabel.text = "+" + coinAdd;
            additionCoinSprite.gameObject.SetActive(true);
            // The badge is 40 pixels wider than its label, so a label 60 wide gives a sprite 100
            // wide.
            additionCoinSprite.width = additionCoinLabel.width + 40;
        }
        else
        {
            additionCoinLabel.text = "";
            additionCoinSprite.gameObject.SetActive(false);
        }
        int scoreAdd = LTUIInterface.instance.GetPlayerRunScoreAdd();
        if (scoreAdd > 0)
        {
            additionScoreLabel.text = "+" + scoreAdd;
            additionScoreSprite.gameObject.SetActive(true);
            additionScoreSprite.width = additionScoreLabel.width + 40;
        }
        else
        {
            additionScoreLabel.text = "";
            additionScoreSprite.gameObject.SetActive(false);
        }

        // The ranking receives the same boosted score that the label shows.
        RankManager.instance.HandlePlayerScoreOnGameOver(LTUIInterface.instance.GetPlayerRunScoreWithAdd());

        // Every count label stays hidden until playAnim reveals them after the tweens finish.
        for(int i=0;i<itemNumLabel.Length;i++)
        {
            itemNumLabel[i].gameObject.SetActive(false);
        }

        Item item = ItemManager.instance.GetItem(ItemID.ToyCard);
        // Slot 2 starts at zero toy cards; GetItems overwrites this text only when slot 2 holds an
        // item, because its empty-slot branch skips index 2.
        itemNumLabel[2].gameObject.SetActive(true);
        itemNumLabel[2].text = "玩具卡片x0";

        // Clears the previous round's pictures and ids before the box is opened and new ones are
        // filled in.
        RestRewardPic();

        continueLabel.text = "";
        continueLabel2.text = "";
        continueSprite.SetActive(false);

        ItemDropMgr.instance.OpenTresureBox(this);
    }
    private void UpdateContinueText()
    {
        randomCardNum = GameDataManager.getVali(G_DataType.RANDOMCARD_NUM);
        // A stored value of zero or less falls back to a threshold of 10.
        if (randomCardNum <= 0)
            randomCardNum = 10;
        if (LTUIInterface.instance.GetItemTotalCount() >= randomCardNum)
        {
            continueLabel.text = "";
            continueLabel2.text = "继续游戏有几率获得更多卡片!";
            continueSprite.SetActive(false);
        }
        else
        {
            int currentDis = (int)DynamicData.RunDistance;
            // A target behind the current distance, including the -1 set by ResetGameData, is
            // moved forward; at 500 m with a next distance of 300, the target becomes 800 and the
            // label reads 300.
            if (LTUIInterface.instance.AcquriedToyCardDistance < currentDis)
            {
                LTUIInterface.instance.AcquriedToyCardDistance = currentDis + LTUIInterface.instance.GetNextCardDistance();
            }

            continueLabel.text = "" + (LTUIInterface.instance.AcquriedToyCardDistance - currentDis) + "米后获得卡片,";
            continueLabel2.text = "";
            continueSprite.SetActive(true);
        }
    }
    private void SendPlayLog()
    {
        // Stores this run's score as the last game points before the play log is sent.
        GameDataManager.setVal(G_DataType.LASTGAMEPOINTS, LTUIInterface.instance.GetPlayerRunScoreWithAdd());
        AldeniaManager.instance.logSender.sendPlayLog();
    }
    private void RestRewardPic()
    {
        for(int i=0;i<allAwards.Length;i++)
        {
            for(int j=0;j<allAwards[i].transform.childCount;j++)
            {
                // Each picture is returned to the local origin and hidden, so playAnim always
                // starts it from the centre.
                allAwards[i].transform.GetChild(j).transform.localPosition=Vector3.zero;
                allAwards[i].transform.GetChild(j).transform.gameObject.SetActive(false); 
            }
        }
        for(int i=0;i<ItemIDS.Length;i++)
        {
            ItemIDS[i]=0;
        }
    }
    public void SendCardToServer()
    {
    }
    public void OnItemClick(GameObject obj)
    {
        // Relies on the clicked object being named "0", "1" or "2"; int.Parse throws on any other
        // name.
        int index = int.Parse(obj.name);
        if (index == 2)
        {
            UIManager.instance.ShowPanel("ToyExchangePanel", 0);
            return;
        }
        // Slots other than 2 open the exchange panel only when their stored id is 51 or more.
        if (ItemIDS[index] >= 51)
            showExchange();
    }
    public void GetItems(Item[] itemArr)
    {
        int debrisAmount = GameDataManager.getVali(G_DataType.CURRENTTIME_YEAR);
        if (debrisAmount>0)   
        {
            itemArr[2] = LTUIInterface.instance.acquriedToyCard;
        }
        // Sized for three slots, matching allAwards, itemNumLabel and ItemIDS, so itemArr must
        // have no more than three entries.
        awardPicLists = new GameObject[3]; 
        List<Item> items=new List<Item>();
        for (int i = 0; i < itemArr.Length; i++)
        {
            Item a = itemArr[i];
            if (a != null)
            {
                items.Add(a);
                itemNumLabel[i].text = a.name + "x" + a.Count;
                ItemIDS[i] = a.itemId;
                awardPicLists[i] = allAwards[i].transform.Find("Item" + GetAwardPicId(a)).gameObject;
              
                // Each item goes into the inventory at once, before any animation plays.
                ItemManager.instance.AddItem(a.itemId, a.Count);
            }
            else
            {
                // Empty slots show the "Item0" picture.
                awardPicLists[i] = allAwards[i].transform.Find("Item0").gameObject;
                if (i != 2)
                    itemNumLabel[i].text = "";
            }
        }
        // The collect log is sent only when at least one item was dropped.
        if (items.Count > 0)
        {
            //发送
            AldeniaManager.instance.logSender.SendCollectInfo(items, 11);
        }
        LTUIInterface.instance.acquriedToyCard = null;
        // The chest must exist before playAnim starts, because the coroutine reads bx straight
        // away.
        showBaoxiang();
        StartCoroutine("playAnim");
        UpdateContinueText();
    }
    private int GetAwardPicId(Item item)
    {
        // A linear search; any id that is not in the list falls back to picture 0.
        for (int i = 0; i < allAwardItemID.Length; i++)
        {
            if ((int)allAwardItemID[i] == item.itemId)
            {
                return i;
            }
        }
        return 0;
    }
    public void AddReward()
    {
        // Adds the round's coins, bonus included, to the inventory.
        ItemManager.instance.AddItem((int)ItemID.Coin, LTUIInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.Coin));
    }
    public void OnClose()
    {
        OnRestart();
    }
    public void OnResurrection()
    {
        LTUIInterface.instance.PayPlayerResurrection(PayPos.ResurrectionRound);
    }

    public void OnRestart()
    {
                //重玩
        
        AddReward();
        // Order matters: coins are granted first, then the score is logged, then the card distance
        // is reset before the panel is hidden.
        SendPlayLog();
        ResetGameData();

        UIManager.instance.HidePanel("GameOverPanel", false);
        if (LTUIInterface.instance.gameModel == GameModel.无尽模式)
            UIDailyRewardPanel.Show(OpenDailyRewardFrom.EndlessMode, GameDataManager.getVali(G_DataType.NEW_MONSTER_COUNT, false));
		else LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
    }

    private void ResetGameData()
    {
        // -1 makes the next UpdateContinueText work out a new target from the current distance.
        LTUIInterface.instance.AcquriedToyCardDistance = -1;
    }

    private void OnMenuLoaded()
    {
        Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel", false);
        // After the menu loads, the panel is hidden again and the object named "Start" is told to
        // run ZoomIn.
        GameObject.Find("Start").SendMessage("ZoomIn");
    }

    public void showRank()
    {
        SDKManager.instance.sdkInstance.ShowRank("RankPanel");
    }
    
    public void showExchange()
    {
        UIManager.instance.ShowPanel("ToyExchangePanel", 2000);
    }
    /// <summary>
    /// 显示宝箱模型
    /// </summary>
    private void showBaoxiang()
    {
        mask.SetActive(true);
        // Destroys any earlier chest so that only one model exists at a time.
        if (bx)
            Destroy(bx);
        bx=GetBaoxiangModel();
        bx.transform.parent=gameObject.transform.Find("Baoxiang");
        bx.transform.localPosition = Vector3.zero;
        bx.transform.localRotation = Quaternion.identity;
        bx.transform.localScale = Vector3.one;


        // Grows the chest from scale 1 to 1.5 over half a second.
        TweenScale.Begin(bx, 0.5f, Vector3.one * 1.5f);
        Renderer[] renderers=bx.GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            // Moves every renderer of the model onto the layer named "UI".
            r.gameObject.layer=LayerMask.NameToLayer("UI");
        }
    }
    IEnumerator playAnim()
    {
        bx.GetComponent<Animation>().Play(anim.name);
        // Plays the clip named by anim, but waits for the length of the "Take 001" state.
        yield return new WaitForSeconds(bx.GetComponent<Animation>()["Take 001"].length);
        for (int i = 0; i < awardPicLists.Length; i++)
        {
            awardPicLists[i].SetActive(true);
            // The pictures start small at the centre with a fixed rotation; slot 2 then grows to
            // 18.5 and the other slots to 13.95405.
            awardPicLists[i].transform.localScale = Vector3.one * 0.1f;
            awardPicLists[i].transform.localPosition = Vector3.zero;
            awardPicLists[i].transform.localRotation = Quaternion.Euler(new Vector3(90, -179.82f, 0));
        }
        for (int i = 0; i < awardPicLists.Length; i++)
        {
            TweenPosition.Begin(awardPicLists[i], 0.5f, awardTargetPos[i].localPosition);
            if(i == 2)
                TweenScale.Begin(awardPicLists[i], 0.5f, Vector3.one * 18.5f);
            else
                TweenScale.Begin(awardPicLists[i], 0.5f, Vector3.one * 13.95405f);
        }
        // This wait matches the 0.5 second tweens, so the labels appear only when the pictures
        // arrive.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < itemNumLabel.Length; i++)
        {
            itemNumLabel[i].gameObject.SetActive(true);
        }

        // Once the reveal is done, the chest is removed and the mask is cleared.
        Destroy(bx);
        mask.SetActive(false);
    }
    public GameObject GetBaoxiangModel()
    {
        return Instantiate(baoxiangObject);
    }
    /// <summary>
    /// 碎片类型和碎片数量
    /// </summary>
	public int getDebrisById(int index)
    {
        // Random.Range with integers excludes the upper bound, so the result is from 0 to 9.
        int num = Random.Range(0, 10);
        Debug.Log(num);
        return num;
    }
}
