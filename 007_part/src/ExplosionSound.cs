/*
 * Plays the bomb sound once on Awake, only if music is switched on.
 */
using UnityEngine;

public class ExplosionSound : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	    if(MusicManager.instance != null && MusicManager.instance.IsMusicOn)
        {
            MusicManager.instance.PlayBomb();
        }
	}
}
