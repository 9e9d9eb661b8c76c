using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CardChooseUI : MonoBehaviour {

    public const string Name = "CardChoosePanel";

    List<int> showItems = new List<int>();//只有展示过的卡片才能计算在内

    List<int> getItems = new List<int>();//领取过的卡片索引

    public List<CardItemUI> cards;

    public GameObject GetAllBtn;

    public static CardChooseUI instance;

    private CardItemUI card;

    void Awake() {
        instance = this;
    }

    void OnEnable() {
        CardManager.Initilize();
        Refresh();
    }

    private void Refresh() {
        getItems.Clear();
        showItems.Clear();
        GetAllBtn.gameObject.SetActive(false);
        int n = cards.Count;
        for (int i = 0; i < n; i++) {
            CardItemUI card = cards[i];
            card.bindIndex = i;
            card.Reset();
        }
    }

    public void OnClickItem(CardItemUI card) {
        this.card = card;
        CardItem item = CardManager.GetRandomCard();
        card.Bind(item, true);
        if (!showItems.Contains(item.id)) {
            showItems.Add(item.id);
        }


        if (!card.isVipItem) {
            List<CardItem> items = CardManager.GetRandomCard(cards.Count - showItems.Count, showItems);
            int n = cards.Count;
            int j = 0;
            for (int i = 0; i < n; i++) {
                CardItemUI c = cards[i];
                if (c == card)
                    continue;
                if (c.isShowContent)
                    continue;
                CardItem cardItem = items[j++];
                c.Bind(cardItem, true);
            }
        }

        card.Show(AfterShowClickItem,1f);

        card.ShowCradParticle();
    }

    void AfterShowClickItem(bool result) {
        if (!showItems.Contains(card.bindCard.id)) {
            showItems.Add(card.bindCard.id);
        }
        
        card.GiveReward(true);

        AldeniaManager.instance.logSender.SendCollectInfo(card.bindCard.item, 14); //翻转卡片

        if(!getItems.Contains(card.bindIndex))
            getItems.Add(card.bindIndex);
        
        if (card.isVipItem) {
            Debug.Log("it is vip card");
        } else {
            int n = cards.Count;
            for (int i = 0; i < n; i++) {
                cardItem = cards[i];
                if (cardItem != card) {
                    if (cardItem.isVipItem && !(VipManager.instance.getVipLevel() > 0))
                        continue;
                    Debug.Log("id is  " + i + cardItem.isVipItem.ToString());
                    cardItem.Show(AfterShowEveryCard,0);
                }
            }
            //显示一键领取按钮
            GetAllBtn.gameObject.SetActive(true);
        }
    }

    CardItemUI cardItem;
    void AfterShowEveryCard(bool result) {
        if (cardItem.isVipItem && !(VipManager.instance.getVipLevel() > 0))
            return;
        cardItem.ShowContent(false);
        if (!showItems.Contains(cardItem.bindCard.id)) {
            showItems.Add(cardItem.bindCard.id);
        }
    }

    public int collectionAllCost = 50; //设置所有卡片领取

    public void GetAllReward() {
        LogSender.SaveIntentPayInfo(PayReason.Item, 1013, -1, -1, PayPos.翻拍卡片Panel按钮一键领取, "");
        if (ItemManager.instance.UseItem(ItemID.MERIDIAN, collectionAllCost)) {
            int n = cards.Count;
            CardItemUI card;
            string desc = "";
            Item item;
            List<Item> Items = new List<Item>();
            for (int i = 0; i < n; i++) {
                card = cards[i];
                if (!getItems.Contains(card.bindIndex)) {
                    if (card.isVipItem && !(VipManager.instance.getVipLevel() > 0))
                        continue;
                    item = card.bindCard.item;
                    card.GiveReward(false);
                    card.ShowContent(true);
                    Items.Add(item);
                    desc += item.name + " x " + item.Count + "\n";
                }
            }
            if (Items.Count > 0) {
                AldeniaManager.instance.logSender.SendCollectInfo(Items, 14); //翻转卡片
            }
            if (!string.IsNullOrEmpty(desc))
                UIManager.instance.showAlertTip("获得" + desc);
            GetAllBtn.gameObject.SetActive(false);
            UIManager.instance.HidePanel(Name, false);
            
        } else {
            //购买灵元
            PaymentManager.instance.StartBuyItem(-1, 1, 70, OnBuyResult);
        }
    }

    void OnBuyResult(bool payOk, int id, int num) {
        if (payOk) {
            GetAllReward();
        }
    }

    #region 按钮响应

    public void OnClose() {
        UIManager.instance.HidePanel(Name, true);

    }

    #endregion
}
