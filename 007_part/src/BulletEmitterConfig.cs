/*
 * Holds one fire point's per-level settings as parallel arrays indexed by curLevel - 1, with
 * properties exposing the current level's entries. Init and the Upgrade methods set curLevel and
 * show only that level's fire point, hiding the rest. CanFire and Fire form a fractional timer
 * that gains showRate per second and loses one per shot. The arrays come from the Inspector or are
 * sized to MaxLevel by Allocate.
 */
using UnityEngine;

[System.Serializable]
public class BulletEmitterConfig
{
    /// <summary>
    /// Shared by every config; it sets the array sizes in Allocate and the upper bound for Init and
    /// Upgrade.
    /// </summary>
    public static int MaxLevel = 5; // 最大等级
    /// <summary>
    /// One-based; the properties read index curLevel - 1, so the default of 1 reads the first entry
    /// before any Init.
    /// </summary>
    private int curLevel = 1;  // 当前等级
    public int level;
    /// <summary>
    /// Fractional shot credit; BulletEmitter also reads and writes it directly.
    /// </summary>
    public float shootTimer;
    public float bulletDamage;
    

    private float curShowRate = 1f;

    //所有定义数组时都是MaxLevel
    public Transform[] firePoints;//炮口
    public Animator[] firePointAnims;  //开枪动画
    public float[] firePointAnimSpeeds; //开枪动画播放速度
    public GameObject[] fireParticles;  //开枪特效
    public GameObject[] bulletPrefabs;    //子弹
    public float[] showRates; // 跟设计单列 弹幕射击速度 子弹/s
    public bool isAllocate = false; // 是否已经初始化
    /// <summary>
    /// Replaces every per-level array with empty ones of MaxLevel entries, discarding what was
    /// there.
    /// </summary>
    public void Allocate()
    {
        firePoints = new Transform[MaxLevel];
        firePointAnims = new Animator[MaxLevel];
        firePointAnimSpeeds = new float[MaxLevel];
        fireParticles = new GameObject[MaxLevel];
        bulletPrefabs = new GameObject[MaxLevel];
        showRates = new float[MaxLevel];
        isAllocate = true;
    }

    /// <summary>
    /// Returns null on every path. For a level in range it hides all fire points, shows the current
    /// one, applies that level's animator speed and copies damage from the bullet prefab's Bullet
    /// component; level 3 uses index 2.
    /// </summary>
    public BulletEmitterConfigBehavior Init(int level)
    {
        curLevel = level;
        if (curLevel <= 0 || curLevel > MaxLevel)
        {
            return null;
        }
        for (int i = 0; i < firePoints.Length; i++)
        {
            if (firePoints[i] != null && firePoints[i].gameObject != null)
                firePoints[i].gameObject.SetActive(false);
        }
        if (firePoint != null && firePoint.gameObject != null)
            firePoint.gameObject.SetActive(true);
        if (firePointAnims[curLevel - 1] != null)
            firePointAnims[curLevel - 1].speed = firePointAnimSpeeds[curLevel - 1];
        var x = showRates[curLevel - 1];
            curShowRate = showRates[curLevel - 1];
        if (bulletPrefabs[curLevel - 1] != null)
        {
            bulletDamage = bulletPrefabs[curLevel - 1].GetComponent<Bullet>().damage;
        }
       return null;
    }

    /// <summary>
    /// Adds deltaTime times showRate but does not spend the credit, so Fire or the caller must
    /// subtract one; a showRate of 2 with 0.02 second steps reaches 1 after 25 steps.
    /// </summary>
    public bool CanFire()
    {
        shootTimer += Time.deltaTime * showRates[curLevel - 1];
        if (shootTimer >= 1)
            return true;
        else
            return false;
    }
    public void Fire()
    {
        if (firePointAnim != null)
            firePointAnim.SetTrigger("FireTrigger");
        shootTimer--;
    }
    /// <summary>
    /// Unlike Init, this only swaps the active fire point; animator speed and bulletDamage keep
    /// their earlier values.
    /// </summary>
    public void Upgrade()
    {
        if (curLevel < MaxLevel)
        {
            curLevel++;
            for (int i = 0; i < firePoints.Length; i++)
            {
                if (firePoints[i] != null)
                    firePoints[i].gameObject.SetActive(false);
            }
            if (firePoint != null)
                firePoint.gameObject.SetActive(true);
        }
    }

    public void Upgrade(int level)
    {
        // The current level is the lower bound, so this never lowers it: from level 3, Upgrade(1)
        // stays at 3, and Upgrade(9) with MaxLevel 5 gives 5.
        level = Mathf.Clamp(level, curLevel, MaxLevel);
        curLevel = level;
        for (int i = 0; i < firePoints.Length; i++)
        {
            if (firePoints[i] != null)
                firePoints[i].gameObject.SetActive(false);
        }
        if (firePoint != null)
            firePoint.gameObject.SetActive(true);
    }
    // 当前发射器配置
    public Transform firePoint
    {
        get
        {
            return firePoints[curLevel - 1];
        }
    }
    // 当前发射器动画
    public Animator firePointAnim
    {
        get
        {
            return firePointAnims[curLevel - 1];
        }
    }
    // 当前发射器动画速度
    public float firePointAnimSpeed
    {
        get
        {
            return firePointAnimSpeeds[curLevel - 1];
        }
    }
    // 当前开火粒子
    public GameObject fireParticle
    {
        get
        {
            return fireParticles[curLevel - 1];
        }
    }
    public GameObject bulletPrefab
    {
        get
        {
            return bulletPrefabs[curLevel - 1];
        }
    }
    public float showRate
    {
        get
        {
            return showRates[curLevel - 1];
        }
    }
}
