/*
 * Animation-event hook that starts the weapon gift panel's card animation.
 */
using UnityEngine;

public class WeaponAniEventMgr : MonoBehaviour {

	public void PlayWeaponGiftAni()
	{
		UIWeaponGiftPanel.instance.PlayCardsAni();
	}
}
