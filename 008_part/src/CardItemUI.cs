using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class CardItemUI : MonoBehaviour {
    public GameObject rlBack;
    public GameObject rlContent;
    public GameObject rlFlag;
    public GameObject rlFlag2;
    public UISprite spLogo;
    public UILabel labNum;
    public UISprite spBg;
    public GameObject rlEffect;

    public bool isVipItem;

    public bool isShowContent = false;

    CardAnima anima;

    Item bindItem;

    public CardItem bindCard;

    public int bindIndex;

    VipManager VIPManager;

    TweenRotation ss = new TweenRotation();

    void Awake() {
    }

    public void Reset() {
        rlBack.SetActive(true);
        rlContent.SetActive(false);

        isShowContent = false;
        rlFlag2.SetActive(isVipItem);
        //显示为背面
        transform.localEulerAngles = Vector3.zero;
    }

    public void GiveReward(bool showTip) {

        ItemManager.instance.AddItem(bindItem.itemId, bindItem.Count);
        if (showTip) 
            UIManager.instance.showAlertTip("获得" + bindItem.name + " x " + bindItem.Count);
    }

    public void ShowCradParticle() {
        StartCoroutine("DelyShowParticle");
    }

    IEnumerator DelyShowParticle() {
        yield return new WaitForSeconds(0.2f);
        GameObject glow = Resources.Load("Particle/ui_fanpai") as GameObject;
        NGUITools.AddChild(spLogo.gameObject, glow);
        
        yield return new WaitForSeconds(0.2f);

        glow = Resources.Load("Particle/ui_fanpaiglow") as GameObject;
        NGUITools.AddChild(spLogo.gameObject, glow);

    }

    
    //显示具体物品
    public void ShowContent(bool isGet) {
        if (isVipItem)
            Debug.Log("vip show");
            rlBack.SetActive(false);
        rlContent.SetActive(true);

        rlFlag2.SetActive(isVipItem);

        isShowContent = true;
        if (isGet) {
            
        } else {
            
        }
    }

    public void Bind(CardItem card,bool showFlag) {
        bindCard = card;
        bindItem = card.item;
        spLogo.spriteName = bindItem.spriteName;
        spLogo.SetDimensions(80, 80);
        labNum.text = "x" + bindItem.Count;
    }

    /// <summary>
    /// 应该执行的顺序
    /// </summary>
    /// <param name="callback"></param>

    public void Show(CallBack_Void_B callback,float delay = 0) {
        Debug.Log("this begin show id is  " + bindIndex);
        onShowResult = callback;
        ss = GetComponent<TweenRotation>();
        ss.ResetToBeginning();
        ss.PlayForward();
    }

    public void OnRotateHalf() {
        if (isShowContent)
            return;
        Debug.Log(" rotate half");
        ShowContent(true);
        ss.SetOnFinished(OnRotateEnd);
        ss.PlayReverse();
    }

    void OnRotateEnd() {
        Debug.Log("rotate end");
        if (onShowResult != null)
            onShowResult(false);
    }

    private CallBack_Void_B onShowResult;

    public void Hide() {
    }

    #region 动画触发函数

    public void OnHalf(int times) {
        if (times == 1) { 
            if (onShowResult != null)
                onShowResult(false);

        } else if (times == 2) {
            if (onShowResult != null)
                onShowResult(true);
        }
        
    }

    public GameObject openParticle;

    #endregion

    public void OnClickCard() {
        VIPManager = VipManager.instance;
        if (isShowContent)
            return;
        if (isVipItem) {
            if (!(VIPManager.getVipLevel() > 0))
            {
                LogSender.SaveIntentPayInfo(PayReason.VIP, 803, VipManager.instance.getVipLevel() + 1,-1, PayPos.翻拍卡片Panel按钮VIP, "");
                PaymentManager.instance.StartBuyItem(-1, 803, VipManager.instance.getVipLevel() + 1, OnBuyVipResult);
                return;
            }
        }
        CardChooseUI.instance.OnClickItem(this);
    }

    void OnBuyVipResult(bool result,int parma1,int param2) {
        if (result) {
            VipManager.instance.levelUp();
            UIManager.instance.showAlertTip("");
            OnClickCard();
        } else {
            
        }
    }
}
