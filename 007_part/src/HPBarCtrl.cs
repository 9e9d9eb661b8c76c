/*
 * Shows a health fraction through the material's _FillAmount, easing toward the last SetValue
 * value, turning toward the main camera, and hiding itself hideTime seconds after the last
 * SetValue.
 */
using UnityEngine;

public class HPBarCtrl : MonoBehaviour {
    public MonsterControl master;

    public Renderer renderer;

    public Vector3 offSet;

    public Transform bar;

    private Transform self;

    private Transform camTrans;

    private float curValue;
    private float targetValue;

    public float showTime;
    public float hideTime = 1.0f;

    public void Awake() {
        self = transform;
    }

    /// <summary>
    /// Reparents the bar under the monster's HPTrans and unlinks it from its previous master so
    /// only one monster refers to it; the value is set without easing.
    /// </summary>
    public void SetMaster(MonsterControl monster,float value) {
        self.parent = monster.HPTrans;
        self.localPosition = offSet;
        if (master != null) master.HPBar = null;
        if (monster != null) {
            master = monster;
            master.HPBar = this;
        }
        curValue = value;
        targetValue = curValue;
    }

    public void Update() {
        // Moves about a twelfth of the remaining gap each frame at 60 fps, since 5 × 1/60 ≈ 0.083.
        curValue = Mathf.Lerp(curValue, targetValue, Time.deltaTime * 5);
        renderer.material.SetFloat("_FillAmount", curValue);

        showTime += Time.deltaTime;

        if (showTime > hideTime) gameObject.SetActive(false);

        if (camTrans == null) {
            // The camera is looked up on the first frame, and turning toward it starts on the
            // next.
            camTrans = Camera.main.transform;
        }
        else
        {
            self.LookAt(camTrans.position, camTrans.up);
        }
	}

    public void SetValue(float value) {
        targetValue = value;
        showTime = 0;
        if (!gameObject.active) gameObject.SetActive(true);
    }
}
