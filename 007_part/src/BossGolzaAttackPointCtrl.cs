/*
 * Maps an attack ID to one of the AttackPointData sets and steps through a configured sequence for
 * each attack. OnEnable parses each comma-separated AttackPointIDs string into apIds, indexed by
 * attack ID minus one, and curIds holds each attack's position in its sequence.
 */
using UnityEngine;

public class BossGolzaAttackPointCtrl : MonoBehaviour
{
    public string[] AttackPointIDs;
    public AttackPointData[] AttackPointTRs;        //攻击点数据
    public int[][] apIds;
    private int[] curIds;      //AttackID,点位组

    public void OnEnable()
    {
        apIds = new int[AttackPointIDs.Length][];
        curIds = new int[10];
        for (int i = 0; i < AttackPointIDs.Length; i++)
        {
            string[] temp = AttackPointIDs[i].Split(',');
            apIds[i] = new int[temp.Length];
            for (int j = 0; j < temp.Length; j++)
                apIds[i][j] = int.Parse(temp[j]);
        }
    }

    public float attackPointShowGapTime = 0.5f;

    public AttackPointData GetAttackPointDataByAttackID(int attackID)
    {
        int transID = GetTransIDByAttackID(attackID);
        // Set IDs count from 1, so set 1 is the first AttackPointTRs entry.
        return AttackPointTRs[transID - 1];
    }

    public Transform[] GetAttackPointTransforms(int attackID)
    {
        int transID = GetTransIDByAttackID(attackID);
        return (AttackPointTRs[transID - 1]).trans;
    }

    /// <summary>
    /// Returns the entry at the current position and advances until the last one, which then
    /// repeats: for "2,1,3" successive calls give 2, 1, 3, 3.
    /// </summary>
    public int GetTransIDByAttackID(int attackID)
    {
        int id = curIds[attackID - 1];
        if (id < apIds[attackID - 1].Length - 1)
        {
            curIds[attackID - 1]++;
        }
        return apIds[attackID - 1][id];
    }
}

[System.Serializable]
public class AttackPointData
{
    public Transform[] trans;
    public float[] healths;
    public float duration;
    public float damage;
    private int totalNum, destroyNum;
}
