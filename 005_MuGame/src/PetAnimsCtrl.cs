/*
 * Each public method pairs an Animator integer state with a PetAnimState and passes both to Play.
 * Play sets the "AnimatorState" parameter when an Animator exists and always dispatches a
 * PetUIAnimChangeEvent with this game object as sender. Init must run after the model is attached,
 * because Awake may find no Animator.
 */
using UnityEngine;

/// <summary>
/// 宠物模型的动画: 设置模型 Animator 的状态, 并广播界面动画状态的改变
/// </summary>
public class PetAnimsCtrl : MonoBehaviour
{
    private Animator animator;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    // 模型挂到预设下之后取模型的 Animator
    public void Init()
    {
        animator = GetComponentInChildren<Animator>();
        // Starts in idle so the model and the UI listeners begin in the same state.
        Play(AnimatorState.Idle, PetAnimState.UIIdle);
    }

    public void PlayUISelect(int petId)
    {
        Play(AnimatorState.Born, PetAnimState.Born);
    }

    public void PlayBorn()
    {
        Play(AnimatorState.Born, PetAnimState.Born);
    }

    public void PlayTap()
    {
        Play(AnimatorState.Tap, PetAnimState.BeTap1);
    }

    public void PlayFeed()
    {
        Play(AnimatorState.Feed, PetAnimState.Feed1);
    }

    public void PlayOnBoat()
    {
        Play(AnimatorState.Boat, PetAnimState.OnBoat);
    }

    public void PlayOutBoat()
    {
        // Leaving the boat returns the model to idle while listeners are told OutBoat.
        Play(AnimatorState.Idle, PetAnimState.OutBoat);
    }

    public void PlayLevelUp()
    {
        Play(AnimatorState.Upgrade, PetAnimState.LevelUp);
    }

    public void PlayUpgrade(int petId)
    {
        Play(AnimatorState.Upgrade, PetAnimState.LevelUp);
    }

    private void Play(AnimatorState state, PetAnimState animState)
    {
        // Without an Animator the event is still sent, so UI listeners update even before a model
        // exists.
        if (animator != null)
        {
            animator.SetInteger("AnimatorState", (int)state);
        }
        GameEventDispatcher.dispatcherEvent(gameObject, new PetUIAnimChangeEvent(animState));
    }
}
