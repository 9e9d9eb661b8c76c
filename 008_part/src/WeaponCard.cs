/*
 * Shows a weapon's original buff damage as the card's label text.
 */
using UnityEngine;

public class WeaponCard : MonoBehaviour {

	public UILabel WeaponDamage;
	
	public void Show(int WeaponId)
	{
		WeaponDamage.text = RoleWeaponManager.instance.GetOriginBuffDamage(WeaponId).ToString();
	}
}
