using UnityEngine;

/// <summary>
/// 障碍物：角色撞上时受伤（跳过上跳障碍、滑过下滑障碍则不撞），每次出现只撞一次
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;
    public TriggerType triggerType = TriggerType.普通;
    public StatisticsType staticsticsType = StatisticsType.障碍;
    private bool isGot = false;

    public Transform obstacleTrans
    {
        get { return transform; }
    }

    void OnEnable()
    {
        isGot = false;
    }

    /// <summary>
    /// 角色撞上障碍物，返回是否撞到
    /// </summary>
    public bool GetObstacle(CharacterControl characterCtrl)
    {
        if (isGot)
            return false;
        isGot = true;
        if (characterCtrl.eventReveiver != null)
            characterCtrl.eventReveiver.OnCharacterGetObstacle();
        GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterGetObstacleEvent(this, characterCtrl));
        return true;
    }
}
