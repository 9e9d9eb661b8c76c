/*
 * Plays a pet skill cutscene. OnEnable fires the pet skill trigger and sets the pet id on the main
 * and camera animators. While the main state is tagged PetSkill, Update spawns the configured
 * particles in time order and ends the cutscene once endTime is passed.
 */
using UnityEngine;

public class PetSkillCGCtrl : LevelCGCtrl
{
    public Animation camAnim;
    public Animator camAnimator;
    public AnimationClip camAnimClip;

    public float endTime;

    public ATMParticleConfig[] ATMParticleConfigs;

    private int part2Step = 0;

    public void OnEnable()
    {
        mainAnim.SetTrigger("PetSkillTrigger");
        int currPetInfo = GameDataManager.getCurrentPetIndex();
        // The current pet index is passed plus one, so index 0 becomes PetID 1.
        mainAnim.SetInteger("PetID", currPetInfo + 1);
        // camAnimClip must be assigned whenever camAnim is, since its name is read here.
        if (camAnim != null) camAnim.Play(camAnimClip.name);
        if (camAnimator != null) camAnimator.SetInteger("PetID", currPetInfo + 1);
        part2Step = 0;
    }

    public void Update()
    {
        if (mainAnim.GetCurrentAnimatorStateInfo(0).IsTag("PetSkill"))
        {
            if (mainAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > endTime)
            {
                // Destroy takes effect after this frame, so UpdateATMPart2 below still runs once
                // more.
                if (OnCGEnd != null) OnCGEnd();
                Destroy(gameObject);
            }
            UpdateATMPart2();
        }
    }

    void UpdateATMPart2()
    {
        if (part2Step < ATMParticleConfigs.Length)
        {
            if (mainAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > ATMParticleConfigs[part2Step].time)
            {
                CreateParticle(ATMParticleConfigs[part2Step]);
                part2Step++;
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
        if (particleConfig.isFollow)
        {
            obj.transform.parent = particleConfig.parent_t;
        }
    }
}
