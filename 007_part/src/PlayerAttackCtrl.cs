/*
 * Holds the player's weapon and combat helpers; Update picks up the weapon once the model exists
 * and starts a monster generator when a new one is assigned.
 */
using UnityEngine;

/// <summary>
/// 玩家的攻击控制：当前武器、能量盾、防御塔、怪物血条
/// </summary>
public class PlayerAttackCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static PlayerAttackCtrl Instance;

    public GameObject hpBarPrefab;
    [HideInInspector]
    public PlayerControl playerControl;
    /// <summary>
    /// Reads through playerControl, which Awake fetches from the same object.
    /// </summary>
    public bool isShield { get { return playerControl.character.isShield; } }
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
        // Each call creates a new object that the caller owns.
        return (GameObject)Instantiate(hpBarPrefab);
    }

    [HideInInspector]
    public MonsterGeneratorManager monsterGenManager;

    /// <summary>
    /// 显示召唤助战的按钮
    /// </summary>
    public void ShowSummonButton()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowCallBtn();
    }

    /// <summary>
    /// 一键清屏：场上所有怪物受到致命伤害
    /// </summary>
    public void ClearAroundMonster()
    {
        // Maximal damage is sent by message to every active MonsterControl; objects without an
        // OnHurt handler raise no error.
        foreach (MonsterControl monster in GameObject.FindObjectsOfType<MonsterControl>())
            monster.SendMessage("OnHurt", float.MaxValue, SendMessageOptions.DontRequireReceiver);
    }

    private MonsterGeneratorManager startedGenManager;

    void Update()
    {
        //角色模型创建后，启用它手中的武器
        if (weapon == null && playerControl != null && playerControl.playerContainer != null)
        {
            // Polled each frame until an emitter appears under the container.
            BulletEmitter emitter = playerControl.playerContainer.GetComponentInChildren<BulletEmitter>();
            if (emitter != null)
            {
                EnableWeapon(emitter);
                emitter.EnableEmitter(1);
            }
        }
        //进入守城区域（DefenseTrigger）后开始刷怪
        if (monsterGenManager != null && monsterGenManager != startedGenManager)
        {
            // Remembering the started manager means the stop and Init run only once for each newly
            // assigned manager.
            startedGenManager = monsterGenManager;
            playerControl.currentSpeed = 0;
            monsterGenManager.Init();
        }
    }
}
