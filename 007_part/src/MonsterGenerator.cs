/*
 * Spawns monsters from one point on a timer and counts them for its wave. After Init, Update waits
 * createTime seconds, then spawns one monster at once and another every duration seconds until
 * maxNum have been created. Each spawn takes an object from SpawnManager and places it at
 * creationPoint. It copies any MonsterMovePathConfig path settings from that point into the
 * monster's idle-move component, initialises its MonsterControl or BossMonsterControl, and
 * registers it with MonsterManager. Some spawns can use the special monster prefab, chosen by
 * rules that depend on the current MonsterModelType.
 */
using UnityEngine;

[System.Serializable]
public class MonsterGenerator
{
    public float duration = 2.0f; //每间隔一定时间创建一个敌人
    public Transform creationPoint; //敌人出生点        
    public GameObject prefab; //敌人预制体
    public float createTime; //多久创建一次敌人
    public int maxNum; //最大敌人数量
    public float health; //敌人生命
    public int attackforce; //敌人攻击力
    public float speed; //敌人移动速度

    private float timer; //计时器
    private int createNum = 0;//创建计数
    private bool isEnable = false;//开始创建标志

    public int specialNum = 0; //特殊怪物个数
    private int specialCreateNum = 0;//特殊怪物创建计数
    public float specialCreateproavlity = 0.1f;//创建概率

    //目标点
    public Transform monsterTarget;

    /// <summary>
    /// Clears the spawn count, start delay and special count so the generator can run again;
    /// MonsterGeneratorManager.Init calls this for every generator.
    /// </summary>
    public void Init(Transform target = null)
    {
        createNum = 0;
        isEnable = false;
        timer = 0.0f;
        monsterTarget = target;

        specialCreateNum = 0;
    }

    //不断创建敌人的方法
    public void Update(int looptimes = 0)
    {
        if (!isEnable)
        {
            //累计经过的时间
            timer += Time.deltaTime;
            //如果经过的时间大于创建时间的话
            if (timer > createTime)
            {
                isEnable = true;
                // Setting timer to duration lets the next Update reach the threshold, so the first
                // monster appears one frame after the delay instead of a full duration later.
                timer = duration;
            }
        }
        else
        {
            //达到最大敌人数量之后结束创建过程
            if (maxNum > 0)
            {
                // The cap applies only when maxNum is positive, while IsFinish compares createNum
                // with maxNum directly.
                if (createNum >= maxNum)
                {
                    return;
                }
            }
            //累计经过的时间
            timer += Time.deltaTime;
            //如果经过的时间大于创建时间的话
            if (timer >= duration)
            {
                // Resetting to zero drops any time past duration, so each gap is at least duration
                // and can grow by up to one frame.
                timer = 0.0f;
                //开始创建
                CreateMonster(looptimes);
            }
        }
    }
    
