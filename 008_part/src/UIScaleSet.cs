/*
 * Applies m_UISize when the screen is at least twice as tall as wide; the division is an integer
 * division.
 */
using UnityEngine;

public class UIScaleSet : MonoBehaviour {

	public Vector3 m_UISize=new Vector3(0.9f,1f,1f);

	// Use this for initialization
	void Start () {

		if (Screen.height/Screen.width >= 2) {
			this.transform.localScale = m_UISize;
		}


	}
}
