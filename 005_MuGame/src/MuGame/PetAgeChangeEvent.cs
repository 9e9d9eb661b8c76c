/*
 * Game event that carries a pet id, always under the constant name PET_AGE_CHANGE_EVT.
 */
using UnityEngine;

namespace MuGame

{
	public class PetAgeChangeEvent : GameEvent {
		public const string Name = "PET_AGE_CHANGE_EVT";
		public int petID;

		public PetAgeChangeEvent(int petID) :base(Name)
		{
			this.petID = petID;
		}
	}
}
