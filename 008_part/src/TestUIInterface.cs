/*
 * Answers UIInterface calls with local game behaviour. Many members return fixed numbers, flags or
 * null, or do nothing. The rest read run statistics from DynamicData or forward to scene
 * singletons such as PlayerControl, SkillManager and Master. Pausing and resuming go through
 * Master's GameState: PauseGame moves Running to Pause, and ResumeGame restores
 * Master.preGameState. The toy-card pair shares cardDistance: acquiredToyCardDistance sets the
 * distance that acquiredToyCard checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TestUIInterface : UIInterface
{

    #region 定时器
    public int getResurrectCount()
    {
        return 1;
    }
    #endregion
    #region 基础信息
    public int getPlayerItemDropAdd()
    {
        return 0;
    }
    public bool getIsRowing()
    {
        return true;
    }
    public void setXiaobaiDistance(int distance)
    {
    }
    public String getStartTime()
    {
        return "0";
    }
    public bool isTutorial()
    {
        // Reports false while TutorialManager.Instance is still null.
        return TutorialManager.Instance != null && TutorialManager.Instance.IsTutorial;
    }
    public void addPet()
    {
    }
    public int getDistance()
    {
        // The int cast drops any fraction of the run distance.
        return (int)DynamicData.RunDistance;
    }
    public bool isDoubleCoin()
    {
        return false;
    }
    public bool isPowerUpShark()
    {
        return false;
    }
    public bool isPowerUpDophin()
    {
        return false;
    }
    public void equipMagnet()
    {
    }
    public void equipShield()
    {
    }
    public void rideShark()
    {
    }
    public int getPowerUpItemNum()
    {
        return 0;
    }
    public int getRideSharkPropNum()
    {
        return 0;
    }
    public int getRideDolphinPropNum()
    {
        return 0;
    }
    public void overCg()
    {
        // Expects an object named Control in the scene; a missing OverCG handler on it is ignored.
        GameObject.Find("Control").SendMessage("OverCG", SendMessageOptions.DontRequireReceiver);
    }
    public String getObstacleName()
    {
        return "ObstacleName";
    }
    /// <summary>
    /// Distance threshold for the toy card, 100 by default; zero or less turns the card off.
    /// </summary>
    private int cardDistance = 100;
    public String getPlayerRunTime()
    {
        // Truncates to whole seconds and shows only minutes and seconds: 125.7 reads 02:05, and
        // 3700 reads 01:40 because hours are dropped.
        return TimeSpan.FromSeconds((int)DynamicData.RunTime).ToString(@"mm\:ss");
    }
    public int getPlayerScore()
    {
        return (int)DynamicData.RunScore;
    }

    public void createRoadAndRole(bool bl)
    {
        // The bl argument is ignored.
        PlayerControl.Instance.playerContainer.UpgradeRoleInGame();
    }

    public void Resurrection()
    {
        PlayerControl.Instance.OnResurrect();
    }

    public float getLoadAssetPercent()
    {
        return 0.6f;
    }

    public bool isAssetLoading()
    {
        return true;
    }

    public void PlayHumanAnima(GameObject player)
    {
    }
    public void playHumanHello(GameObject player)
    {
    }
    public int getSingleRoundCoin()
    {
        return 100;
    }

    public int getPlayerSingleRoundCurrencyWithoutEncode()
    {
        return 100;
    }

    public void addCoin(int num)
    {
    }

    public void setDoubleCoin(bool bl)
    {
    }

    public int acquiredToyCardDistance
    {
        get
        {
            return cardDistance;
        }
        set
        {
            cardDistance = value;
        }
    }

    public Dictionary<int, Item> costItem()
    {
        return null;
    }

    public Item acquiredToyCard
    {
        get
        {
            // A new random card on every read: with cardDistance 100 and RunDistance 150, it
            // clones one of TOY_0 to TOY_0+3 (Range's upper bound is exclusive) with count 1;
            // below 100 it gives null. The setter discards its value.
            return cardDistance > 0 && DynamicData.RunDistance >= cardDistance ? ItemManager.instance.CloneItem((int)ItemID.TOY_0 + UnityEngine.Random.Range(0, 4), 1) : null;
        }
        set
        {

        }
    }

    public int disCheck
    {
        get
        {
            // Fixed at 1000; the setter discards assignments.
            return 1000;
        }
        set
        {

        }
    }
    public bool isPre1000
    {
        get
        {
            return false;
        }
        set
        {

        }
    }

    public void OnRide()
    {
    }

    public bool PauseGame()
    {
        // Pauses only when pausing is allowed and the game is Running; the return value tells the
        // caller whether it paused.
        if (!Master.canPause || Master.GameState != GameState.Running)
            return false;
        SaveGameStateAndPause();
        return true;
    }

    public void ReverseGameState()
    {
        // Restores whatever Master holds as preGameState; ResumeGame calls this only from Pause.
        Master.SetState(Master.preGameState);
    }

    public void SaveGameStateAndPause()
    {
        Master.SetState(GameState.Pause);
    }

    public bool IsGameRunState()
    {
        return Master.IsGameRun;
    }

    public void ResumeGame()
    {
        if (Master.GameState == GameState.Pause)
            ReverseGameState();
    }

    public void ConsumeGame()
    {
    }

    public bool UseProp(PropType type, ref float duration)
    {
        // The duration is set to 10 even when the prop can't be used.
        duration = 10;
        return SkillManager.Instance != null && SkillManager.Instance.UseProp(type, duration);
    }
    public void PlayChoiceAnima(int petId) 
    {
        Debug.Log(" call local PlayChoiceAnima"); 
    }
    public void PlayRoleChoiceAnima(int aniId) 
    {
        Debug.Log(" call local PlayRoleChoiceAnima"); 
    }
    public void PlayNeedPetAni() { }


    public string GetSkillName(int petId)
    {
        return null;
    }

    public float GetSkillCDTime(int petid, int evoLevel)
    {
        return 0;
    }


    public bool UseSkill(int skillId, int level, ref float duration)
    {
        duration = 20;
        // Ignores skillId and level; false marks a non-weapon skill, unlike UseWeaponSkill.
        // SkillManager.Instance must exist here.
        return SkillManager.Instance.UseSkill(false, duration);
    }

    public int getSkillItemId(int skillId)
    {
        // Gives 11 for any skillId.
        return 11;
    }
    public void PlayRoleFailAnim()
    {
    }

    public void CallWeapon()
    {
        PlayerControl.Instance.playerContainer.StartRideAirShip();
    }

    public void UseSuperShield()
    {
        SkillManager.Instance.skillControl.UseShield(10);
    }

    public void UseMissile(Vector3 screenPosition)
    {
        RaycastHit hit;
        int monsterLayer = 1 << LayerMask.NameToLayer("Obstacle");
        // Casts from the screen point through the main camera to the nearest Obstacle-layer hit,
        // then sends OnHurt with 10 up the hierarchy of each Obstacle collider within 5 units. An
        // object with several colliders gets one message per collider.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit, float.PositiveInfinity, monsterLayer))
            foreach (Collider col in Physics.OverlapSphere(hit.point, 5f, monsterLayer))
                col.transform.SendMessageUpwards("OnHurt", 10f, SendMessageOptions.DontRequireReceiver);
    }

    public void UseSuperBomp()
    {
        PlayerControl.Instance.attackCtrl.ClearAroundMonster();
    }

    public void ShakeScreen()
    {
    }

    public void UpGradeWeapon(int level)
    {
        PlayerControl.Instance.attackCtrl.weapon.Upgrade(level);
    }
    public void CallNPCAutom(int pos, int id)
    {
        // Does nothing when no NPCAutomManager exists.
        if (NPCAutomManager.instance != null)
            NPCAutomManager.instance.CreateAutom(pos, id);
    }

    public void PreViewWeapon(int level,int roleId)
    {
        PreViewBatteryController.instance.PreViewWeapon(level, roleId);
    }

    public void UsePetSkill()
    {
        // Looks up the current pet's attributes and fires that pet's m_PetSkill.
        SkillManager.Instance.UsePetSkill(PetManager.SharedPetManager().GetPetAttribute(GameDataManager.getCurrentPetId()).m_PetSkill);
    }

    public void ReloadPet(int petId)
    {
        // Subtracts 31 before storing, so id 32 becomes 1; the id must be set before CreatePet
        // reads it.
        PlayerControl.Instance.playerContainer.petId = petId - 31;
        PlayerControl.Instance.playerContainer.CreatePet();
    }
    public bool IsSkilling()
    {
        return SkillManager.Instance != null && SkillManager.Instance.IsSkilling();
    }

    public bool IsGamePause()
    {
        return Master.GameState == GameState.Pause;
    }
    public void TakeWeapon()
    {
        // Sets the takeWeapon animator flag; PutDownWeapon clears it.
        PlayerControl.Instance.playerContainer.playerModelCtrl.GetComponent<Animator>().SetBool("takeWeapon", true);
    }
    public void PutDownWeapon()
    {
        PlayerControl.Instance.playerContainer.playerModelCtrl.GetComponent<Animator>().SetBool("takeWeapon", false);
    }
    #endregion

    #region 新加接口
    public void SetFortShoot(bool allow)
    {
        // Inverted: allowing shots unlocks fire.
        PlayerControl.Instance.attackCtrl.weapon.isLockFire = !allow;
    }
    public bool UseWeaponSkill()
    {
        // 配置里没有武器技能的时长（LevelCD是冷却），沿用UseSkill的时长20秒
        return SkillManager.Instance.UseSkill(true, 20);
    }

    public int GetNextBossId()
    {
        // Gives -1 when no PetBossObstacleManager exists.
        return PetBossObstacleManager.Instance != null ? PetBossObstacleManager.Instance.GetNextBossID() : -1;
    }
    #endregion
}
