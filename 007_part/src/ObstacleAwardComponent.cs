/*
 * Spawns an obstacle's reward prefabs once each, when the time passed to UpdateAward reaches each
 * entry's createTime; Reset clears the per-entry flags. 物体位置 entries appear at the obstacle's
 * pose. Other entries appear at the obstacle's position with createTrans's rotation and are sent
 * MoveTo with createTrans's position. Skill clearing marks all pending entries as done but spawns
 * only the 手动摆放 ones, at createTrans. Serialized and Deserialize copy placement local positions
 * and times to and from an ObstacleComponentFieldInfo.
 */
using UnityEngine;

/// <summary>
/// 奖励
/// </summary>
public class ObstacleAwardComponent : MonoBehaviour {

    /// <summary>
    /// 存储赠送对象的信息的列表
    /// </summary>
    public ObstacleAwardClass[] awardClasses;

    /// <summary>
    /// 用于记录赠送对象是否赠送过
    /// </summary>
    private bool[] isCreated;

    private Transform obstacleTrans;

    public void Reset(Transform trans)
    {
        // Must run before UpdateAward or CreateAwardAfterCleanWithSkill, which index isCreated;
        // the array is sized on the first call and only has its flags cleared after that.
        obstacleTrans = trans;

        if (isCreated == null)
            isCreated = new bool[awardClasses.Length];

        for (int i = 0; i < isCreated.Length; ++i)
        {
            isCreated[i] = false;
        }
    }

    public void UpdateAward(float triggerTime)
    {
        for (int i = 0; i < awardClasses.Length; ++i)
        {
            if (!isCreated[i])
            {
                ObstacleAwardClass tmpClass = awardClasses[i];
                // E.g. an entry with a createTime of 1.0 spawns once triggerTime reaches 1.0; at
                // 0.8 it waits for a later call.
                if (triggerTime >= tmpClass.createTime)
                {
                    isCreated[i] = true;
                    if (tmpClass.type == ObstacleAwardType.物体位置)
                    {
                        GameObject newChild = (GameObject)Instantiate(tmpClass.prefab, obstacleTrans.position, obstacleTrans.rotation);
                        // isChild parents the spawn to the obstacle.
                        if (tmpClass.isChild)
                            newChild.transform.parent = obstacleTrans;
                    }
                    else
                    {
                        GameObject newChild = (GameObject)Instantiate(tmpClass.prefab, obstacleTrans.position, tmpClass.createTrans.rotation);
                        // DontRequireReceiver lets a prefab without a MoveTo method spawn without
                        // an error.
                        newChild.SendMessage("MoveTo", tmpClass.createTrans.position, SendMessageOptions.DontRequireReceiver);
                        // Here isChild parents the spawn to createTrans instead of the obstacle.
                        if (tmpClass.isChild)
                            newChild.transform.parent = tmpClass.createTrans;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 使用技能清除障碍物时调用，
    /// 生成尚未赠送的手动摆放类型的奖励
    /// </summary>
    public void CreateAwardAfterCleanWithSkill()
    {
        for (int i = 0; i < awardClasses.Length; ++i)
        {
            if (!isCreated[i])
            {
                ObstacleAwardClass tmpClass = awardClasses[i];
                // Entries that are not of type 手动摆放 are marked done without spawning, so
                // UpdateAward will not spawn them later.
                isCreated[i] = true;
                if (tmpClass.type == ObstacleAwardType.手动摆放)
                {
                    Instantiate(tmpClass.prefab, tmpClass.createTrans.position, tmpClass.createTrans.rotation);
                }
            }
        }
    }

    public void Serialized(ObstacleComponentFieldInfo fieldInfo)
    {
        int awardCount = awardClasses.Length;

        // New arrays are made on each call; entries that are not of type 手动摆放 keep a zero
        // position.
        fieldInfo.awardPoses = new Vector3[awardCount];
        fieldInfo.awardTimes = new float[awardCount];

        for (int i = 0; i < awardCount; i++)
        {
            ObstacleAwardClass awardClass = awardClasses[i];

            if (awardClass.type == ObstacleAwardType.手动摆放)
            {
                fieldInfo.awardPoses[i] = awardClass.createTrans.localPosition;
            }
            fieldInfo.awardTimes[i] = awardClass.createTime;
        }
    }

    public void Deserialize(ObstacleComponentFieldInfo fieldInfo)
    {
        int awardCount = awardClasses.Length;

        for (int i = 0; i < awardCount; i++)
        {
            ObstacleAwardClass awardClass = awardClasses[i];

            if (awardClass.type == ObstacleAwardType.手动摆放)
            {
                // The index checks let a field info with fewer entries than awardClasses leave the
                // remaining entries unchanged.
                if (i < fieldInfo.awardPoses.Length)
                    awardClass.createTrans.localPosition = fieldInfo.awardPoses[i];
            }
            if (i < fieldInfo.awardTimes.Length)
                awardClass.createTime = fieldInfo.awardTimes[i];
        }
    }
}

[System.Serializable]
public class ObstacleAwardClass
{
    /// <summary>
    /// 添加的对象
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// 赠送位置的类型
    /// </summary>
    public ObstacleAwardType type;

    /// <summary>
    /// 赠送的时间
    /// </summary>
    public float createTime;

    /// <summary>
    /// 赠送的对象的位置，当赠送类型为“手动摆放”时有效
    /// </summary>
    public Transform createTrans;

    /// <summary>
    /// 是否作为障碍的子物体添加
    /// </summary>
    public bool isChild;
}
