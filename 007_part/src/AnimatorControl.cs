/*
 * Drives a model's Animator through triggers. Every public method goes through Play, which records
 * the trigger name in currentAnim and fires it. Most methods use a trigger of their own name;
 * PlayHunkerAnim fires "HunkerTrigger".
 */
using UnityEngine;

/// <summary>
/// 模型的Animator驱动
/// </summary>
public class AnimatorControl : MonoBehaviour
{
    [HideInInspector]
    public Animator animator;

    [HideInInspector]
    public string currentAnim = "";

    void Awake()
    {
        // Only an Animator on this same object is used; children are not searched.
        animator = GetComponent<Animator>();
    }

    void Play(string anim)
    {
        // currentAnim is updated even without an Animator, so it holds the last request rather
        // than what actually played.
        currentAnim = anim;
        if (animator != null)
            animator.SetTrigger(anim);
    }

    public void playAcc()
    {
        Play("playAcc");
    }

    public void playHighJump()
    {
        Play("playHighJump");
    }

    public void playFallToGround()
    {
        Play("playFallToGround");
    }

    public void playRiseToAir()
    {
        Play("playRiseToAir");
    }

    public void playJump()
    {
        Play("playJump");
    }

    public void playRoll()
    {
        Play("playRoll");
    }

    public void playTurnLeft(int param)
    {
        Play("playTurnLeft");
    }

    public void playTurnRight(int param)
    {
        Play("playTurnRight");
    }

    public void playResurrection(int param)
    {
        Play("playResurrection");
    }

    public void playSkillAni(int param)
    {
        Play("playSkillAni");
    }

    public void changeRunAni(int param)
    {
        Play("changeRunAni");
    }

    public void playMissionSuccess(int param)
    {
        Play("playMissionSuccess");
    }

    public void PlayHunkerAnim()
    {
        Play("HunkerTrigger");
    }
}
