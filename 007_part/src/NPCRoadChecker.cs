/*
 * Raycasts ahead of an NPC against the Obstacle layer and swipes it to another track when
 * something is hit.
 */
using UnityEngine;

/// <summary>
/// NPC的路况检测：前方有障碍时换道躲开
/// </summary>
public class NPCRoadChecker : MonoBehaviour
{
    [HideInInspector]
    public NPCControl npcCtrl;
    public float checkDistance = 15f;
    int layerMask;
    RaycastHit hitInfo;

    public void Init()
    {
        // Init has to run first; until then the mask is zero and the raycast hits nothing.
        layerMask = 1 << LayerMask.NameToLayer("Obstacle");
    }

    public void checkRoadObstacle()
    {
        if (npcCtrl == null || npcCtrl.character == null)
            return;
        Transform trans = npcCtrl.trans != null ? npcCtrl.trans : transform;
        // Casts from one unit above the position; a trackId below 1 steers right, otherwise left.
        if (Physics.Raycast(trans.position + Vector3.up, trans.forward, out hitInfo, checkDistance, layerMask))
            npcCtrl.HandleControl(npcCtrl.character.trackId < 1 ? SwipeDir.Right : SwipeDir.Left);
    }
}
