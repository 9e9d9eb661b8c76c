/*
 * Runs a boss cutscene as a step machine polled every frame. Each Update reads the layer 0
 * normalized time of the hero or boss animator, and once a threshold passes it spawns a particle,
 * plays a sound or zeroes the boss health bar, then advances step. The order is 1 landing, 2 boss
 * smoke, 3 timed hero particle list, 5 boss hurt, 6 win clap and 7 end callback and self-destroy;
 * no case handles 4.
 */
using UnityEngine;

public class BossGolzaCGCtrl : LevelCGCtrl
{
    public int roleID = 1;

    public float landingTime = 0.5f;
    public GameObject ATMLandingParticle;
    public Transform ATMLandingParticleTR;

    public float golzaSmokeTime = 0.5f;
    public GameObject GolzaSmokeParticle;
    public Transform GolzaSmokeTR;

    public ATMParticleConfig[] ATMParticleConfigs;
    public float golzaHurtTime = 0.9f;

    public GameObject GolzaHurtParticle;
    public Transform GolzaHurtParticleTR;

    public Animator atmAnim;
    public Animator golzaAnim;
    public Animator camAnim;

    public int step = 1;

    /// <summary>
    /// Index of the next ATMParticleConfigs entry to spawn; it is reset to 0 whenever step 3
    /// begins.
    /// </summary>
    private int part2Step = 0;
    public float winSoundTime = 0.9f;
    private bool hasWinSoundPlay = false;

    public void OnEnable()
    {
        // Passes roleID to the hero and camera animators as their RoleID parameter; the boss
        // animator is not given it.
        atmAnim.SetInteger("RoleID", roleID);
        camAnim.SetInteger("RoleID", roleID);
    }

    // Update is called once per frame
    void Update()
    {
        switch(step)
        {
            case 1:
                // With no landing particle set, the landing moment is skipped and the boss smoke
                // check starts next frame.
                if (ATMLandingParticle == null)
                {
                    step = 2;
                    return;
                }
                if (atmAnim.GetCurrentAnimatorStateInfo(0).IsName("part1"))
                {
                    if (atmAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > landingTime)
                    {
                        CreateParticle(ATMLandingParticleTR.position, ATMLandingParticle);
                        step = 2;
                    }
                }
                break;
            case 2:
                // A missing landing particle also skips the boss smoke and the skill sound here;
                // that sound is played once in UpdateATMPart2 instead.
                if (ATMLandingParticle == null)
                {
                    step = 3;
                    part2Step = 0;
                    return;
                }
                if (golzaAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > golzaSmokeTime)
                {
                    CreateParticle(GolzaSmokeTR.position, GolzaSmokeParticle);
                    step = 3;
                    part2Step = 0;
                    //播放角色音频
                    MusicManager.instance.PlayRoleSkill(GameDataManager.getCurrentRoleIndex());
                }
                break;
            case 3:
                UpdateATMPart2();
                break;
            case 5:
                if (golzaAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > golzaHurtTime)
                {
                    CreateParticle(GolzaHurtParticleTR.position, GolzaHurtParticle);
                    step = 6;
                    if (LTUIInterface.instance != null) LTUIInterface.instance.UpdateBossBlood(0,0);
                }
                break;
            case 6:
                if(atmAnim.GetCurrentAnimatorStateInfo(0).IsTag("End"))
                {
                    if (atmAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > winSoundTime)
                    {
                        MusicManager.instance.PlayWinClap();
                        step = 7;
                    }
                }
                break;
            case 7:
                // A value past 1 means the End-tagged state has finished at least one full pass;
                // the callback runs before the object is destroyed.
                if (atmAnim.GetCurrentAnimatorStateInfo(0).IsTag("End"))
                {
                    if (atmAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
                    {
                        if(OnCGEnd!=null)OnCGEnd();
                        enabled = false;
                        Destroy(gameObject);
                    }
                }
                break;
        }
    }

    void UpdateATMPart2()
    {
        // Configs are checked only while the hero is in a part2-tagged state, so each time value
        // is measured against that state's normalized time.
        if (atmAnim.GetCurrentAnimatorStateInfo(0).IsTag("part2"))
        {
            if (part2Step < ATMParticleConfigs.Length)
            {
                if (ATMLandingParticle == null&&!hasWinSoundPlay)
                {
                    hasWinSoundPlay = true;
                    MusicManager.instance.PlayRoleSkill(GameDataManager.getCurrentRoleIndex());
                }
                // At most one config spawns per frame: with times 0.2 and 0.5 and normalizedTime
                // already 0.6, config 0 spawns this frame and config 1 the next.
                if (atmAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > ATMParticleConfigs[part2Step].time)
                {
                    CreateParticle(ATMParticleConfigs[part2Step]);
                    part2Step++;
                }
            }
            else
            {
                // Once every config has spawned the boss hurt stage starts; an empty array moves
                // on as soon as part2 plays.
                step = 5;
            }
        }
    }

    void CreateParticle(Vector3 pos, GameObject prefab)
    {
        Instantiate(prefab, pos, prefab.transform.rotation);
    }

    void CreateParticle(ATMParticleConfig particleConfig)
    {
        GameObject obj = (GameObject)Instantiate(particleConfig.effect_p, particleConfig.parent_t.position, particleConfig.effect_p.transform.rotation);
        // Following effects are parented to the anchor and move with it, while the others stay
        // where they spawned in world space.
        if (particleConfig.isFollow)
        {
            obj.transform.parent = particleConfig.parent_t;
        }
    }
}
