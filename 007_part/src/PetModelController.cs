/*
 * Holds a pet model's id, owning player and orbit flag, and scales the model by scale_fix.
 */
using UnityEngine;

/// <summary>
/// 宠物模型的动画驱动：跟随玩家，记录当前动作
/// </summary>
public class PetModelController : MonoBehaviour
{
    public float scale_fix = 1f;
    [HideInInspector]
    public int petId;
    [HideInInspector]
    public PlayerControl player;
    [HideInInspector]
    public bool isRollAroundPlayer;

    public void setPetId(int petId)
    {
        this.petId = petId;
    }

    public void init(PlayerControl player)
    {
        this.player = player;
    }

    public void playPetRollAroundPlayer()
    {
        isRollAroundPlayer = true;
    }

    public PetFireInfo fireInfo;

    // 模型放入预设后按 scale_fix 适配大小（PetModelManager.GetPetModel 以 SendMessage 调用）
    public void AutoFit()
    {
        // Replaces any existing scale with a uniform one; a scale_fix of 1 gives unit scale.
        transform.localScale = Vector3.one * scale_fix;
    }
}
