/*
 * Loading screen panel whose slider and percent label follow level loading. Show opens it and,
 * when entering a game, sends start and tracking logs with the selected role and the amount
 * charged. Each frame the shown value is the larger of a slow timer and the real load progress,
 * clamped to the range 0 to 1.
 */
using UnityEngine;

public class LoadGameSceneUI : MonoBehaviour
{			
	private const string Name = "LoadGameScenePanel";
	public UISlider slider;
	public UILabel text;
	public UILabel[] tipLabels;
	private float uptime;
	private float targetProgress;
	private float progress;
	

	public static void Show (bool isEnterGame) {		
		UIManager.instance.ShowPanel (Name, 0);
		
		//卡点日志
		if (isEnterGame) {
			AldeniaManager.instance.logSender.SendStartGameLog();
			int roleId = GameDataManager.getVali((G_DataType)ElementTypeList.SELECTED_ROLE, false);
			int moneyUsed = (int)PaymentManager.instance.getChargeCount();
			AldeniaManager.instance.logSender.SendTmpLog(roleId, moneyUsed, -1, null);
		}
	}
	
	public static void Hide () {		
		UIManager.instance.HidePanel (Name);
	}	
	
	void OnEnable () {
        SetProgress(0);
		progress = targetProgress = 0.0f; 
		for (int i = 0; i < tipLabels.Length; i++) {
			tipLabels[i].gameObject.SetActive(false);		
		}
		// The index is 0, 1 or 2, so tipLabels needs at least three entries.
		int index = Random.Range(0,3);
		tipLabels[index].gameObject.SetActive(true);		

	}
	
	// Use this for initialization
	void Start ()
	{
		uptime = 0;
	}
	// Update is called once per frame
	void Update ()
	{
		// Example: after 3 s the timer is 0.3, so with a real progress of 0.1 the bar shows 30%.
		targetProgress = Mathf.Clamp01(Mathf.Max(uptime, LTUIInterface.instance.GetLevelLoadProgress()));			
		
		// The timer rises by 0.1 per second and stops growing once it passes 0.8, leaving the rest
		// to the real progress.
		if (uptime < 0.8f) {
			uptime += Time.deltaTime * 0.1f;
		}
		
		progress = targetProgress;
		SetProgress (progress);
			
	}
	
	void OnDisable ()
	{	
		slider.value = 1;	
	}	
	
	public void SetProgress (float p) {
		slider.value = p;
		// The cast truncates, so 0.456 shows as 45%.
		text.text = "加载中。。。 " + (int)(p * 100) + "%";		
	}
}
