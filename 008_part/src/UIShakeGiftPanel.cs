/*
 * A panel where a shake of the device, once the start button is pressed, shows a gift through
 * UIShowGiftPanel. Each gift raises ShakeGiftManage's score and spends one available shake. With
 * none left, a five-minute countdown runs from LastShakeTime and then restores three shakes. Shake
 * detection stays off while a gift panel or the exchange panel is open, and a coroutine plays a
 * sound every soundInterval seconds until OnClose stops it.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIShakeGiftPanel : MonoBehaviour {
	const string Name = "UIShakeGiftPanel";
	static UIShakeGiftPanel instance;

	public float soundInterval = 10f;
        
    public SkeletonAnimation SantaAni;
	public UILabel TipsBottom;
	public UILabel ScoreLabel;
	public UILabel BtnName;
	public TweenRotation ShakeIcon;
	public UIButton ShakeBtn;
	public UILabel LabStart;

	enum btnClickType{
		Start,None
	}
	/// <summary>
	/// Start until the start button is first pressed, then None so further presses do nothing.
	/// </summary>
	btnClickType clickFlag;
	void Awake()
	{
		instance = this;
	}

	DateTime beginTime;
	/// <summary>
	/// Cooldown length in milliseconds: 5 × 60 × 1000 = 300000.
	/// </summary>
	const int CycleTime = 5 * 60 * 1000;
	int remainTime;
	bool startElapse = false;

	float old_y = 0f;
	float new_y = 0f;
	float d_y = 0f;

	bool isShake = false;
	bool showGiftEnd = false;

	bool isStart = false;

	void Update(){
		if (startElapse) {
			timeCount ();
		}
		if(isStart)
		{
			new_y = Input.acceleration.y;
			d_y = new_y - old_y;
			old_y = new_y;
			// A rise of more than 0.8 in y between two consecutive frames counts as a shake.
			if(d_y> 0.8f)
			{
                Handheld.Vibrate();
                isShake = true;
			}
			if(isShake && showGiftEnd)
			{
				isShake = false;
				// Clearing isStart stops detection until showCallback turns it back on.
				isStart = false;
				showGiftEnd = false;
				ShakeIcon.gameObject.SetActive(false);
                showGift();

			}
		}
	}

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    void initPage()
    {
        // The coroutine is started by name so OnClose can stop it with the same string.
        StartCoroutine("playSound");
        isStart = false;
        isShake = false;
        showGiftEnd = true;

        ScoreLabel.text = ShakeGiftManage.instance.ShakeScore.ToString();
		int count = ShakeGiftManage.instance.AvailabelCount;
		// Time since the last shake; it matters only when no shakes remain.
		TimeSpan tt = DateTime.Now - ShakeGiftManage.instance.LastShakeTime;
		long dStamp = (long)tt.TotalMilliseconds;

		if( count>0){
			ShakeBtn.isEnabled = true;
			BtnName.gameObject.SetActive (false);
			LabStart.gameObject.SetActive (true);
			clickFlag = btnClickType.Start;
			startElapse = false;
			TipsBottom.text = "快来摇出你们的礼物吧！";
		}
		else{
			// The cooldown has already passed, so the count refills to three with no countdown.
			if( dStamp >CycleTime ){
				ShakeBtn.isEnabled = true;
				BtnName.gameObject.SetActive (false);
				LabStart.gameObject.SetActive (true);
				clickFlag = btnClickType.Start;
				startElapse = false;
				ShakeGiftManage.instance.AvailabelCount = 3;
				TipsBottom.text = "快来摇出你们的礼物吧！";
			}
			else{
				ShakeBtn.isEnabled = false;
				// The countdown runs from the stored last-shake time, so reopening the panel
				// resumes it.
				beginTime = ShakeGiftManage.instance.LastShakeTime;
				startElapse = true;
				TipsBottom.text = "圣诞老人累了,过会再来看看吧！";
			}
		}
    }

	void timeCount(){
		TimeSpan tt = DateTime.Now - beginTime;
		int dStamp = (int)tt.TotalMilliseconds;
		// A negative elapsed time, or one past the cycle, moves the start of the countdown to now.
		if (dStamp < 0 || dStamp > CycleTime) {
			beginTime = DateTime.Now;
		}
		remainTime = CycleTime - dStamp;
		if (remainTime <= 0) {
			startElapse = false;
			remainTime = CycleTime;
			ShakeGiftManage.instance.LastShakeTime = DateTime.Now;
			ShakeGiftManage.instance.AvailabelCount = 3;
			clickFlag = btnClickType.Start;
			BtnName.gameObject.SetActive (false);
			LabStart.gameObject.SetActive (true);
			ShakeIcon.gameObject.SetActive (false);
			ShakeBtn.isEnabled = true;
			TipsBottom.text = "快来摇出你们的礼物吧！";
		} else {
			int h = 0;
			// Hours always show as 00; e.g. 125000 ms left displays 00:02:05.
			int m = (remainTime / (1000*60))%60;
			int s = (remainTime / 1000)%60;
			LabStart.gameObject.SetActive (false);
			BtnName.gameObject.SetActive (true);
			BtnName.text = h.ToString("D2")+":"+m.ToString("D2")+":"+s.ToString("D2");
		}
	}

	void showGift()
    {
        ShakeGiftConfig config = ShakeGiftManage.instance.GetShakeGift();
        UIShowGiftPanel.Show(config, showCallback);
        // The gift item is credited inside UIShowGiftPanel.Show; here only the score and remaining
        // count change.
        ShakeGiftManage.instance.ShakeScore++;
        ShakeGiftManage.instance.AvailabelCount--;

    }

    /// <summary>
    /// UIShowGiftPanel passes true on confirm and false on a plain close, and both are handled
    /// alike.
    /// </summary>
    void showCallback(bool result)
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "摇礼物界面", "摇礼物成功", "");
        showGiftEnd = true;
        ScoreLabel.text = ShakeGiftManage.instance.ShakeScore.ToString();
        if (ShakeGiftManage.instance.AvailabelCount <= 0)
        {
			// The last shake is used up, so the cooldown starts from now.
			ShakeGiftManage.instance.LastShakeTime = DateTime.Now;
			ShakeIcon.gameObject.SetActive (false);
			ShakeBtn.isEnabled = false;
			beginTime = DateTime.Now;
			startElapse = true;
			TipsBottom.text = "圣诞老人累了,过会再来看看吧！";
        }
        else
        {
			isStart = true;
			LabStart.gameObject.SetActive (false);
			BtnName.gameObject.SetActive (true);
			BtnName.text = "剩余次数("+ShakeGiftManage.instance.AvailabelCount + ")";
			ShakeBtn.isEnabled = true;
			startElapse = false;
			ShakeIcon.ResetToBeginning ();
			ShakeIcon.gameObject.SetActive (true);
            TipsBottom.text = "快来摇出你们的礼物吧！";
        }
    }


    IEnumerator playSound()
    {
        while (true)
        {
            MusicManager.instance.PlayChristmasSound();
            yield return new WaitForSeconds(soundInterval);
        }
    }
    

    public void OnClose()
    {
        MusicManager.instance.StopChrismasSound();
        StopCoroutine("playSound");
        ShakeIcon.gameObject.SetActive(false);
        Hide();
    }
    public void OnOpenExchange()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "摇礼物界面", "积分兑换按钮", "");
        // Shake detection pauses while the exchange panel is open.
        isStart = false;
        UIExchangeScorePanel.Show(closeExchange, 150);
    }

    void closeExchange()
    {
        // Detection resumes only if the start button was already pressed and shakes remain.
        if (ShakeGiftManage.instance.AvailabelCount > 0 && clickFlag == btnClickType.None)
        {
            isStart = true;
        }
        ScoreLabel.text = ShakeGiftManage.instance.ShakeScore.ToString();
    }
	public void OnStartClick(){
		switch (clickFlag) {
		case btnClickType.Start:
			ShakeIcon.ResetToBeginning ();
			ShakeIcon.gameObject.SetActive (true);
			LabStart.gameObject.SetActive (false);
			BtnName.gameObject.SetActive (true);
			BtnName.text = "剩余次数("+ShakeGiftManage.instance.AvailabelCount + ")";
			clickFlag = btnClickType.None;
			isStart = true;
			break;
		case btnClickType.None:
			break;
		}
	}
}
