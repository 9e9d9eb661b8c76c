/*
 * When a Ground-layer collider enters the trigger, raycasts straight down against that layer and
 * spawns particle at the hit point.
 */
using UnityEngine;

public class OnHitGround : MonoBehaviour
{

    public GameObject particle;
    public void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.gameObject.name);
        if(col.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            RaycastHit hitInfo;
            // The mask 1 << layer restricts the ray to the Ground layer.
            if (Physics.Raycast(transform.position, -Vector3.up, out hitInfo, Mathf.Infinity, 1 << LayerMask.NameToLayer("Ground")))
            {
                Instantiate(particle, hitInfo.point, Quaternion.identity);
            }
        }
    }
}
