/*
 * Defines the contract through which UI code reads and drives the running game. It covers
 * read-outs of distance, score, coins and props, pause, resume and game-state control, prop,
 * skill, weapon and pet actions, animation triggers, and asset-loading progress. Implementers must
 * supply every method plus the getters and setters of the four properties.
 */
using System.Collections.Generic;
using UnityEngine;

public interface UIInterface
{
    int getPlayerItemDropAdd();
    bool getIsRowing();
    void setXiaobaiDistance(int distance);
    string getStartTime();
    bool isTutorial();
    void addPet();
    int getDistance();
    bool isDoubleCoin();
    bool isPowerUpShark();
    bool isPowerUpDophin();
    int getPowerUpItemNum();
    int getRideSharkPropNum();
    int getRideDolphinPropNum();
    void overCg();
    string getObstacleName();
    string getPlayerRunTime();
    int getPlayerScore();
    void createRoadAndRole(bool bl);
    void Resurrection();
    float getLoadAssetPercent();
    bool isAssetLoading();
    void PlayHumanAnima(GameObject player);
    void playHumanHello(GameObject player);
    int getSingleRoundCoin();
    int getPlayerSingleRoundCurrencyWithoutEncode();
    void addCoin(int num);
    void setDoubleCoin(bool bl);
    /// <summary>
    /// Interface properties declared with get and set must be readable and writable in every
    /// implementation.
    /// </summary>
    int acquiredToyCardDistance { get; set; }
    Dictionary<int, Item> costItem();
    Item acquiredToyCard { get; set; }
    int disCheck { get; set; }
    bool isPre1000 { get; set; }
    void OnRide();
    bool PauseGame();
    void ReverseGameState();
    void SaveGameStateAndPause();
    bool IsGameRunState();
    void ResumeGame();
    /// <summary>
    /// UseProp and UseSkill report success as a bool and hand the effect length back through the
    /// ref duration. Because the argument is passed by ref, callers must pass a float variable that
    /// is already assigned.
    /// </summary>
    bool UseProp(PropType type, ref float duration);
    bool UseSkill(int skillId, int skillLevel, ref float duration);
    void PlayChoiceAnima(int petId);
    void PlayRoleChoiceAnima(int aniId);
    void PlayNeedPetAni();
    int getSkillItemId(int skillId);
    float GetSkillCDTime(int petid, int evoLevel);
    void PlayRoleFailAnim();
    void CallWeapon();
    void UseSuperShield();
    void UseMissile(Vector3 screenPosition);
    void UseSuperBomp();
    void UpGradeWeapon(int level);
    void CallNPCAutom(int pos, int id);
    void PreViewWeapon(int level, int roleId);
    void UsePetSkill();
    void ReloadPet(int petId);
    bool IsSkilling();
    void TakeWeapon();
    void PutDownWeapon();
    void SetFortShoot(bool allow);
    bool UseWeaponSkill();
    int GetNextBossId();
}
