using UnityEngine;
using System;

public class ElectricAniItem : MonoBehaviour {
    public float maxTime = 2f;
    public float minTime = 1f;
    public float startScale = 0f;
    public TweenPosition tpAni;
    public UISprite iconSprite;
    private ElectricLotteryConfig reward;
    private bool isScaleChange = true;
    private bool hasSetDuration = false;

    void Update() {
        ChangeScale();
    }

    void OnEnable() {
        ChangeRewardMessage();
    }

    public void ChangeRewardMessage() {
        reward = ElectricManager.instance.GetRandomRewardItem();
        iconSprite.spriteName = reward.spriteName;
        iconSprite.SetMaxScale(110);
    }

    void ChangeScale() {
        if (!isScaleChange)
            return;

        float x = transform.localPosition.x;
        float y = transform.localPosition.y;

        float maxX = tpAni.to.x;
        float maxY = tpAni.to.y;

        float scale = (float)Math.Sqrt(x * x + y * y) / Mathf.Sqrt(maxX * maxX + maxY * maxY);

        if (scale <= .1f && hasSetDuration == false) {
            hasSetDuration = true;
            tpAni.duration = UnityEngine.Random.Range(minTime, maxTime);
            ChangeRewardMessage();
        } else if (scale > .1f) {
            hasSetDuration = false;
        }

        transform.localScale = Vector3.one * (scale * (1f - startScale) + startScale);

    }

    public void ShowRewardDes() {
        TipUI.Show("提示", reward.desrection, null);
    }

    public void GoAway() {
        this.gameObject.SetActive(false);
    }

    public void ShowAni() {
        this.gameObject.SetActive(true);
    }

}
