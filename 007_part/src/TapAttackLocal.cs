/*
 * Loops the AwaitJump animation until a click or multi-touch raycast hits this object. It then
 * plays DeadFly, reports the hit to the tutorial, and flings the child along this object's back,
 * curving downward, for two seconds. The component only runs while visible, and disabling it
 * returns the child to its local origin.
 */
using UnityEngine;

public class TapAttackLocal : MonoBehaviour {

    Camera Cam;
    public float upSpeed = 0.4f;
    public float gravity = 1;
    public float flySpeed = 40;

    public Animation ani;

    public Transform child;
    float flyTime;
    bool fly = false;
    void Awake()
    {
    }
    void Start () {
        Cam = Camera.main;
        ani.Play("AwaitJump");
        ani.wrapMode = WrapMode.Loop;

	}
    void OnEnable()
    {
        fly = false;
        flyTime = 0;
    }
    void OnDisable()
    {
        child.localPosition = Vector3.zero;
    }
	// Update is called once per frame
	void Update ( )
    {

        if ((Input.GetMouseButtonDown(0) || Input.touchCount > 1) && !fly)
        {
            Ray ring = Cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ring, out hit, 1000f))
            {
                if (hit.transform == transform)
                {//被攻击到
                    ani.Play("DeadFly");
                    fly = true;
                    Debug.LogWarning("Be Attack!!!");
                    if (TutorialManager.Instance.IsTutorial)
                    {
                        TutorialManager.Instance.InputCorrect();
                    }
                }
            }
            else
            {
                Debug.LogWarning("Miss!!!");
            }
        }
        if (fly)
        {
            flyTime += Time.deltaTime;
            // The step is the backward axis in child space plus upSpeed minus flyTime times
            // gravity. With upSpeed 0.4 and gravity 1, the added vertical term turns negative
            // after 0.4 seconds.
            child.Translate((child.InverseTransformDirection(-transform.forward).normalized + Vector3.up * upSpeed + Vector3.down * flyTime * gravity) * Time.deltaTime * flySpeed);
            child.RotateAroundLocal(Vector3.zero, 20 * Time.deltaTime);
            if (flyTime > 2f)
            {
                fly = false;
            }
        }
	}

    void OnBecameVisible()
    {
        this.enabled = true;
    }
    void OnBecameInvisible()
    {
        this.enabled = false;
    }
}
