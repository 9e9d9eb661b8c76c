/*
 * Drives an obstacle's Animation through a state machine advanced by calls to UpdateAnimation.
 * Hide waits until the player is within showAnimDis, and Show plays a randomly chosen appear clip
 * until it is 95% done. Idle loops a random idle clip and, unless the activation type is 无, waits
 * for a distance check, GetTrigger or an Obstacle-tagged trigger collider to move it to Active.
 * Active plays one activation clip, then a looping post-activation clip, and parks in Actived.
 * Reset must run before UpdateAnimation, since it finds the Animation and picks the starting
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleAnimComponent : MonoBehaviour {
    /// <summary>
    /// Shared by every instance; each Awake overwrites it with the same player transform.
    /// </summary>
    public static Transform playerTrans;
    public Transform self;

    public ObstacleAnimType animType;
    public ActiveType activeType;
    public Animation anim;

    //动画播放状态
    public enum AnimState
    {
        Hide,
        Show,
        Idle,
        Active,
        Actived
    }

    public AnimState animState = AnimState.Idle;

    /// <summary>
    /// 出现变形动画参数
    /// </summary>
    public ObstacleAnimClip[] showAnimClips;
    private ObstacleAnimClip showAnim = null;
    private string showAnimName;
    public float showAnimDis;

    /// <summary>
    /// 闲时动画参数
    /// </summary>
    public ObstacleAnimClip[] idleAnimClips;
    private ObstacleAnimClip animClip = null;
    private string animClipName;

    /// <summary>
    /// 激活动画参数
    /// </summary>
    public ObstacleAnimClip[] activeAnimClips;
    public ObstacleAnimClip[] activedAnimClips;
    private ObstacleAnimClip activeAnim = null;
    private ObstacleAnimClip activedAnim = null;
    private bool isPlayActiveAnim = false;
    public float activeAnimDis;
    public bool isCanbeTap;
    public bool isTriggered;

	private float dis2Player;

    private string activeAnimName;
    private string activedAnimName;

    private void Awake()
    {
        playerTrans = PlayerControl.Instance.transform;
        self = transform;
    }

    public void Reset()
    {
        // Searches children only when no Animation is assigned; if none is found, Reset returns
        // and leaves the state untouched.
        if (anim == null)
        {
            anim = GetComponentInChildren<Animation>();
        }

        if (anim == null)
            return;

        // Clears the chosen clips so a reused obstacle picks fresh ones; PlayActiveAnim uses a
        // null idle clip to choose Play over CrossFade.
        animClip = activeAnim = activedAnim = null;

        if (showAnimClips != null && showAnimClips.Length > 0)
        {
            animState = AnimState.Hide;
            ResetShowAnim();
        }
        else
        {
            AfterShow();
        }
    }

    /// <summary>
    /// Enters Idle and starts the idle loop when one can be chosen; an obstacle with an activation
    /// type and no usable idle clip is posed at the first frame of its activation clip instead.
    /// </summary>
    private void AfterShow()
    {
        animState = AnimState.Idle;
        if (activeType == ActiveType.无)
        {
            if (ResetIdleAnim())
            {
                anim.Play(animClipName);
            }
        }
        else
        {
            if (ResetIdleAnim())
            {
                anim.Play(animClipName);
            }
            else if (ResetActiveAnim())
            {
                // Play, Sample, then Stop applies the clip's time-0 pose without leaving it
                // running.
                anim.Play(activeAnimName);
                anim.Sample();
                anim.Stop();
            }
        }
    }

    private void ResetShowAnim()
    {
        if (showAnimClips != null && showAnimClips.Length > 0)
        {
            showAnim = showAnimClips[Random.Range(0, showAnimClips.Length)];
            showAnim.clip.wrapMode = WrapMode.Once;
            showAnimName = showAnim.clip.name;

            // Hides the animated object until CheckShow finds the player close enough and
            // reactivates it.
            anim.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置闲时状态
    /// </summary>
    /// <returns></returns>
    private bool ResetIdleAnim()
    {
        // Returns false with animClip null when there are no idle clips or the picked entry has no
        // clip, so AfterShow falls back to the activation pose.
        if (idleAnimClips != null && idleAnimClips.Length > 0)
        {
            animClip = idleAnimClips[Random.Range(0, idleAnimClips.Length)];
            if (animClip.clip == null)
            {
                animClip = null;
                return false;
            }
            animClipName = animClip.clip.name;
            if (animClip != null)
            {
                anim[animClipName].speed = 1f;
                // Starts at a random point in the loop, e.g. a 2 s clip and a roll of 0.25 start
                // at 0.5 s.
                anim[animClipName].time = Random.RandomRange(0, 1.0f)*anim[animClipName].length;
                anim[animClipName].wrapMode = WrapMode.Loop;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks an activation clip and rewinds it to time 0 as play-once; returns false with
    /// activeAnim null if none is usable.
    /// </summary>
    private bool ResetActiveAnim()
    {
        if (activeAnimClips != null && activeAnimClips.Length > 0)
        {
            activeAnim = activeAnimClips[Random.Range(0, activeAnimClips.Length)];
            if (activeAnim.clip == null)
            {
                activeAnim = null;
                return false;
            }
            activeAnimName = activeAnim.clip.name;
            if (activeAnim != null)
            {
                anim[activeAnimName].speed = 1f;
                anim[activeAnimName].time = 0f;
                anim[activeAnimName].wrapMode = WrapMode.Once;
                return true;
            }
        }
        return false;
    }

    private void PlayActivedAnim()
    {
        if (activedAnimClips != null && activedAnimClips.Length > 0)
        {
            // AttackAnimID picks the clip by one-based index when it is in 1..Length, e.g. ID 2
            // with three clips picks index 1; otherwise a random clip is used.
            if (PlayerAttackCtrl.Instance.AttackAnimID > 0 && PlayerAttackCtrl.Instance.AttackAnimID <= activedAnimClips.Length)
            {
                activedAnim = activedAnimClips[PlayerAttackCtrl.Instance.AttackAnimID - 1];
            }
            else
            {
                activedAnim = activedAnimClips[Random.Range(0, activedAnimClips.Length)];
            }
            activedAnimName = activedAnim.clip.name;
            if (activedAnim != null)
            {
                anim[activedAnimName].speed = 1f;
                anim[activedAnimName].time = Random.RandomRange(0, 1)*anim[activedAnimName].length;
                anim[activedAnimName].wrapMode = WrapMode.Loop;
                anim.Play(activedAnimName);
            }
        }
    }

    /// <summary>
    /// Started by name from UpdateAnimation: it crossfades from the idle loop when one was chosen,
    /// otherwise plays the activation clip directly, then waits the clip's length in seconds and
    /// switches to the looping post-activation clip.
    /// </summary>
    private IEnumerator PlayActiveAnim()
    {
        if (animClip != null)
        {
            anim.CrossFade(activeAnimName);
        }
        else
        {
            anim.Play(activeAnimName);
        }
        yield return new WaitForSeconds(anim[activeAnimName].length);

        PlayActivedAnim();
    }

    /// <summary>
    /// 每帧运行的动画
    /// </summary>
    public void UpdateAnimation()
    {
        // Hide is checked for every activation type; Show is finished here only when there is no
        // activation type, and the switch below handles it otherwise.
        if (animState == AnimState.Hide)
        {
            CheckShow();
        }
        else if (animState == AnimState.Show && activeType == ActiveType.无)
        {
            // Show ends at 95% of normalized time rather than at the exact end of the play-once
            // clip.
            if (anim[showAnimName].normalizedTime > 0.95f)
            {
                AfterShow();
            }
        }

        if (activeType != ActiveType.无)
        {
            switch (animState)
            {
                case AnimState.Show:
                    if (anim[showAnimName].normalizedTime > 0.95f)
                    {
                        AfterShow();
                    }
                    break;
                case AnimState.Idle:
                    CheckActive();
                    break;
                case AnimState.Active:
                    // The state moves to Actived before playback starts, so the coroutine starts
                    // only once; Actived does nothing on later frames.
                    animState = AnimState.Actived;
                    if (activeAnim == null)
                    {
                        ResetActiveAnim();
                    }

                    if (activeAnim != null)
                    {
                        StartCoroutine("PlayActiveAnim");
                    }
                    else
                    {
                        // With no activation clip, goes straight to the post-activation loop.
                        PlayActivedAnim();
                    }
                    break;
                case AnimState.Actived:
                    break;
            }
        }
    }

    private void CheckShow()
    {
        // Squared distances avoid a square root; a showAnimDis of 10 means a sqrMagnitude under
        // 100.
        dis2Player = (playerTrans.position - self.position).sqrMagnitude;
        if (dis2Player < showAnimDis * showAnimDis)
        {
            anim.gameObject.SetActive(true);
            // With no usable appear clip, the object is shown and goes straight to Idle.
            if (showAnim != null && showAnim.clip != null)
            {
                anim.Play(showAnimName);
                animState = AnimState.Show;
            }
            else
            {
                AfterShow();
            }
        }
    }

    private void CheckActive()
    {
        switch (activeType)
        {
            // Only the player-distance type is checked per frame; collision types change state
            // through GetTrigger and OnTriggerEnter.
            case ActiveType.主角距离:
                // A positive activeAnimDis activates the obstacle when the player comes within
                // that radius.
                if (activeAnimDis > 0f)
                {
                    dis2Player = (playerTrans.position - self.position).sqrMagnitude;
                    if (dis2Player < activeAnimDis * activeAnimDis)
                    {
                        animState = AnimState.Active;
                    }
                }
                else
                {
                    // Otherwise activation waits until the obstacle is behind the player, so that
                    // the offset to it points against the player's forward, and is farther than
                    // activeAnimDis.
                    if (Vector3.Dot(self.position - playerTrans.position, playerTrans.forward) < 0f)
                    {
                        if (Vector3.SqrMagnitude(self.position - playerTrans.position) > activeAnimDis * activeAnimDis)
                            animState = AnimState.Active;
                    }
                }
                break;
        }
    }

    public void GetTrigger()
    {
        // Activates only from Idle and only for the player-collision type, so repeated triggers
        // are ignored.
        if (animState == AnimState.Idle && activeType == ActiveType.主角碰撞)
        {
            animState = AnimState.Active;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Obstacle"))
        {
            // Obstacle-tagged colliders activate obstacles of the obstacle-collision type that are
            // still Idle.
            if (animState == AnimState.Idle && activeType == ActiveType.障碍碰撞)
            {
                animState = AnimState.Active;
            }
        }
    }
}
