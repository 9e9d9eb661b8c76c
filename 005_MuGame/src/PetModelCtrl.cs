/*
 * Sets the model's "EvoLevel" Animator integer from the pet's evolution level, read through
 * PetManager.
 */
using UnityEngine;

/// <summary>
/// 宠物模型的外观: 按宠物的进化等级设置模型 Animator 的 "EvoLevel"
/// </summary>
public class PetModelCtrl : MonoBehaviour
{
    // 模型对应的宠物
    public int m_PetId;

    private Animator animator;

    public void UpdatePetModel()
    {
        ShowModel(PetManager.SharedPetManager().GetPetAttribute(m_PetId).m_EvoLevel);
    }

    // 显示下一个进化等级的外观
    public void ShowNextModel()
    {
        // Previews one level ahead by passing the stored level plus one; the stored level is only
        // read.
        ShowModel(PetManager.SharedPetManager().GetPetAttribute(m_PetId).m_EvoLevel + 1);
    }

    private void ShowModel(int evoLevel)
    {
        // The Animator is looked up on first use and cached; if none is found, nothing is set.
        if (animator == null)
        {
            animator = GetComponentInChildren<Animator>();
        }
        if (animator != null)
        {
            animator.SetInteger("EvoLevel", evoLevel);
        }
    }
}
