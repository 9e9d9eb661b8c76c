/*
 * Drives a weapon's firing each frame according to its emitter type, its per-barrel configs and
 * the player's mouse input. In preview mode, Update waits out preTime and then instantiates a
 * decorative bullet from each config whose own CanFire reports ready. In battle, FixedUpdate runs
 * only while Master.GameState is Running and isLockFire is off, then picks one of four paths:
 * magazine-limited firing, a laser aimed at the mouse, hitscan raycasts that send damage, or
 * pooled bullets fired at a ground point. Those paths share crossPosition, fireTargetPos, hit and
 * the sound and particle throttle flags. Start must run first to set the camera, layer masks and
 * player container; in preview mode it returns early and sets none of these.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BulletEmitter : MonoBehaviour
{
    public float shootRate = 1;
    public float laserLength = 20;
    public int magazine = 4; // 弹匣弹药个数
    public float TotalLoadingTime = 0.5f; // 重新装填时间 单位秒
    /// <summary>
    /// Default cooldown value; not read by any method of this class.
    /// </summary>
    private float shootCD = 1;
    private int shootNum = 0;  // 弹药次数
    /// <summary>
    /// Set by CheckMagazine when shootNum reaches magazine, and cleared once loadingTime passes
    /// TotalLoadingTime; while set, Fire returns at once.
    /// </summary>
    bool isLoading = false;
    float loadingTime = 0;// 正在装填时间

    public BulletEmitterType type; // 发射器类型
    public BulletEmitterConfig[] emitterConfigs; // 发射器配置
    private BulletEmitterConfigBehavior[] emitterBehaviors; // 发射器配置行为

    public int level; // 当前发射器等级
    public Transform firePoint; // 发射点
    public GameObject fireParticle; // 发射粒子
    public GameObject laserPrefab; // 激光预制体
    public AudioClip shootSound; // 发射声音

    public GameObject exploreEffect; // 怪物爆炸效果

    public bool isPreView = false; //是灵弹待机还是战场射击
    //灵弹待机 显示弹头的比例
    public float previewbulletsize = 0.1f;
    [HideInInspector]
    public float preTime = 1.8f;  //飞炮的预览动画时间
    private Transform self; // 自身transform
    /// <summary>
    /// Shared accumulator for the parameterless CanFire, and zeroed by CheckMagazine when a reload
    /// ends.
    /// </summary>
    private float shootTimer;

    /// <summary>
    /// One accumulator per fire point for CanFire(int), so firePointId must be below 10.
    /// </summary>
    private float[] shootTimers = new float[10];

    private GameObject laser;
    private Camera Cam;
    private int enemyLayer;
    private int groundLayer;
    private Transform playerContainerTran;

    public float soundDuration = 0.1f;
    public float fireParticleDuration = 0.1f;

    public bool isLockFire = false;
    public bool isMain;
    public bool showDamageNumber = false;

    /// <summary>
    /// Only PlayShootSound clears this and sets it again. If music is off at Start it stays false,
    /// so Fire never starts the sound coroutine.
    /// </summary>
    private bool canPlayShootSound;
    private float nextPlaySoundTime = 0;        // 下次可播放声音的时间

    private bool canPlayFireParticle;
    private float nextFireParticleTime = 0;        // 下次可播放开火粒子的时间

    private bool canPlayMonsterHurtParticle;

    GameObject bullet;
    GameObject bulletObj;
    Vector3 fireTargetPos;
    Vector3 crossPosition;
    public float crossOffset;
    public float fireCorssFlashBulletPercent;  //灵弹炸弹出现在屏幕高度的0.2之后就认为是有效果的，其余当成无效果的
    bool isCrit = false;
    public Vector2 damageOffset = new Vector2(0, 0);//怪物身上伤害跳字的位置

    RaycastHit hit;

    private float curTime;
    private bool isfire;
    private BulletEmitterConfig emitter;
    private bool isActive;
    public bool isHero;

    /// <summary>
    /// Caches each bullet object's Bullet component, so that reused or pooled objects skip
    /// GetComponent; entries are only ever added.
    /// </summary>
    Dictionary<GameObject, Bullet> bulletComponentDic = new Dictionary<GameObject, Bullet>();

    float ignoreY;//鼠标点击该区域以下时，攻击无效；
    float ignoreY2;//鼠标点击该区域以上时，钻石不足则无效；

    private int fireCost = 10;

    /// <summary>
    /// Sets up every config for the given level and restarts the 1.8 second wait, so preview firing
    /// pauses until Update counts it down again. The level field itself is not changed.
    /// </summary>
    public void PreViewWeapon(int level)
    {
        Debug.Log("收到消息，显示" + level + "级炮台");
        preTime = 1.8f;
        for (int i = 0; i < emitterConfigs.Length; i++)
        {
            emitterConfigs[i].Init(level);
        }
    }
    void Update()
    {
        // Counts down and clamps at zero, so the exact comparison with 0 below holds once the wait
        // is over.
        if(preTime>0)
        {
            preTime -= Time.deltaTime;
            if (preTime < 0)
                preTime = 0;
        }
        // Readiness is decided by each config's own CanFire, not by the CanFire methods of this
        // class.
        if(isPreView&&preTime==0)
        {
            for (int i = 0; i < emitterConfigs.Length; i++)
            {
                if (emitterConfigs[i].CanFire())
                {
                    PreViewFire(i);
                }
            }
        }
    }
    /// <summary>
    /// Mirrors Fire's bookkeeping, taking one shot off the config's timer, but plays no sound or
    /// particle.
    /// </summary>
    void PreViewFire(int id)
    {
        shootNum++;

        emitterConfigs[id].shootTimer--;

        CreatePreviewBullet(id);
    }
    /// <summary>
    /// Preview bullets are newly instantiated each time, not taken from the pool, and they carry
    /// the current fireTargetPos with zero angle offset.
    /// </summary>
    void CreatePreviewBullet(int id)
    {
        if (emitterConfigs[id].bulletPrefab == null)
            return;
        bulletObj = GameObject.Instantiate(emitterConfigs[id].bulletPrefab);
        
        bulletObj.SetActive(true);
        // Parenting to the emitter's parent keeps the bullet in the same hierarchy as the preview
        // turret.
        bulletObj.transform.parent = this.gameObject.transform.parent;
        bulletObj.transform.position = emitterConfigs[id].firePoint.position;
        bulletObj.transform.rotation = emitterConfigs[id].firePoint.rotation;
            // Moves the spawn point 3 world units along the barrel's forward axis, so the bullet
            // starts ahead of the muzzle.
            bulletObj.transform.Translate(bulletObj.transform.forward * 3, Space.World);
           
        bulletObj.transform.localScale = Vector3.one;
        Bullet bullet;
        if (bulletComponentDic.ContainsKey(bulletObj))
        {
            bullet = bulletComponentDic[bulletObj];
        }
        else
        {
            bullet = bulletObj.GetComponent<Bullet>();
            bulletComponentDic.Add(bulletObj, bullet);
        }
        bullet.Init(fireTargetPos, 0);
    }
    /// <summary>
    /// Preview emitters stay enabled but skip all battle setup, so the FixedUpdate paths would use
    /// unset fields there.
    /// </summary>
    void Start()
    {
        if (isPreView)
        {
            this.enabled = true;
            return;
        }
        self = transform;
        Cam = Camera.main;
        // Bit mask that covers both Obstacle and Npc, so the free-direction raycast can hit either
        // one.
        enemyLayer = (1 << LayerMask.NameToLayer("Obstacle") | (1 << LayerMask.NameToLayer("Npc")));
        groundLayer = 1 << LayerMask.NameToLayer("Ground");

        // The laser is created once and parented to firePoint at its origin, so UpdateLaser only
        // has to rotate firePoint and toggle the laser's active state.
        if (type == BulletEmitterType.激光)
        {
            if (laser == null)
                laser = (GameObject)GameObject.Instantiate(laserPrefab);
            laser.transform.parent = firePoint;
            laser.transform.localPosition = Vector3.zero;
        }

        // Ensures the AudioSource that PlayShootSound and UpdateHorizonDirect fetch with
        // GetComponent is present.
        if (gameObject.GetComponent<AudioSource>() == null)
            gameObject.AddComponent<AudioSource>();

        // Initial target is the screen centre at laserLength depth, used until input moves the
        // crosshair.
        fireTargetPos = Cam.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, laserLength));


        if (MusicManager.instance != null) canPlayShootSound = MusicManager.instance.IsMusicOn;
        else canPlayShootSound = true;

        canPlayFireParticle = true;
        canPlayMonsterHurtParticle = true;
        playerContainerTran = PlayerControl.Instance.playerContainer.transform;
    }
    // 禁用自身脚本
    public void DisableEmitter()
    {
        // Disabling the behaviour stops Update and FixedUpdate; coroutines already started keep
        // running.
        this.enabled = false;
    }
    // 启用自身脚本
    public void EnableEmitter(int level)
    {
        // Re-enables the behaviour and sets up every config for the new level before firing
        // resumes.
        this.enabled = true;

        this.level = level;
        Debug.Log(this + " EnableEmitter Level : " + level);
        for (int i = 0; i < emitterConfigs.Length; i++)
        {
            emitterConfigs[i].Init(level);
        }

        SetEmitterType(type);
    }
    public void SetEmitterType(BulletEmitterType newType)
    {
        if (newType == BulletEmitterType.水平旋转弹幕)
        {
        }
        else
        {
        }
    }
    public void FixedUpdate()
    {
        // Nothing fires outside the Running state or while isLockFire is set.
        if (GameState.Running != Master.GameState)
            return;

        if (isLockFire)
            return;

        switch (type)
        {
            case BulletEmitterType.单粒子弹:
                // With a positive magazine size, CheckMagazine runs before each shot. For example,
                // with magazine 4, four calls raise shootNum to 4; on the next step CheckMagazine
                // resets it and sets isLoading, and Fire returns until loadingTime exceeds
                // TotalLoadingTime.
                if (magazine > 0)
                {
                    CheckMagazine();
                    Fire(0, true);
                }
                else
                {
                    Fire(0, true);
                }   
                break;
            case BulletEmitterType.激光:
                UpdateLaser();
                break;
            case BulletEmitterType.自由方向弹幕:
                UpdateFreeBullet();
                break;
            case BulletEmitterType.水平旋转弹幕:
                UpdateHorizonDirect();
                break;
			default:
				break;
        }
    }
    void CheckMagazine()
    {
        // Runs from FixedUpdate, so Time.deltaTime here is the fixed step; at 0.02 s and a 0.5 s
        // reload that is 26 steps.
        if (isLoading)
        {
            loadingTime += Time.deltaTime;
            if (loadingTime > TotalLoadingTime)
            {
                shootTimer = 0;
                isLoading = false;
                // After reloading, the target is recomputed from the last crosshair position, and
                // the UI is told that loading has ended.
                fireTargetPos = Cam.ScreenToWorldPoint(new Vector3(crossPosition.x, crossPosition.y, laserLength));
                if (LTUIInterface.instance != null)
                    LTUIInterface.instance.SetCrossPosition(crossPosition, isLoading, true);
            }
        }
        else
        {
            if (shootNum >= magazine)
            {
                shootNum = 0;
                isLoading = true;
                loadingTime = 0;
            }
        }
    }
    /// <summary>
    /// Accumulates time scaled by shootRate and reports readiness at 1 or more. For example, a
    /// shootRate of 2 with 0.02 s steps adds 0.04 per call, which is ready after 25 calls, or twice
    /// a second. While reloading it reports false even when the timer is full.
    /// </summary>
    bool CanFire()
    {
        shootTimer += Time.deltaTime * shootRate;
        if (shootTimer >= 1)
            return !isLoading; //shootTimer-- ,发射者脚本开枪之后 ,shootTimer自己减少1
        else
            return false;
    }
    // 检测是否可以开火
    bool CanFire(int firePointId)
    {
        // Same scheme per fire point, using that config's showRate and ignoring the reload state.
        shootTimers[firePointId] += Time.deltaTime * emitterConfigs[firePointId].showRate;
        if (shootTimers[firePointId] >= 1)
        {
            return true;    //shootTimer-- ,发射者脚本开枪之后 ,shootTimer自己减少1
        }
        else
            return false;
    }
    //射击
    void Fire(int id, bool createBullet)
    {
        // This early return is the only thing that enforces the reload; shootNum is counted only
        // for shots that pass it.
        if (isLoading)
            return;
        shootNum++;
        if (emitterConfigs[id].firePointAnim != null)
            emitterConfigs[id].firePointAnim.SetTrigger("FireTrigger");

        // Takes one shot's worth off the config's timer, which stays in step with the config's own
        // ready check.
        emitterConfigs[id].shootTimer--;

        // The flag checks here and inside the coroutines keep at most one sound per soundDuration
        // and one particle burst per fireParticleDuration.
        if (canPlayShootSound)
            StartCoroutine(PlayShootSound());

        if (canPlayFireParticle)
            StartCoroutine(CreateFireParticle());

        if (createBullet)
        {
            CreateBullet(id);
        }
    }

    // 发射声音
    IEnumerator PlayShootSound()
    {
        // The flag is cleared before the wait, so calls made during the wait do nothing.
        if (canPlayShootSound)
        {
            canPlayShootSound = false;
            this.GetComponent<AudioSource>().PlayOneShot(shootSound);
            yield return new WaitForSeconds(soundDuration);
            canPlayShootSound = true;
        }
    }

    // 发射粒子
    IEnumerator CreateFireParticle()
    {
        if (canPlayFireParticle)
        {
            canPlayFireParticle = false;
            // Spawns a muzzle particle at every config's fire point, not only the one that fired,
            // parents it to this emitter and destroys it after 0.5 s.
            for (int i = 0; i < emitterConfigs.Length; i++)
            {
                if (emitterConfigs[i].fireParticle != null)
                {
                    GameObject firePar = Instantiate(emitterConfigs[i].fireParticle) as GameObject;
                    firePar.transform.parent = transform;
                    firePar.transform.position = emitterConfigs[i].firePoint.position;
                    firePar.transform.rotation = emitterConfigs[i].firePoint.rotation;
                    Destroy(firePar, 0.5f);
                }
            }
            yield return new WaitForSeconds(fireParticleDuration);
            canPlayFireParticle = true;
        }
    }

    // 怪物受伤粒子
    void CreateMonsterHurtParticle(int id, Vector3 pos)
    {
        // Started by name with the hit point as its argument; the id argument is not used.
        StartCoroutine("CreateMonsterHurtParticleNumerator", pos);
    }

    /// <summary>
    /// Throttled by fireParticleDuration, like the muzzle flash. The effect is unparented at the
    /// hit point and destroyed after 1 s.
    /// </summary>
    IEnumerator CreateMonsterHurtParticleNumerator(Vector3 pos)
    {
        if (canPlayMonsterHurtParticle)
        {
            canPlayMonsterHurtParticle = false;
            if (exploreEffect != null)
            {
                GameObject prefab = Instantiate(exploreEffect, pos, exploreEffect.transform.rotation) as GameObject;

                Destroy(prefab, 1);
            }
            yield return new WaitForSeconds(fireParticleDuration);
            canPlayMonsterHurtParticle = true;
        }
    }

    //创建子弹
    void CreateBullet(int id)
    {
        // Only the horizontal rotating barrage type spawns a bullet object here; every other type
        // falls through without creating one.
        switch (type)
        {
            case BulletEmitterType.单粒子弹:
                break;
            case BulletEmitterType.激光:
                break;
            case BulletEmitterType.自由方向弹幕:
                break;
            case BulletEmitterType.水平旋转弹幕:
                // Taken from the spawn pool by prefab, so the object may be a reused bullet, which
                // is why the component cache below is needed.
                bulletObj = SpawnManager.Instance.GetSpawnObjectByPrefab(emitterConfigs[id].bulletPrefab);
                
                bulletObj.SetActive(true);
                bulletObj.transform.parent = null;
                bulletObj.transform.position = emitterConfigs[id].firePoint.position;
                bulletObj.transform.rotation = emitterConfigs[id].firePoint.rotation;
                // NGUITools.SetLayer applies layer 0 to the object and its children.
                NGUITools.SetLayer(bulletObj, 0);
                Bullet bullet;
                if (bulletComponentDic.ContainsKey(bulletObj))
                {
                    bullet = bulletComponentDic[bulletObj];
                }
                else
                {
                    bullet = bulletObj.GetComponent<Bullet>();
                    bulletComponentDic.Add(bulletObj, bullet);
                }
                // Hero bullets cycle through the offsets 2, 0, -2, 0, giving one offset per
                // bullet, so five shots use 2, 0, -2, 0, 2.
                if (isHero)
                {
                    bullet.Init(fireTargetPos, angleoffsetList[angleoffsetIndex]);
                    angleoffsetIndex++;
                    if (angleoffsetIndex >= angleoffsetList.Length)
                        angleoffsetIndex = 0;
                }
                else
                    bullet.Init(fireTargetPos, 0);
                break;
            default:
                break;
        }
    }
    //更新激光运动
    public void UpdateLaser()
    {
        // While the left button is held, firePoint turns toward the world point laserLength units
        // along the mouse ray, and the parented laser follows it.
        if (Input.GetMouseButton(0))
        {
            if (!laser.active)
                laser.SetActive(true);
            Vector3 raycastPos = Cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, laserLength));
            firePoint.rotation = Quaternion.LookRotation(raycastPos - transform.position);
        }
        else
        {
            laser.SetActive(false);
        }
    }
    private void UpdateFreeBullet()
    {
        if (Input.GetMouseButton(0))
        {
            // The crosshair sits above the mouse by crossOffset times screen height; for example,
            // 0.1 on a 1080 px screen is 108 px higher.
            crossPosition = Input.mousePosition + new Vector3(0, Screen.height * crossOffset, 0);

            for (int i = 0; i < emitterConfigs.Length; i++)
            {
                if (emitterConfigs[i].CanFire())
                {
                    // Hitscan with a 300-unit range against the Obstacle and Npc layers; no bullet
                    // object is created, since Fire is called with false below.
                    if (Physics.Raycast(Cam.ScreenPointToRay(crossPosition),
                                            out hit, 300, enemyLayer))
                    {
                        float damage ;
                        if (PlayerControl.Instance.isUseAttribute)
                        {
                            // Damage comes from the player's attributes, which may set isCrit,
                            // when isUseAttribute is on; otherwise the config's fixed bulletDamage
                            // is used.
                            damage = PlayerControl.Instance.playerAttribute.GetAttackDamage(ref isCrit);
                        }
                        else
                        {
                            damage = emitterConfigs[i].bulletDamage;
                        }
                        // The damage number is placed damageOffset.x along the hit's left and
                        // damageOffset.y along its up axis from the hit point.
                        hit.transform.SendMessageUpwards("OnHurt", damage, SendMessageOptions.DontRequireReceiver);
                        //伤害飘字
                        if (LTUIInterface.instance != null && showDamageNumber)
                            LTUIInterface.instance.ShowBulletDamage((int)damage, hit.point - hit.transform.right * damageOffset.x + hit.transform.up * damageOffset.y, isCrit, hit.transform);

                        if (canPlayMonsterHurtParticle)
                            CreateMonsterHurtParticle(i, hit.point);
                    }

                    // Fire runs whether or not the ray hit anything, so misses still use up
                    // magazine shots and timer.
                    Fire(i, false);
                }


            }
            //子弹落点
            fireTargetPos = Cam.ScreenToWorldPoint(new Vector3(crossPosition.x, crossPosition.y, laserLength));
            // Only the main emitter moves the UI crosshair, so several emitters do not fight over
            // it.
            if (isMain)
            {
                if (LTUIInterface.instance != null)
                    LTUIInterface.instance.SetCrossPosition(crossPosition, false, false);
            }
            // Barrels keep their aim while reloading.
            if (!isLoading)
                UpdateFirePoint();
        }
    }

    /// <summary>
    /// Outside the mode where GuideContro equals -2, firing is free. In that mode, at least
    /// fireCost of item 2 is needed; otherwise the buy UI opens and the grace period and key state
    /// are cleared, so a release cannot keep firing.
    /// </summary>
    bool CheckBulletNum()
    {
        if (GameDataManager.getVali(G_DataType.GuideContro, false) != -2)
        {
            return true;
        }
        else
        {
            if (ItemManager.instance.GetItem(2).Count >= fireCost)
            {
                return true;
            }
            else
            {
                LTUIInterface.instance.BuyMonsterModelCoin();
                delaytime = 0;
                isKeyPress = false;
                return false;
            }
        }
    }


    int angleoffsetIndex = 0;
    /// <summary>
    /// Per-bullet angle offsets for hero bullets, cycled by CreateBullet.
    /// </summary>
    float[] angleoffsetList = { 2, 0, -2, 0 };
    bool isKeyPress = false;//玩家是否按下
    public float DelayTime = 0.5f;//允许继续射击的保护时间,例如玩家按下鼠标左键，并在0.5秒内继续按下左键，由于这次射击是刚从0.5秒的限制秒解除的，所以也是有效的；防止发生点击一次，吃技能一次；
    float delaytime = 0;//可以继续射击的保护时间,例如玩家按下鼠标左键，并在0.5秒内继续按下左键，由于这次射击是刚从0.5秒的限制秒解除的，所以也是有效的；防止发生点击一次，吃技能一次；
    Vector3 delayPressPos;
    /// <summary>
    /// Fires pooled bullets at the ground point under the cursor while the button is held, and for
    /// DelayTime seconds after release at the last held position. A press during that grace period
    /// resumes normal tracking at once.
    /// </summary>
    private void UpdateHorizonDirect()
    {
        // Recomputed every step from the screen height; for example, a 1000 px tall screen gives
        // 150 and 920.
        ignoreY = Screen.height * 0.15f;
        ignoreY2 = Screen.height * 0.92f;
        if (Input.GetMouseButton(0) || delaytime > 0)
        {
            // A delaytime of zero here means the button is really down and no grace period is
            // running, so tracking follows the mouse and records the position for any later grace
            // period.
            if (delaytime == 0)
            {
                isKeyPress = true;
            }
            if (isKeyPress)
            {
                crossPosition = Input.mousePosition;
                delayPressPos = crossPosition;
            }
            else
            {
                if (Input.GetMouseButton(0))
                {
                    isKeyPress = true;
                    delaytime = 0;
                }
                else
                {
                    // During the grace period, firing continues at the recorded position while the
                    // remaining time counts down to zero.
                    crossPosition = delayPressPos;
                    delaytime -= Time.deltaTime;
                    if (delaytime < 0)
                        delaytime = 0;
                }
            }
            // Presses below ignoreY return before any timer advances, so those steps neither fire
            // nor move the crosshair.
            if (crossPosition.y < ignoreY)
                return;

            // In the paid mode, presses above ignoreY2 are dropped when the player cannot afford
            // one shot.
            if (GameDataManager.getVali(G_DataType.GuideContro, false) == -2)
            {
                if (crossPosition.y > ignoreY2 && ItemManager.instance.GetItem(2).Count < fireCost)
                {//钻石不足
                    return;
                }
            }
            Ray ray = Cam.ScreenPointToRay(crossPosition);
            // Ground hits with unlimited range give the target; a miss falls back to the point
            // laserLength units along the ray.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, groundLayer))
            {
                fireTargetPos = hit.point;
            }
            else
            {
                fireTargetPos = Cam.ScreenToWorldPoint(new Vector3(crossPosition.x, crossPosition.y, laserLength));
            }
            // For this type UpdateFirePoint also flattens fireTargetPos.y to the player
            // container's height, so the bullets created below get a level target.
            UpdateFirePoint();
            curTime = Time.time;
            isfire = false;
            for (int i = 0; i < emitterConfigs.Length; i++)
            {
                emitter = emitterConfigs[i];
                // A timer fires at 0.001 or more and then drops by 1, so it has to climb back from
                // about -1. For example, a showRate of 5 with 0.02 s steps adds 0.1 per step,
                // which fires every 10 steps, or 5 times a second.
                emitter.shootTimer += Time.deltaTime * emitter.showRate;
                if (emitter.shootTimer >= 0.001f && CheckBulletNum())
                {
                    if (emitter.firePointAnim != null)
                        emitter.firePointAnim.SetTrigger("FireTrigger");
                    emitter.shootTimer--;
                    CreateBullet(i);
                    // Muzzle particles and sound are throttled by timestamps rather than
                    // coroutines; nextFireParticleTime is advanced only after the loop, so every
                    // config that fires in one step gets its flash.
                    if (curTime > nextFireParticleTime)
                    {
                        if (emitter.fireParticle != null)
                        {
                            GameObject firePar = Instantiate(emitter.fireParticle, emitter.firePoint.position, emitter.firePoint.rotation) as GameObject;
                            firePar.transform.parent = self;
                            Destroy(firePar, 0.5f);
                        }
                    }
                    isfire = true;

                    // isfire was just set, so the charge depends only on the mode. In the paid
                    // mode each bullet costs fireCost, and two configs firing in one step cost
                    // twice that.
                    if(isfire&& GameDataManager.getVali(G_DataType.GuideContro, false) == -2)
                    {
                        ItemManager.instance.UseItemWithoutLog(2, fireCost);
                        LTUIInterface.instance.AddCoinUseInDaLuanDou(fireCost);
                    }
                }
            }

            if (isfire)
            {
                if (curTime > nextPlaySoundTime)
                {
                    if (MusicManager.instance.IsMusicOn)
                        GetComponent<AudioSource>().PlayOneShot(shootSound);
                    nextPlaySoundTime = curTime + soundDuration;
                }
                nextFireParticleTime = curTime + fireParticleDuration;
            }
            if (LTUIInterface.instance != null)
                LTUIInterface.instance.SetCrossPosition(crossPosition, false, false);
        }
        else
        {
            if (isKeyPress)
            {
                //松键
                isKeyPress = false;
                delaytime = DelayTime;
            }
            else
            {
                // When idle, only negative timers advance, so waiting cannot bank more than the
                // one step that crosses zero.
                for (int i = 0; i < emitterConfigs.Length; i++)
                {
                    emitter = emitterConfigs[i];

                    if (emitter.shootTimer < 0)
                    {
                        emitter.shootTimer += Time.deltaTime * emitter.showRate;
                    }
                }
            }

        }
    }

    /// <summary>
    /// 更新发射点朝向
    /// </summary>
    private void UpdateFirePoint()
    {
        // With more than two configs, the non-horizontal types aim config 2 instantly and copy its
        // rotation to configs 0 and 1.
        if (emitterConfigs.Length > 2)
        {
            if (type == BulletEmitterType.水平旋转弹幕)
            {
                // The horizontal type turns the whole player container around the vertical axis
                // only, because the target's height is first set to the container's own height.
                fireTargetPos.y = playerContainerTran.position.y;
                playerContainerTran.rotation = Quaternion.LookRotation(fireTargetPos - playerContainerTran.position);
            }
            else
            {
                emitterConfigs[2].firePoint.rotation = Quaternion.LookRotation(fireTargetPos - emitterConfigs[2].firePoint.position);
                emitterConfigs[0].firePoint.rotation = emitterConfigs[2].firePoint.rotation;
                emitterConfigs[1].firePoint.rotation = emitterConfigs[2].firePoint.rotation;
            }
        }
        else
        {
            if (type == BulletEmitterType.水平旋转弹幕)
            {
                fireTargetPos.y = playerContainerTran.position.y;
                playerContainerTran.rotation = Quaternion.LookRotation(fireTargetPos - playerContainerTran.position);
            }  
            else
            {
                // With two or fewer configs the barrels turn smoothly; at 0.02 s steps the blend
                // factor is 0.16, so each step covers 16% of the remaining angle.
                if (emitterConfigs[0].firePoint != null)
                    emitterConfigs[0].firePoint.rotation = Quaternion.Lerp(
                                                           emitterConfigs[0].firePoint.rotation,
                                                          Quaternion.LookRotation(fireTargetPos - emitterConfigs[0].firePoint.position),
                                                           Time.deltaTime * 8);
                if (emitterConfigs.Length > 1)
                    emitterConfigs[1].firePoint.rotation = Quaternion.Lerp(
                                                            emitterConfigs[1].firePoint.rotation,
                                                            Quaternion.LookRotation(fireTargetPos - emitterConfigs[1].firePoint.position),
                                                            Time.deltaTime * 8);
            }
        }
    }

    /// <summary>
    /// Passes the upgrade on to every config; level handling happens inside the configs.
    /// </summary>
    public void Upgrade()
    {
        foreach (var item in emitterConfigs)
        {
            item.Upgrade();
        }
    }

    /// <summary>
    /// Passes the target level on to every config.
    /// </summary>
    public void Upgrade(int level)
    {
        foreach (var item in emitterConfigs)
        {
            item.Upgrade(level);
        }
    }
}