    //创建敌人的方法
    private void CreateMonster(int looptimes = 0)
    {
        if(prefab == null)
        {
            Debug.LogError("少年，怪物预制体没有挂啊啊！！");
        }
        else
        {
            GameObject newObj;
            //主要用于英雄挑战中创建特殊怪物
            if (NeedCreateSpecialMonster())
            {
                newObj = SpawnManager.Instance.GetSpawnObjectByPrefab(SpecialMonsterGeneratorManager.instance.SpecialMonsterPrefab);
                specialCreateNum++;
            }
            //创建普通怪物
            else
            {
                newObj = SpawnManager.Instance.GetSpawnObjectByPrefab(prefab);
            }
            Transform t = newObj.transform;
            // Unparents the object so the position and rotation copied from creationPoint are
            // world values.
            t.parent = null;
            t.position = creationPoint.position;
            t.rotation = creationPoint.rotation;
            newObj.SetActive(true);
            if (creationPoint.GetComponent<MonsterMovePathConfig>() != null)
            {
                MonsterMovePathConfig movePathConfig = creationPoint.GetComponent<MonsterMovePathConfig>();
                // Objects without MonsterControl are read as BossMonsterControl for their
                // idle-move component.
                MonsterIdleMoveComponent idleMoveComonent = newObj.GetComponent<MonsterControl>() != null ? newObj.GetComponent<MonsterControl>().idleMoveComponent : newObj.GetComponent<BossMonsterControl>().idleMoveComponent;
                idleMoveComonent.type = movePathConfig.type;
                // All attributes are cleared first so a reused pooled object does not keep a path
                // from an earlier spawn; each attribute present on the config is then copied into
                // a new instance through SetData.
                idleMoveComonent.waveObstacleAttribute = null;
                idleMoveComonent.move2TargetAttribute = null;
                idleMoveComonent.splineObstacleAttribute = null;
                idleMoveComonent.moveObstacleAttribute = null;
                idleMoveComonent.circleAttribute = null;
                if (movePathConfig.waveObstacleAttribute != null)
                {
                    idleMoveComonent.waveObstacleAttribute = new WaveObstacleAttribute();
                    idleMoveComonent.waveObstacleAttribute.SetData(movePathConfig.waveObstacleAttribute);
                }
                if (movePathConfig.splineObstacleAttribute != null)
                {
                    idleMoveComonent.splineObstacleAttribute = new SplineObstacleAttribute();
                    idleMoveComonent.splineObstacleAttribute.SetData(movePathConfig.splineObstacleAttribute);

                }
                if (movePathConfig.move2TargetAttribute != null)
                {
                    idleMoveComonent.move2TargetAttribute = new MoveToTargetAttribute();
                    idleMoveComonent.move2TargetAttribute.SetData(movePathConfig.move2TargetAttribute);
                }
                if (movePathConfig.moveObstacleAttribute != null)
                {                    
                    idleMoveComonent.moveObstacleAttribute = new MoveObstacleAttribute();
                    // The moving and circle attributes also get the spawned transform as both Self
                    // and child before SetData.
                    idleMoveComonent.moveObstacleAttribute.Self = newObj.transform;
                    idleMoveComonent.moveObstacleAttribute.child = newObj.transform;
                    idleMoveComonent.moveObstacleAttribute.SetData(movePathConfig.moveObstacleAttribute);
                }
                if (movePathConfig.circleAttribute != null) {
                    idleMoveComonent.circleAttribute = new CircleAttribute();
                    idleMoveComonent.circleAttribute.Self = newObj.transform;
                    idleMoveComonent.circleAttribute.child = newObj.transform;
                    idleMoveComonent.circleAttribute.SetData(movePathConfig.circleAttribute);
                }

                if (movePathConfig.type == ObstacleMoveType.曲线移动 && newObj.GetComponent<SplineObstacleInterpolator>() == null)
                {
                    newObj.AddComponent<SplineObstacleInterpolator>();
                }
                idleMoveComonent.NeedReInit();
            }
            //判断怪物类型是否为Boss
            MonsterControl mc = newObj.GetComponent<MonsterControl>();
            if(mc!=null)
                mc.Init(this, monsterTarget,looptimes);
            else
                newObj.GetComponent<BossMonsterControl>().Init(this, monsterTarget,looptimes);
            // Registering the monster lets GetNearestMonster find it; its later
            // RemoveMonsterOutGround call counts toward finishing the wave.
            MonsterManager.Instance.AddMonsterInGround(newObj.transform);
        }
        // Counts every call, including one that only logged a missing prefab.
        createNum++;
    }

    /// <summary>
    /// 创建特殊怪物的判断条件
    /// </summary>
    /// <returns></returns>
    private bool NeedCreateSpecialMonster()
    {
        MonsterModelType mmtype = MonsterTypeManager.instance.GetMonsterModelType();
        if (mmtype == MonsterModelType.Fee)
        {
            return NeedCreateSpecialMonsterInFee();
        }
        else
        {
            return NeedCreateSpecialMonsterInDiamond();
        }
    }

    /// <summary>
    /// 免费模式下创建特殊怪物的规则
    /// </summary>
    /// <returns></returns>
    private bool NeedCreateSpecialMonsterInFee()
    {
        if(specialNum<=specialCreateNum) return false;
        // Forces a special spawn when the remaining spawns equal the remaining specials, so the
        // rest all come out special: maxNum 10, createNum 8, specialNum 3, specialCreateNum 1
        // gives 2 == 2.
        if(maxNum-createNum == specialNum -specialCreateNum)
        {
            return true;
        }
        else
        {
            // Integer Random.Range returns 0 to maxNum-1, so the chance is specialNum/maxNum;
            // maxNum 10 and specialNum 2 give 20%.
            float num = Random.Range(0,maxNum);
            if(num<specialNum)
            {
                return true;
            }
            else return false;
        }
    }

    /// <summary>
    /// 收费模式下创建特殊怪物的规则
    /// </summary>
    /// <returns></returns>
    private bool NeedCreateSpecialMonsterInDiamond()
    {
        if (specialNum <= specialCreateNum) return false;
        float num = Random.Range(0f, 1f);
        int rmbNum = ItemManager.instance.GetItem(1505).Count;
        //钻石在50后，可能性会变换
        float ratio = 1;
        if (rmbNum>50)
        {
            // Above 50 held items the base probability shrinks: 60 gives ratio 10/20 = 0.5, so the
            // default 0.1 becomes 0.05; 51 gives about 0.91.
            ratio = 10f/(rmbNum - 40);
        }

        if (num < specialCreateproavlity*ratio)
        {
            return true;
        }
        else return false;
    }
	
	//是否已经生成完毕
	public bool IsFinish
	{
		get
		{
			// MonsterGneratorConfig stops ticking a generator once this is true.
			return createNum >= maxNum;
		}
	}
}
