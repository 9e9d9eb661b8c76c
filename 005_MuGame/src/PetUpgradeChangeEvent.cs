/*
 * Event carrying a pet id, dispatched under the Evt_Tag string.
 */
using UnityEngine;

public class PetUpgradeChangeEvent : GameEvent {
	public const string Evt_Tag = "PetUpgradeChangeEventTag";
	public int petId;

	public PetUpgradeChangeEvent(int petid) : base(Evt_Tag){
			petId = petid;
	}
}
