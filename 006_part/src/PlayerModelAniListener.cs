/*
 * Relays animation callbacks from the model to its parent by SendMessage, which calls any matching
 * method there.
 */
using UnityEngine;

public class PlayerModelAniListener : MonoBehaviour
{

    public void ShowRoleEffect()
    {
        transform.parent.SendMessage("ShowRoleEffect");
    }

    /// <summary>
    /// 烘培动画特效 在物品上的
    /// </summary>
    public void ShowBakeEffect()
    {
        transform.parent.SendMessage("ShowRoleEffect");
    }
}
