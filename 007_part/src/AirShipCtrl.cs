/*
 * Turns off every fire point when enabled, then on the start-animation callback hides each weapon
 * renderer and turns its matching fire point back on.
 */
using UnityEngine;


class AirShipCtrl : MonoBehaviour {

	public Transform[] firePoints;
	public Transform[] weapons;
	public float aniSpeed = 2;

	public void OnEnable(){
		for(int i=0; i<weapons.Length; i++){
			firePoints[i].gameObject.SetActive(false);
		}
	}

	public void OnStartAnimOver(){
		for(int i=0; i<weapons.Length; i++){
			weapons[i].GetComponent<Renderer>().enabled = false;
			firePoints[i].gameObject.SetActive(true);
		}
	}
}
