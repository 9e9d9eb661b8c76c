/*
 * Calls CreateWeapons on WeaponUI and OnGunUpgradeHalf on WeaponDriver when their instances exist;
 * isWork makes a nested call during those calls do nothing.
 */
using UnityEngine;

public class UIDriverControl : MonoBehaviour
{
	bool isWork = false;
	public void OnGunUpgradeHalf()
	{
		if(isWork)
		{
		} 
		else
		{
			isWork = true;
			if (WeaponUI.instance != null) {
				WeaponUI.instance.CreateWeapons ();
			}
			if (WeaponDriver.instance != null) {
				WeaponDriver.instance.OnGunUpgradeHalf ();
			}
			isWork = false;
		}



	}

		
	
}
