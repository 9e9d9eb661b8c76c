/*
 * When the player enters, flags the player character as dead by trigger, sets its rescurrectPoint
 * from this object's point or else the current ground's StartPoint, marks its health dead and
 * dispatches a CharacterDieEvent.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour {
    public Transform rescurrectPoint; 
    public void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            // Once isDieByTrigger is set, later entries do nothing; this class never clears it.
            if(!PlayerControl.Instance.character.isDieByTrigger)
            {
                PlayerControl.Instance.character.isDieByTrigger = true;
                if(rescurrectPoint!=null)
                {
                    PlayerControl.Instance.character.rescurrectPoint = rescurrectPoint.position;
                }else
                {
                    PlayerControl.Instance.character.rescurrectPoint = GroundManager.Instance.curGround.StartPoint.position;
                }
                PlayerControl.Instance.character.healthy.isDie = true;
                CharacterDieEvent dieEvent = new CharacterDieEvent();
                GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, dieEvent);
            }
        }
    }
}
