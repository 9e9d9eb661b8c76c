/*
 * Serializable snapshot of a placed monster. CreateMonsterFieldInfo copies the root transform's
 * local values, the key stats and the settings of both move components from a MonsterControl.
 * SetMonsterFileInfo writes them back onto a monster.
 */
using UnityEngine;

[System.Serializable]
public class MonsterFieldInfo 
{
    public int monsterID;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    public  bool isSpawned;
    public bool isHide;
    public float health;
    public int attack;
    public float showRate = 1f;
    public float showDistance;
    public float attackDistance;
    public MoveComponentFieldInfo idleMoveInfo;
    public MoveComponentFieldInfo attackMoveInfo;
	
    public static MonsterFieldInfo CreateMonsterFieldInfo(MonsterControl monster)
    {
        MonsterFieldInfo monsterInfo = new MonsterFieldInfo();
        monsterInfo.GetData(monster);
        return monsterInfo;
    }

    /// <summary>
    /// Reads monster.transform, the root, not monsterTrans. The saved values are therefore the
    /// monster's placement, not the model offset that Init zeroes.
    /// </summary>
    void GetData(MonsterControl monster)
    {
        this.idleMoveInfo = MoveComponentFieldInfo.CreateFieldInfo(monster.idleMoveComponent);
        this.attackMoveInfo = MoveComponentFieldInfo.CreateFieldInfo(monster.attackMoveComponent);
        Transform tran = monster.transform;
        this.monsterID = monster.monsterID;
        this.localPosition = tran.localPosition;
        this.localRotation = tran.localRotation;
        this.localScale = tran.localScale;
        this.showRate = monster.showRate;
        this.health = monster.health;
        this.attack = monster.attackforce;
        this.showDistance = monster.showDis;
        this.attackDistance = monster.attackDis;
    }
    public void SetMonsterFileInfo(MonsterControl monster)
    {
        Transform tran = monster.transform;
        // Each move component is given the root transform together with its saved data.
        this.idleMoveInfo.SetFieldInfoData(monster.idleMoveComponent, tran);
        this.attackMoveInfo.SetFieldInfoData(monster.attackMoveComponent, tran);
        tran.localPosition = this.localPosition;
        tran.localRotation = this.localRotation;
        tran.localScale = this.localScale;
        monster.showRate = this.showRate;
        monster.health = this.health;
        monster.attackforce = this.attack;
        monster.showDis = this.showDistance;
        monster.attackDis = this.attackDistance;
    }
}
