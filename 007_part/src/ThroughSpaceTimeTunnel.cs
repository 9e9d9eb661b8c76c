/*
 * When enabled, takes the current role's player model and fires its tunnel animation trigger. It
 * then reparents the model into roleContainer at the local origin with no rotation and schedules
 * this object's destruction after lifeTime seconds.
 */
using UnityEngine;

public class ThroughSpaceTimeTunnel : MonoBehaviour
{
    public Transform roleContainer;

    public float lifeTime = 3;

    private Animator animator;

    public void OnEnable()
    {
        GameObject playerModel = RoleManager.instance.GetPlayerModel(GameDataManager.getCurrentRoleIndex());
        animator = playerModel.GetComponent<Animator>();
        animator.SetTrigger("ThroughTunnelTrigger");
        playerModel.transform.parent = roleContainer;
        playerModel.transform.localPosition = Vector3.zero;
        playerModel.transform.localRotation = Quaternion.identity;
        Destroy(gameObject, lifeTime);
    }
}
