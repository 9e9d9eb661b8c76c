/*
 * Forwards PlayWeaponGiftAni to UIKillBeastPanel.instance.OnChestOpen, so that panel instance must
 * exist when it runs.
 */
using UnityEngine;

public class ChestAniEvent : MonoBehaviour
{
	public void PlayWeaponGiftAni()
	{
		UIKillBeastPanel.instance.OnChestOpen ();
	}

}
