/*
 * Drives a UI character's Animator through named triggers and parameters. The Animator is found on
 * this object or a child in Awake. PlaySelect records the selected index and adds
 * PlayerModelAniListener to the Animator's object. That listener's animation callbacks go by
 * SendMessage to the Animator's parent, which is this object when the Animator sits on a direct
 * child. ShowRoleEffect then spawns an effect prefab for the recorded index, but only after
 * ShowEffect has been called. Without an Animator, each Play method only logs.
 */
using UnityEngine;

public class UIAnimatorControl : MonoBehaviour
{
    public Animator animator;
    GameObject effect;
    int roleIndex = 0;
    bool showEffect = false;
    void Awake()
    {
        // Searches this object first, then its children.
        animator = this.GetComponentInChildren<Animator>();
        if (animator == null)
        {
            Debug.LogError("子物体没有animator");
        }
    }

    public void PlaySelect(int aniId = 0, bool fromLeft = true, bool isSelectIn = true, bool isTakeWeapon = false)
    {
        if (animator != null)
        {
            roleIndex = aniId;
            // The listener is added once, so repeated selections do not stack copies.
            if (animator.GetComponent<PlayerModelAniListener>() == null)
            {
                animator.gameObject.AddComponent<PlayerModelAniListener>();
            }
            animator.SetTrigger("UI_IsPlaySelect");
            animator.SetInteger("UI_SelectId", aniId);
            animator.SetBool("UI_SelectLeft", fromLeft);
            animator.SetBool("UI_SelectIn", isSelectIn);
            animator.SetBool("takeWeapon", isTakeWeapon);


        }
        else
        {
            Debug.Log("animator is null");
        }

    }

    public void PlayIdle(int roleId = 0)
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsPlayUpgradeIdle");
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    public void PlayEnterUpgrade()
    {
        if (animator != null)
        {
            Debug.Log("PlayEnterUpgrade");
            animator.SetTrigger("UI_IsEnterUpgrade");
           
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    public void PlayUpgrade(int roleId = 0)
    {
        if (animator != null)
        {
            // Role 102 uses its own upgrade trigger, and every other id shares the default one.
            if (roleId == 102)
            {
                animator.SetTrigger("UI_IsPlayUpgrade2");
            }
            else
            {
                animator.SetTrigger("UI_IsPlayUpgrade");
            }
        
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    public void PlayHurt(int roleId = 0)
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsPlatHurt");
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    public void PlayOnDriver()
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsOnDriver");
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 与蹲下动画重叠  障碍物
    /// </summary>
    public void PlayHunkerAnim()
    {
        if (animator != null)
        {
            animator.SetTrigger("HunkerTrigger"); 
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// CG    StartSelectRole   
    /// </summary>
    public void PlayCGStartSelectRole()
    {
        if (animator != null)
        {
            animator.SetTrigger("CGStartSelectRole"); 
        }
        else
        {
            Debug.Log("animator is null");
        }
    }


    public void ShowEffect()
    {
        showEffect = true;
    }

    /// <summary>
    /// Nothing in this class clears showEffect, so once ShowEffect runs, every later callback
    /// spawns an effect.
    /// </summary>
    public void ShowRoleEffect()
    {
        if (!showEffect)
        {
            return;
        }
        // The prefab name comes from roleIndex + 1, so aniId 0 loads "RoleEffect1".
        GameObject go = Resources.Load("Players/UISelectRoleEffect/RoleEffect" + (roleIndex + 1)) as GameObject;
        // Any earlier effect is destroyed, so only one exists at a time.
        if (effect != null)
        {
            UnityEngine.Object.Destroy(effect);
        }
        effect = UnityEngine.Object.Instantiate(go);
        effect.transform.parent = this.transform;
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = Vector3.zero;

        for (int i = 0; i < effect.transform.childCount; ++i)
        {
            Transform childEffect = effect.transform.GetChild(i);
            var configer = childEffect.GetComponent<ParticleToBone>();
            if (configer == null)
                continue;
            // The bone path is relative to this transform and starts with the name of its first
            // child.
            Transform bone = this.transform.FindChild(this.transform.GetChild(0).name + "/" + configer.BoneName);
            if (bone == null)
                continue;

            // Reparenting removes the child from the effect, so the next child moves down into
            // index i. For example, with children A and B, after A moves B becomes index 0, and
            // the decrement keeps B from being skipped.
            i--;
            childEffect.transform.parent = bone;
            childEffect.transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// 烘培动画特效 在物品上的
    /// </summary>
    public void ShowBakeEffect()
    {
     
    }
}
