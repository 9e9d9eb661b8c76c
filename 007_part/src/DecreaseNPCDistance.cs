/*
 * Sends one DecreaseNPCDistanceEvent carrying distance the first time a Player-tagged collider
 * enters this trigger; disabling and re-enabling the object clears isTrigger and arms it again.
 */
using UnityEngine;

public class DecreaseNPCDistance : MonoBehaviour
{
    public float distance = 10f;

    private bool isTrigger;

    void OnEnable()
    {
        isTrigger = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (!isTrigger)
            {
                isTrigger = true;
                GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new DecreaseNPCDistanceEvent(distance));
            }
        }
    }
}
