/*
 * Passes calls named for animation events to the BossGolzaCtrl in bossCtrl, and plays the dead and
 * roar clips through MusicManager when they are assigned.
 */
using UnityEngine;

public class BossGolzaAnimReceiver : MonoBehaviour
{
    public BossGolzaCtrl bossCtrl;

    public AudioClip deadAudio;
    public AudioClip roarAudio;

    public void DoAttack(int attackId)
    {
        Debug.Log("DoAttack : " + attackId);
        bossCtrl.OnAttackAnimStart(attackId);
    }

    public void DoHurt(int damage)
    {
        // Does nothing once the boss is in 死亡; otherwise it shakes the camera, sends the damage,
        // and calls the UI only when AttackID is 2.
        if (bossCtrl.stats == BossGolzaCtrl.BossGolzaStats.死亡) return;
        CameraFollow.Instance.MediumCameraShake();    //屏幕震动
        GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(damage, false));
        if(bossCtrl.AttackID == 2)
        {
            if (LTUIInterface.instance != null)
                LTUIInterface.instance.PlayBossAttact();
        }
    }

    //攻击动画开始
    public void StartAttack()
    {
        // Uses the boss's current AttackID, whereas DoAttack passes the id given by the event.
        bossCtrl.OnAttackAnimStart(bossCtrl.AttackID);
    }

    //攻击动画结束
    public void EndAttack()
    {
        bossCtrl.OnAttackAnimEnd();
    }

    //受伤动画结束
    public void EndHurt()
    {
        bossCtrl.OnHurtAnimEnd();
    }

    public void CreateLaser()
    {
        bossCtrl.CreateLaser();
    }

    /// <summary>
    /// 死亡动画中播放死亡音效
    /// </summary>
    public void PlayDeadAudio()
    {
        if (deadAudio != null)
            MusicManager.instance.Play(deadAudio);
    }

    public void PlayRoarAudio()
    {
        if (roarAudio != null)
            MusicManager.instance.Play(roarAudio);
    }

}
