/*
 * On the first player entry, switches the player into defending a tower: input and skills are
 * turned off, the tower and this object's MonsterGeneratorManager are handed to attackCtrl, the
 * hunker animation plays and the weapon is unloaded. isTriggered allows this once per enable.
 */
using UnityEngine;

public class DefenseTrigger : MonoBehaviour {

    public DefenseTowerCtrl defenseTower;
    public float towerHealth;
    public int driverID;

    private bool isTriggered = false;
    void OnEnable()
    {
        isTriggered = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (isTriggered) return;

        if (col.CompareTag("Player"))
        {
            isTriggered = true;
            PlayerControl.Instance.EnableInput = false;

            PlayerControl.Instance.character.trackId = 0;
            PlayerControl.Instance.attackCtrl.driverId = driverID;

            SkillManager.Instance.canUseSkill = false;
            if(LTUIInterface.instance != null)
                LTUIInterface.instance.HideSkillBtn();

            PlayerControl.Instance.attackCtrl.defenseTowerCtrl = defenseTower;
            // towerHealth is only applied when a tower is assigned.
            if(defenseTower != null)
                defenseTower.Health = towerHealth;
            // A MonsterGeneratorManager must sit on this same GameObject; otherwise GetComponent
            // returns null and setting startDaLuanDou on the next line throws.
            PlayerControl.Instance.attackCtrl.monsterGenManager = GetComponent<MonsterGeneratorManager>();
            PlayerControl.Instance.attackCtrl.monsterGenManager.startDaLuanDou = true;
            PlayerControl.Instance.playerAnimCtrl.PlayHunkerAnim();
            if (GameControl.Instance.isLevelMode && LTUIInterface.instance != null)
                LTUIInterface.instance.ChangeTarget();
            if (GameDataManager.getVali(G_DataType.NewMeryIsBuy, false) == -2&&LTUIInterface.instance!=null)
            {
                LTUIInterface.instance.ResetCoinUseInDaLuanDou();
            }
            PlayerControl.Instance.playerModelCtrl.UnloadWeapon();
            if (GameRunUI.instance != null)
                GameRunUI.instance.ShowDriverButton();
        }
    }
}
