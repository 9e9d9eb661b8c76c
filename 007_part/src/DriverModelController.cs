/*
 * Plays the body animations of one character's vehicle. Awake creates the AnimatorControl, and
 * init binds the controller to a character. Global animator and acceleration events are acted on
 * only when they come from that character. Until init runs, the bound character is null. Update
 * also rolls a timed random chance to switch between run animation variants.
 */
using UnityEngine;

/// <summary>
/// 牵引车车体动画控制器
/// </summary>
public class DriverModelController : MonoBehaviour {

	/// <summary>
	/// Created in Awake; every handler and Update calls into it.
	/// </summary>
	private AnimatorControl aniControl = null;
    public Transform playerDriverBoneTrans = null;
    private CharacterControl charactorCtrl = null;

	public float changeRunAniTime = 3.0f;
	public int changeRunAniProb = 80;

    /// <summary>
    /// Records the starting local position so that a landing can put the body back there.
    /// </summary>
    void Awake()
    {
		if(aniControl == null)
		{
			aniControl = this.gameObject.AddComponent<AnimatorControl>();
		}
		
        originalPos = this.transform.localPosition;
    }

    /// <summary>
    /// Binds the character whose events are followed; passing null binds PlayerControl.Instance
    /// instead.
    /// </summary>
    public void init(CharacterControl _charactorCtrl)
    {
        charactorCtrl = _charactorCtrl;
        if (charactorCtrl == null)
            charactorCtrl = PlayerControl.Instance;
    }


    private Vector3 originalPos = Vector3.zero;
    private Vector3 flyOffsetPos = new Vector3(0, 0, 0);

    /// <summary>
    /// Handlers are registered by event name on the global dispatcher; OnDestroy removes the same
    /// two, so a destroyed controller is no longer called.
    /// </summary>
    void Start ()
    {
        GameEventDispatcher.addListener("Player_Animator_Evt", onAnimatorEvent);
        GameEventDispatcher.addListener("CHARACTER_ACC_EVT", onAccEvent);
        
    }

    void OnDestroy ()
    {
        GameEventDispatcher.removeListener("Player_Animator_Evt", onAnimatorEvent);
        GameEventDispatcher.removeListener("CHARACTER_ACC_EVT", onAccEvent);
    }
    //加速事件
    public void onAccEvent(object obj, GameEvent evt)
    {
        // Events for other characters are dropped; only the start of acceleration (isAcc true)
        // plays an animation.
        if ((evt as CharacterAccEvent).characterCtrl != charactorCtrl)
            return;
        if ((evt as CharacterAccEvent).isAcc == true)
        {
            aniControl.playAcc();
        }
    }

    private float tempT = 0;

    public void onAnimatorEvent(object obj, GameEvent evt)
    {
        // Here the sender object, not a field of the event, identifies the character.
        if (obj != charactorCtrl)
            return;
        AnimatorEvent animEvt = evt as AnimatorEvent;
        if (animEvt == null)
            return;
        if (aniControl == null)
            return;
          
        switch (animEvt.eventType)
        {
            case AnimatorEventType.HighJump:
                aniControl.playHighJump();
                break;
            case AnimatorEventType.Fall_To_Ground:
                aniControl.playFallToGround();
                // Landing snaps the body back to the position recorded in Awake.
                this.transform.localPosition = originalPos;
                break;
            case AnimatorEventType.Rise_To_Air:
                aniControl.playRiseToAir();
                break;
            case AnimatorEventType.Jump:                
                    aniControl.playJump();      
                break;
            case AnimatorEventType.Roll:
                    aniControl.playRoll();               
                break;
            case AnimatorEventType.Turn_Left:
                aniControl.playTurnLeft(0);
                break;
            case AnimatorEventType.Turn_Right:
                aniControl.playTurnRight(0);
                break;
			// Hurt is accepted but plays nothing.
			case AnimatorEventType.Hurt:
				 break;
            case AnimatorEventType.Resurrection:
				// The event's param is passed straight through to pick the variant.
				aniControl.playResurrection(animEvt.param);
					break;
			case AnimatorEventType.Use_Skill:
					aniControl.playSkillAni(animEvt.param);
					break;
        }
    }


    // Update is called once per frame
    void Update ()
	{
		tempT += Time.deltaTime;
		// The timer resets to zero rather than subtracting, so any overshoot past changeRunAniTime
		// is dropped.
		if(tempT >= changeRunAniTime)
		{
			tempT = 0;
			// Random.Range(0, 100) yields 0 to 99, so with 80 the test passes for 81 of 100
			// values, about 81% every 3 seconds.
			int i = Random.Range(0, 100);
			if(i <= changeRunAniProb)
			{
				// The integer Random.Range excludes its upper bound, so j is 1 or 2.
				int j = Random.Range(1, 3);
				aniControl.changeRunAni(j);
			}
		}
    }

}
