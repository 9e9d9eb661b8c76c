using UnityEngine;

/// <summary>
/// 玩家的攻击控制：当前武器、能量盾、防御塔、怪物血条
/// </summary>
public class PlayerAttackCtrl : MonoBehaviour
{
    public static PlayerAttackCtrl Instance;

    public GameObject hpBarPrefab;
    [HideInInspector]
    public PlayerControl playerControl;
    [HideInInspector]
    public bool isShield;
    [HideInInspector]
    public DefenseTowerCtrl defenseTowerCtrl;
    [HideInInspector]
    public int driverId = 1;
    [HideInInspector]
    public int AttackAnimID;            //当前攻击动作，0为无
    [HideInInspector]
    public BulletEmitter weapon;
    [HideInInspector]
    public bool isEnableWeapon;

    void Awake()
    {
        Instance = this;
        playerControl = GetComponent<PlayerControl>();
    }

    public void EnableWeapon(BulletEmitter emitter)
    {
        weapon = emitter;
        isEnableWeapon = emitter != null;
    }

    /// <summary>
    /// 新建一个怪物血条
    /// </summary>
    public GameObject GetHpBar()
    {
        return (GameObject)Instantiate(hpBarPrefab);
    }
}
