/*
 * Runs the first-play tutorial. Initialize reads saved data to decide whether the tutorial is on
 * and shows its panel. ShowTutorial displays a gesture prompt and opens input, and HandelInput
 * lets through only the swipe that matches it. While a prompt shows, Update slows game time; a
 * correct swipe hides the prompt and restores full speed. EndTutorial clears the flag in
 * PlayerPrefs and in game data.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	#region 单例/Unity API
	private static TutorialManager instance;
	
	public static TutorialManager Instance
	{
		get
		{
			// Found lazily in the scene; stays null if none exists.
			if (instance == null)
				instance = FindObjectOfType<TutorialManager>();
			return instance;
		}
	}

    public bool showTotorial = false;

	private bool isEnableInput = false;	
	public bool IsTutorial = false; //检查是否是第一次进入游戏(本地存储)
	private bool isShowUI = false;
	private TutorialUI tutorialUI = null;

	public float slowTime = 1.0f;
	#endregion
	#region 方法
	/// <summary>
	/// 初始化
	/// </summary>
	public void Initialize()
	{
        int isGuideNewer = GameDataManager.getVali(G_DataType.F_SAVE_GUIDE, false);
        // A saved guide value of -2 returns early, leaving IsTutorial and F_IS_TUTORIAL untouched.
        if (isGuideNewer == -2)
            return;
		IsTutorial = IsTutorialByPlayerPrefs;
		if(IsTutorial)
		{
			if(UIManager.instance != null)
				UIManager.instance.ShowPanel( "TutorialPanel",0 );
		}
		// Mirrors the flag into game data as 1 or 0.
		GameDataManager.setVal(G_DataType.F_IS_TUTORIAL, IsTutorial ? 1 : 0 );
	}

	/// <summary>
	/// 检查是第一次进入(使用本地存储)
	/// </summary>
	public bool IsTutorialByPlayerPrefs
	{
		get 
        {
            // Guide value -2 forces false; otherwise a never-written IsTutorial key defaults to 1,
            // meaning tutorial on.
            if (GameDataManager.getVali(G_DataType.F_SAVE_GUIDE, false) == -2)
                return false;
			else 
                return PlayerPrefs.GetInt("IsTutorial", 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("IsTutorial", value ? 1 : 0);
			// Flushes at once so the choice survives a quit.
			PlayerPrefs.Save ();
		}
	}

	public void Update()
	{
		if (isShowUI)
		{
			// Time.deltaTime is itself scaled by timeScale, so this is a decay: with slowTime 1,
			// timeScale falls from 1 to about 0.37 after one real second.
			Time.timeScale -= Time.deltaTime * slowTime;
			Time.timeScale = Mathf.Clamp01(Time.timeScale);
		}
	}

	#region 输入判断

	#region 检查是否输入正确
	/// <summary>
	/// 处理输入
	/// </summary>
	/// <param name="inputDir">Input dir.</param>
	public void HandelInput(ref SwipeDir inputDir)
	{
		if (isEnableInput)
		{
			// A matching swipe completes the prompt and is passed on; any other swipe, or any
			// swipe while input is closed, reaches the caller as None through the ref.
			if (((showGesture == Gesture.Left) && (inputDir == SwipeDir.Left)) || 
			    ((showGesture == Gesture.Right) && (inputDir == SwipeDir.Right)) || 
			    ((showGesture == Gesture.Up) && (inputDir == SwipeDir.Up)) || 
			    ((showGesture == Gesture.Down) && (inputDir == SwipeDir.Down)))
			{
				InputCorrect();
			}
			else
			{
				inputDir = SwipeDir.None;
			}
		}
		else 
		{
			inputDir = SwipeDir.None;
			return;
		}
	}

	/// <summary>
	/// 输入正确
	/// </summary>
	public void InputCorrect ()
	{
		// isShowUI is cleared before timeScale is reset; otherwise Update would keep lowering it.
		// tutorialUI must have been fetched by ShowTutorial first.
		isShowUI = false;
		tutorialUI.Hide();
		isEnableInput = false;
		Time.timeScale = 1.0f;
	}
	#endregion	
	#endregion

	#region 显示教学
	private Gesture showGesture = Gesture.Left;
	/// <summary>
	/// 显示教学操作提示
	/// </summary>
	public void ShowTutorial(Gesture gesture, GameObject clickTarget)
	{
		GetTutorialPanel();
		// 检查tutorialUI是否为空
		if(tutorialUI == null) 
			return;
		
		// Only left and right prompts play a sound.
		if(gesture == Gesture.Left)
		{
			MusicManager.instance.PlayerScrollLeft();
		}
		else if(gesture == Gesture.Right)
		{
			MusicManager.instance.PlayerScrollRight();
		}
		
		showGesture = gesture;

        tutorialUI.ShowWithDuration(showGesture, clickTarget, 2.0f);
        isShowUI = true;
        isEnableInput = true;
        // Restarts from full speed so each prompt's slowdown begins at 1.
        Time.timeScale = 1.0f;
    }

	/// <summary>
	/// 显示教学提示
	/// </summary>
	public void ShowTutorialTip(string tipString, float time = 2.0f)
	{
		GetTutorialPanel();
		if(tutorialUI != null)
			tutorialUI.ShowTip(tipString , time);
	}

	private void GetTutorialPanel()
	{
		// Looks the panel up once and caches its TutorialUI; each failure is logged and leaves it
		// null.
		if(UIManager.instance == null)
		{
			Debug.LogError("UIManger instance is null!");
		}
		else
		{
			if(tutorialUI == null)
			{
				GameObject tutorialPanel = UIManager.instance.GetPanel("TutorialPanel");
				if(tutorialPanel != null)
				{
					tutorialUI = tutorialPanel.GetComponent<TutorialUI>();
					if(tutorialUI == null)
					{
						Debug.LogError("TutorialPanel don't have component 'TutorialUI'");
					}
				}
				else
				{
					Debug.LogError("Can't Find Panel : TutorialPanel");
				}
			}
		}
	}
	#endregion

	#region 结束教学
	/// <summary>
	/// 结束教学
	/// </summary>
	public void EndTutorial ()
	{
		// Clears both the in-memory and the stored flag, so later Initialize calls find no
		// tutorial.
		IsTutorial = false;
		isEnableInput = true;
		IsTutorialByPlayerPrefs = false;
        GameDataManager.setVal(G_DataType.F_IS_TUTORIAL, 0);
        UIManager.instance.HidePanel("TutorialPanel");
		MusicManager.instance.PlayEndTutorial();
        // In level mode the level starts only once the tutorial is over.
        if (GameControl.Instance.isLevelMode && LevelModelManager.Instance != null)
        {
            LevelModelManager.Instance.StartLevelAfterTutorial();
        }
        Debug.Log("EndTutorial");
	}

	#endregion
	#endregion
}
