using UnityEngine;

/// <summary>
/// Shows a health bar that faces the camera and eases its fill toward the last value given to
/// SetValue.
/// </summary>
public class BossHPBar : MonoBehaviour {

	public new Renderer renderer;
	public Vector3 offSet;
	public Transform bar;
	private Transform self;
	private Transform camTrans;
	public float curValue;
	private float targetValue;

	public float showTime;
	public float hideTime = 1;

	// Use this for initialization
	public void Awake () {
		this.self = transform;
	}
	
	// Update is called once per frame
	public void Update () {
		// Closes a fraction of the gap each frame. At 0.02 s per frame that is 10%.
		curValue = Mathf.Lerp(curValue,targetValue,Time.deltaTime * 5);
		renderer.material.SetFloat("_FillAmount",curValue);
		showTime += Time.deltaTime;
		// The camera is cached on the first frame, and turning starts on the next one.
		if(camTrans==null){
			camTrans = Camera.main.transform;
		}else{
			self.LookAt(camTrans.position,camTrans.up);
		}
	}

	public void SetValue(float value){
		targetValue = value;
		showTime = 0;
		if(!gameObject.active)gameObject.SetActive(true);
	}
}
