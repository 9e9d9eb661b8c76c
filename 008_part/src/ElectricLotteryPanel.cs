using UnityEngine;
using System;

public class ElectricLotteryPanel : MonoBehaviour {

    public const string Name = "ElectricityLotteryPanel";
    public ElectricCountItem[] electrics;

    public ElectricCountItem chipCountItem;
    public UILabel chipCount;
    public UILabel diamondCount;

    public ElectricAniItem[] rewardsAni;

    public GameObject rewardPanel;
    public TweenRotation rotateAni;
    public TweenScale scaleAni;
    public TweenAlpha spriteAni;
    public UISprite rewardIcon;
    public UILabel countLabel;
    public GameObject closeRewardBtn;
    public UILabel tipLabel;

    public UILabel rewardInformatinLabel;
    public TweenPosition rewardInformatinTP;
    public GameObject infoObj;

    public GameObject effect;

    private bool isMakeEle = false;
    private bool isShowInfo = false;
    private bool isShowLackElectric = false;

    void Awake() {
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy() {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void Update() {
        if ((int)Time.time % 10 == 0 && isShowInfo == false) {
            isShowInfo = true;
            ShowRewardInformation();
        } else if ((int)Time.time % 10 != 0) {
            isShowInfo = false;
        }
    }

    void OnEnable() {
        RefreshPage();
        isMakeEle = false;
        infoObj.SetActive(false);
    }

    public void RefreshPage() {
        for (int i = 0; i < electrics.Length; i++) {
            electrics[i].Init();
        }
        chipCount.text = "" + ItemManager.instance.GetItem(1404).Count;
        diamondCount.text = "" + ItemManager.instance.GetItem(ItemID.GOLD).Count;
        rewardPanel.SetActive(false);
        spriteAni.gameObject.SetActive(false);
    }

    public void ShowRewardInformation() {
        int rad = UnityEngine.Random.Range(0, 2);
        if (rad == 0) {
            infoObj.SetActive(false);
        } else {
            infoObj.SetActive(true);
            rewardInformatinLabel.text = ElectricManager.instance.GetRewardInformation();
            rewardInformatinTP.ResetToBeginning();
            rewardInformatinTP.PlayForward();
        }
    }

    public void HideInfoObj() {
        infoObj.SetActive(false);
    }

    void OnItemCountChange(object sender, GameEvent evt) {
        if (gameObject.activeSelf) {
            RefreshPage();
        }
    }

    public void ShowStorePanel() {
        UIManager.instance.ShowPanel("StorePanel", UIManager.instance.GetTopPanelZ() + 900);
    }

    public void OnGetRewardClick() {
        if (isMakeEle)
            return;
        isMakeEle = true;
        if (ElectricManager.instance.ElectricRewardLackCount() <= 0) {
            CallBack_Void cb;
            for (int i = 0; i < electrics.Length; i++) {
                if (i == 0)
                    cb=GetRewardAfterAni;
                else cb = null;
                if (ItemManager.instance.GetItem(i + 1400).Count > 0) {
                    electrics[i].ShowCostAni(cb);

                } else {
                    if (!isShowLackElectric) {
                        isShowLackElectric = true;
                        chipCountItem.ShowCostAni(cb);
                    }
                }
            }
        } else {
            if(effect != null) effect.SetActive(false);
            ElectricBuyUI.Show(delegate() {
                if (effect != null) {
                    effect.SetActive(true);
                }
            });
            isMakeEle = false;
        }
    }

    public void HideRewardPanel() {
        rewardPanel.SetActive(false);
        spriteAni.gameObject.SetActive(false);
    }

    public void ShowCloseRewardBtn() {
        closeRewardBtn.SetActive(true);
    }

    public void OnClose() {
        UIManager.instance.HidePanel(Name, false);
    }

    private void GetRewardAfterAni() {
        isShowLackElectric = false;
        //日志 组装奥特蛋 点击组装按钮
        AldeniaManager.instance.logSender.SendPageLog(false, "组装奥特蛋页面", "开始组装按钮", "");
        for (int i = 0; i < 4; i++) {
            int itemId = i + 1400;
            if (ItemManager.instance.GetItem(itemId).Count > 0) {
                ItemManager.instance.UseItem(itemId, 1);
            } else {
                ItemManager.instance.UseItem(1404, 5);
            }
        }
        HideRewardList();
        ShowRewardAni();
    }

    private void HideRewardList() {
        foreach (ElectricAniItem item in rewardsAni) {
            item.GoAway();
        }
    }

    private void ShowRewardAni() {
        Item e = ElectricManager.instance.GetRewardItem();
        ItemManager.instance.AddItem(e.itemId, e.Count);
        tipLabel.text = "恭喜你获得" + e.name + "x" + e.Count;

        rewardPanel.SetActive(true);
        spriteAni.gameObject.SetActive(true);
        rewardIcon.spriteName = e.spriteName;
        rewardIcon.MakePixelPerfect();
        int heigh = (int)(rewardIcon.height / (float)rewardIcon.width * 100);
        rewardIcon.SetDimensions(100, heigh);
        countLabel.text = "x" + e.Count;

        scaleAni.ResetToBeginning();
        scaleAni.PlayForward();
        rotateAni.ResetToBeginning();
        rotateAni.PlayForward();
        spriteAni.ResetToBeginning();
        spriteAni.PlayForward();

        isMakeEle = false;
    }

    public void ShowElectricBuyPanel() {
        if (effect != null) effect.SetActive(false);
        ElectricBuyUI.Show(delegate() {
            if (effect != null) {
                effect.SetActive(true);
            }
        });
    }

    public void ShowStoreUI() {
        UIManager.instance.ShowPanel("StorePanel", UIManager.instance.GetTopPanelZ() + 900);
    }

	[ContextMenu("测试增加数量")]
	public void AddAllElectric() {
		for (int i = 0; i < 5; i++) {
			int itemId = 1400+i;
			ItemManager.instance.AddItem(itemId, 1);
		}
	}

}
