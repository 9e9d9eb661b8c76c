/*
 * Shows a loading screen. A coroutine waits `delay` seconds, then loads scene 1 asynchronously,
 * while Update copies the operation's progress into the slider and label. When loading finishes,
 * OnGameLoaded picks the next UI and this object destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LoadingGameUI : MonoBehaviour
{
	public UISlider slider;
	public UILabel text;
	public UIPanel panel;
	public float delay = 1;

	AsyncOperation async;
    private float uptime = 0;

    public UITexture BgTexture;
    void Awake()
    {
        Debug.LogError("BgTexture.drawingDimensions.x==" + BgTexture.width + "Screen.width:" + Screen.width);
    }

	void Start ()
	{
        uptime = 0;
        DevieceLogManager.instance.SendEnterGameStep();
		StartCoroutine (loadScene ());
	}

	/// <summary>
	/// Destroy runs only after OnGameLoaded, so the loading UI remains until the next UI has been
	/// chosen.
	/// </summary>
	IEnumerator loadScene ()
	{
        DevieceLogManager.instance.SendLoadingStart();
        Debug.Log("PETID IS" + GameDataManager.getVali(G_DataType.PetID, -1));
		yield return new WaitForSeconds (delay);
        async = Application.LoadLevelAsync(1);
		Debug.LogError ("加载1");
		yield return async;
        OnGameLoaded();

		Destroy (gameObject);
	}

	/// <summary>
	/// The CG-start flag chooses between showing MainUI and entering level mode via the Start
	/// object's ZoomIn.
	/// </summary>
	void OnGameLoaded ()
	{
        Debug.LogError("游戏加载结束！");
        DevieceLogManager.instance.SendLoadingFinish();
        if (LTUIInterface.instance.IsCgStartPlay)
        {
            if (PaymentManager.instance.paymentSdk.isCUCard() || AldeniaManager.instance.aldeniaSDK.IsCU())
            {

                CUUserPanel.Show();
            }
            MainUI.Show();
        }
        else
        {
            GameDataManager.setVal(G_DataType.ShareCounts, 2);
            LTUIInterface.instance.gameModel = GameModel.LevelModel;
            GameObject.Find("Start").SendMessage("ZoomIn");
        }
        MusicManager.instance.PlaySlogen();
	}

    /// <summary>
    /// Reads the stored value as day_count_flag. It returns true when the day differs from today's
    /// day of month or the flag is 0, so stored day 5 read on the 6th gives true.
    /// </summary>
    private bool ShowLoginDay()
    {
        string times = PlayerPrefs.GetString("loginDay", MD5Code.Encode("-1_0_0"));
        
        string[] ss = MD5Code.Decode(times).Split('_');
        if(ss != null && ss.Length == 3)
        {
            int day = int.Parse(ss[0]);
            int count = int.Parse(ss[1]);
            int openMain = int.Parse(ss[2]);

            DateTime now = DateTime.Now;


            if (day != now.Day)
            {
                return true;
            }
            else
            {
                if(openMain == 0)
                    return true;
                return false;
            }
        } 

        return false;
    }

	void Update()
	{
        // async stays null until the delay ends, so no progress is shown before then.
        if (async == null) return;
        uptime += Time.deltaTime * 0.1f;
        SetProgress(async.progress);
	}

	/// <summary>
	/// A p of 0.9 shows 90%; the cast truncates.
	/// </summary>
	public void SetProgress (float p)
	{
		slider.value = p;
		text.text = "加载中。。。 " + (int)(p * 100) + "%";
	}
}
