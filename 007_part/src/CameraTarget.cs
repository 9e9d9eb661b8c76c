using UnityEngine;

public class CameraTarget : MonoBehaviour {

    public Transform player;
    public static float height = 11;
    public float damp = 5;
    private float curY;

    private float heightMulti = 1f;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // height is static and shared by every instance. Damp 5 at 60 fps closes about 8% of the
        // gap each frame.
        curY = Mathf.Lerp(curY, height * heightMulti, Time.deltaTime * damp);
        transform.localPosition = new Vector3(0, curY, 15);
	}
}
