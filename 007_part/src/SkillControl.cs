/*
 * Runs the player's timed prop effects. Magnet and shield flags on the Character are switched on
 * with a duration, and Update switches them off when their countdown ends. Countdowns only advance
 * while the game is running.
 */
using UnityEngine;

/// <summary>
/// 玩家身上的道具效果：磁铁、护盾、双倍金币，到时结束
/// </summary>
public class SkillControl : MonoBehaviour
{
    [HideInInspector]
    public ShipsControl playerContainer;
    public SkillLauncher skillLauncher = SkillLauncher.PLAYER;
    private Character character;
    private float magnetTime;
    private float shieldTime;

    void Awake()
    {
        character = GetComponent<Character>();
        playerContainer = GetComponentInChildren<ShipsControl>();
    }

    void Update()
    {
        if (!Master.IsGameRun)
            return;
        if (magnetTime > 0f)
        {
            magnetTime -= Time.deltaTime;
            if (magnetTime <= 0f)
                character.isMagnet = false;
        }
        if (shieldTime > 0f)
        {
            shieldTime -= Time.deltaTime;
            if (shieldTime <= 0f)
                DestroyShield();
        }
    }

    public void UseMagnet(float duration)
    {
        character.isMagnet = true;
        // This assigns the duration rather than adding it, so a second magnet restarts the
        // countdown.
        magnetTime = duration;
    }

    public void UseShield(float duration)
    {
        character.isShield = true;
        shieldTime = duration;
    }

    /// <summary>
    /// 护盾被撞碎或到时
    /// </summary>
    public void DestroyShield()
    {
        character.isShield = false;
        // Zeroing the timer stops Update from counting again when the shield breaks early.
        shieldTime = 0f;
        PropManger.DestroyShield();
    }

    /// <summary>
    /// 清除前方的障碍
    /// </summary>
    public void CleanObstacle()
    {
        GameEventDispatcher.dispatcherEvent(this, new CharacterCleanObstacleEvent());
    }
}
