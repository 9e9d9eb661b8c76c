using UnityEngine;
using System;

public class ElectricBuyUI : MonoBehaviour {

    public const string Name = "ElectricChipBuyPanel";

    public UILabel desLabel;
    public UIPayLabel priceLabel;
    public GameObject chooseObj1;
    public GameObject chooseObj2;
    public UISprite lackItem;
    public GameObject BtnGoToLevel;

    private int priceId;
    private int lackNum;

    public static ElectricBuyUI instance;
    int buyNum = 160;
    Action mOnCloseEvt;

    void Awake() {
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);

    }

    void OnDestroy() {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnItemCountChange(object sender, GameEvent evt) {
        if (gameObject.activeSelf) {
            RefreshDesLabel();
        }
    }

    void OnEnable() {
        RefreshPage();
        RefreshDesLabel();
    }

    public void ChooseChipOne() {
        buyNum = 60;
        RefreshPage();
    }

    public void ChooseChipFifteen() {
        buyNum = 160;
        RefreshPage();
    }

    public void RefreshPage() {
        BtnGoToLevel.SetActive(LTUIInterface.instance.EnterElectriyBuyUIFromGame == false);
        chooseObj1.SetActive(buyNum == 60);
        chooseObj2.SetActive(buyNum == 160);
        priceId = ItemManager.instance.GetItem(1404).price;
        if (buyNum == 160) {
            priceId++;
        }
        priceLabel.needShowCurrency = true;
        priceLabel.BindData(PayConfigManager.getPayConfig(priceId));
        priceLabel.gameObject.SetActive(true);
        RefreshLackItemSprite();
    }

    void RefreshLackItemSprite() {
        int startId = 1400;
        Item item;
        for (int i = 0; i < 5; i++) {
            item = ItemManager.instance.GetItem(startId+i);
            if (item.Count <= 0) {
                lackItem.spriteName = item.spriteName;
                lackItem.MakePixelPerfect();
                return;
            }
        }
    }

    void RefreshDesLabel() {
        int lackCount = ElectricManager.instance.ElectricRewardLackCount();
        if (lackCount <= 0) {
            Item item = ItemManager.instance.GetItem(1404);
            desLabel.text = "当前芯片数" + item.Count + "，可补齐元件";
            return;
        }
        desLabel.text = "还缺" + lackCount + "个芯片可补齐元件";
    }

    public void OnBuyClick() {
        PayTools.BuyItem(1404, priceId, buyNum, PayPos.充电元件开箱Buy, BuyResult);
    }

    private void BuyResult(bool result)
    {
        if(result)
        {
            OnClose();
        }
    }

    public void OnClose() {
        UIManager.instance.HidePanel(Name, false);
        if (mOnCloseEvt != null) {
            mOnCloseEvt();
        }
    }

    public static void Show(Action OnCloseEvt) {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.mOnCloseEvt = OnCloseEvt;
    }

    public void GoToLvelModel() {
        OnClose();
        UIManager.instance.HidePanel(ElectricLotteryPanel.Name, false);
        if (UIManager.instance.GetPanel("UIRoleWeaponPanel") != null) {
            UIRoleWeaponPanel.Hide();
        }

        GameObject go = UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name);
        if (go == null || go.activeSelf == false) {
            GameObject delayBtn = new GameObject();
            delayBtn.name = "PlayButton2";
            RolesUI.instance.OnStartGameClick(delayBtn);
            return;
        }
    }

}
