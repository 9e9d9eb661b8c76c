/*
 * Records the latest animation event sent by its character, plus driving and weapon flags.
 */
using UnityEngine;

/// <summary>
/// 角色模型的动画驱动：跟随所属角色的动画事件，记录当前动作
/// </summary>
public class PlayerModelController : MonoBehaviour
{
    [HideInInspector]
    public CharacterControl characterCtrl;
    [HideInInspector]
    public AnimatorEventType currentAnim = AnimatorEventType.Role_Idle;
    [HideInInspector]
    public bool isDriving;
    private bool isPreview;

    public void Init(CharacterControl characterCtrl, bool isPreview)
    {
        this.characterCtrl = characterCtrl;
        this.isPreview = isPreview;
        // Subscribes to the global AnimatorEvent; OnDestroy removes the listener.
        GameEventDispatcher.addListener(AnimatorEvent.Name, OnAnimatorEvent);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(AnimatorEvent.Name, OnAnimatorEvent);
    }

    void OnAnimatorEvent(object sender, GameEvent evt)
    {
        // Preview models ignore every event; others keep only events whose sender is their own
        // character.
        if (!isPreview && sender as CharacterControl == characterCtrl)
            currentAnim = (evt as AnimatorEvent).eventType;
    }

    public void startDriver()
    {
        isDriving = true;
    }

    public void endDriver()
    {
        isDriving = false;
    }

    public void startDriveAirShip()
    {
        // Same effect as startDriver.
        isDriving = true;
    }

    [HideInInspector]
    public bool isWeaponLoaded = true;

    /// <summary>
    /// 卸下手中武器（守城时改用防御塔）
    /// </summary>
    public void UnloadWeapon()
    {
        // Only clears the flag; no object is changed here.
        isWeaponLoaded = false;
    }
}
