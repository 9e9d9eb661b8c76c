/*
 * Keeps the list of monsters now in the field, plus counters for kills and removals.
 * MonsterGenerator adds each spawn. RemoveMonsterOutGround takes a monster out of the list and
 * returns it to SpawnManager's pool, and MonsterGeneratorManager uses the resulting removal count
 * to end waves. A MONSTER_DIE_EVENT listener records kills, raises KillMosterEvent and may drop an
 * award.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour {
    public static MonsterManager Instance;

    private List<Transform> monsterInGroundList;

    private Transform playerTrans;

    public GameObject[] awards;

    public float awardRate = 0.1f;

    public int monsterKilledNum = 0;
    public int monsterRemovedNum = 0;

    void Awake()
    {
        // Instance is only assigned here, so other objects can reach the manager only after this
        // Awake has run.
        Instance = this;
        monsterInGroundList = new List<Transform>();

        GameEventDispatcher.addListener("MONSTER_DIE_EVENT", OnMonsterDie);

        monsterKilledNum = 0;
        monsterRemovedNum = 0;
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("MONSTER_DIE_EVENT", OnMonsterDie);
    }

    public void OnMonsterDie(System.Object obj, GameEvent e)
    {
        monsterKilledNum++;
		GameDataManager.addVal(G_DataType.GameRankDirrectKillMonsterNum, 1);
		
        MonsterDieEvent mde = e as MonsterDieEvent;
        if (mde.monsterCtrl != null)
        {
            // The bool tells listeners whether a monster (true) or an obstacle (false) died.
            GameEventDispatcher.dispatcherEvent(this, new KillMosterEvent(mde.monsterCtrl.monsterTrans.position, true));

            if(GameControl.Instance.isLevelMode && LevelModelManager.Instance.CompareTarget(LevelType.KillMonster))
            { 
                GameDataManager.addVal(G_DataType.LevelAccomplish, 1);
            }

            CreateAward(mde.monsterCtrl.monsterTrans.position);
        }else if (mde.obstacleComp != null)
        {
            GameEventDispatcher.dispatcherEvent(this, new KillMosterEvent(mde.obstacleComp.obstacleTrans.position, false));
        }
    }

    void CreateAward(Vector3 pos)
    {
        // Integer Random.Range gives 0 to 100, so with awardRate 0.1 the values 0 to 9 pass, a
        // chance of 10 in 101.
        if (Random.Range(0, 101) / 100.0f < awardRate)
        {
            if (awards != null && awards.Length > 0)
            {
                int idx = UnityEngine.Random.Range(0, awards.Length);
                if(awards[idx] != null)
                    Instantiate(awards[idx], pos, awards[idx].transform.rotation);
            }
        }
    }

    public void AddMonsterInGround(Transform newMonster)
    {
        monsterInGroundList.Add(newMonster);
    }

    public void RemoveMonsterOutGround(Transform newMonster)
    {
        if (monsterInGroundList.Contains(newMonster))
            monsterInGroundList.Remove(newMonster);

        // Counted even when the transform was not in the list.
        monsterRemovedNum++;
        SpawnManager.Instance.AddObjectToPool(newMonster.gameObject);
    }

    // 取得最近怪物的方法
    public MonsterControl GetNearestMonster()
    {
        if (playerTrans == null)
            playerTrans = PlayerControl.Instance.transform;

        //用于计数最近怪物的变量
        float nearDistan = 10000;
        float tempDistan = 0.0f;

        Transform temp = null;
        foreach (var t in monsterInGroundList)
        {
            // Only monsters more than 5 units in front of the player, along its local z axis, are
            // considered.
            if (playerTrans.InverseTransformPoint(t.position).z > 5.0f)
            {
                //计算该坦克和玩家的距离
                tempDistan = (t.position - playerTrans.position).sqrMagnitude;
                //判断距离
                if (tempDistan < nearDistan)
                {
                    nearDistan = tempDistan;
                    temp = t;

                }
            }
        }

        if (temp != null)
            return temp.GetComponent<MonsterControl>();
        else
            return null;
    }

}
