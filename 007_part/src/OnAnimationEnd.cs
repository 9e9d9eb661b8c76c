/*
 * Spawns particle once per enable, when the Animation's animClip passes createTime of its
 * normalized length, at particleTr's pose, and parents it there when isFollow is set.
 */
using UnityEngine;

public class OnAnimationEnd : MonoBehaviour
{
    public AnimationClip    animClip;
    public GameObject       particle;
    private Animation       anim;
    public Transform        particleTr;
    public bool             isFollow;

    [HideInInspector]
    public  bool             isCreate;
    public  float            createTime = 0.6f;

    private void OnEnable()
    {
        anim = GetComponent<Animation>();
        isCreate = false;
        // With no particle there is nothing to spawn, so it counts as already created.
        if (particle == null)
            isCreate = true;
    }
    private void Update()
    {
        if(!isCreate && anim[animClip.name].normalizedTime > createTime)
        {
            isCreate = true;
            GameObject obj = Instantiate(particle, particleTr.position, particleTr.rotation) as GameObject;
            if(isFollow)
            {
                obj.transform.parent = particleTr;
            }
        }
    }
}
