using UnityEngine;

public class PetWavePosition : MonoBehaviour
{
    public float timeScale = 1;
    public float positionScale = 1;
    Transform self;
	// Use this for initialization
	void Start ()
    {
        self = this.transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // x and z are pinned to 0. The bob has amplitude positionScale and period 2π·timeScale
        // seconds, about 6.28 s at timeScale 1.
        self.localPosition = new Vector3(0, Mathf.Sin(Time.time / timeScale) * positionScale, 0);
    }
}
