/*
 * Event carrying a pet animation state, dispatched under the TAG string.
 */
using UnityEngine;

public class PetUIAnimChangeEvent : GameEvent {
	public const string TAG = "evt_pet_ui_anim_change";

	public PetAnimState animState;

	public PetUIAnimChangeEvent(PetAnimState animState) : base(TAG) {
		this.animState = animState;
	}
}
