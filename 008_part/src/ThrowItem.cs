/*
 * Simulates a thrown reward that bounces and then flies to a target. ResetAni places it at the
 * left or right start and gives it a launch velocity. FixedUpdate applies gravity and damped
 * bounces at FloorPos.y until the bounces are used up, then waits StayTime, which a click on its
 * collider cuts short. After the wait it grants a random coin amount from CoinNums, has the
 * kill-beast panel show it and tweens to TargetPos; onMoveToTarget runs the callback passed to
 * ResetAni.
 */
using UnityEngine;

public class ThrowItem : MonoBehaviour
{
	[UniName("左起始")]public Vector3 FromPosL;
	[UniName("右起始")]public Vector3 FromPosR;
	[UniName("弹起位置")]public Vector3 FloorPos;
	[UniName("移向的目标")]public Vector3 TargetPos;

	[UniName("抛出力度")]public float Power = 10f;
	[UniName("抛出的角度")]public float Angle = 15f;
	[UniName("角度偏移")]public float AngleOffset = 1f;
	[UniName("重力")]public float Gravity = -10f;
	[UniName("衰减率")]public float Damping = 0.6f;
	[UniName("弹跳次数")]public int BounceCount = 3;
	[UniName("弹跳结束停留时间")]public float StayTime = 3f;

	public int[] CoinNums;

	public TweenPosition TpCurve;
	public TweenRotation TrCurve;

	/// <summary>
	/// Vertical gravity velocity, rebuilt each step from Gravity times the time since launch or the
	/// last bounce.
	/// </summary>
	Vector3 GritySpeed = Vector3.zero;
	Vector3 MoveSpeed;

	float dTime;
	/// <summary>
	/// Set on touching the floor, so one contact counts as one bounce until the item rises above
	/// FloorPos.y again.
	/// </summary>
	bool changeFlag = false;
	bool bounceFlag = true;

	bool startMoveFlag = false;
	[HideInInspector]public float tempStayTime;
	bool stayflag = false;
	int tempCount;
	float startAngle;
	Quaternion tempAngle;
	CallBack_Void aniEndCallback;

	public GameObject coinParticle;

	void Start()
	{

	}

	void FixedUpdate()
	{
		if (bounceFlag) {
			if (tempCount > 0) {
				if (transform.localPosition.y <= FloorPos.y && !changeFlag) {
					// Rebound speed is the fall speed reduced by Damping, pointed along the launch
					// angle: with Damping 0.6, a fall speed of -10 gives 4 upward.
					MoveSpeed = tempAngle * new Vector3 (0, -GritySpeed.y * (1.0f - Damping), 0);
					dTime = 0;
					changeFlag = true;
					tempCount -= 1;

					// A rebound of 0.5 or less ends bouncing early, because tempCount -1 sends the
					// next step to the stay phase.
					if (MoveSpeed.y <= 0.5f) {
						if (tempCount > 0) {
							tempCount = -1;
						}
					}
				} else {
					// dTime restarts at each bounce, so gravity builds up again from zero.
					GritySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);
					transform.Translate (MoveSpeed * Time.fixedDeltaTime);
					transform.Translate (GritySpeed * Time.fixedDeltaTime);
					if (transform.localPosition.y > FloorPos.y) {
						changeFlag = false;
					}
				}
			} else {
				bounceFlag = false;
				stayflag = true;
			}
		}

		if (stayflag) {
			tempStayTime -= Time.fixedDeltaTime;
			if (tempStayTime <= 0) {
				stayflag = false;
				startMoveFlag = true;
			}
		}

		if (startMoveFlag) {
			startMoveFlag = false;
			onBounceAniEnd ();
		}
	}

	void Update()
	{
		if (stayflag) {
			// Only during the wait: a ray from the UI camera that hits this object's collider ends
			// the wait.
			if (Input.GetMouseButton (0)) {
				Ray ray = UICamera.currentCamera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					Debug.DrawLine (ray.origin, hit.point);
					GameObject gameObj = hit.collider.gameObject;
					if (gameObj == gameObject) {
						OnClickItem ();
					}
				}
			}
		}
	}

	public void ResetAni(bool toLeft = true,CallBack_Void callback = null)
	{
		bounceFlag = true;
		startMoveFlag = false;
		stayflag = false;
		tempStayTime = StayTime;
	
		aniEndCallback = callback;

		TrCurve.ResetToBeginning ();
		TrCurve.enabled = false;

		Vector3 startPos = toLeft ? FromPosL : FromPosR;
		tempCount = BounceCount;

		transform.localPosition = startPos;
		// Example: Angle 15 with AngleOffset 1 gives a tilt between 14 and 16 degrees, negated for
		// a right-side start.
		float randAngle = Random.Range (-AngleOffset, AngleOffset);
		startAngle = Angle + randAngle;
		startAngle = toLeft ? startAngle : -startAngle;
		// Rotates up by the tilt about Z and scales it by Power to get the launch velocity.
		MoveSpeed = Quaternion.Euler (new Vector3 (0, 0, startAngle)) * Vector3.up * Power;
		dTime = 0;
		tempAngle = Quaternion.Euler (new Vector3 (0, 0, startAngle));
	}

	void onBounceAniEnd()
	{
		int randCoinNumSrc = Random.Range (0, CoinNums.Length);
		int num = CoinNums [randCoinNumSrc];
		Vector3 pos = transform.localPosition;
		// Caps the tip's x at 300 before it is shown.
		if (pos.x > 300) {
			pos.x = 300;
		}
		UIKillBeastPanel.instance.ShowCoinNumTips (num,pos);
		ItemManager.instance.AddItem (ItemID.金币, num);

		TpCurve.from = transform.localPosition;
		TpCurve.to = TargetPos;
		TpCurve.ResetToBeginning ();
		TpCurve.PlayForward ();

		TrCurve.ResetToBeginning ();
		TrCurve.PlayForward ();

		coinParticle.SetActive(true);
	}

	public void onMoveToTarget()
	{
		if (aniEndCallback != null) {
			aniEndCallback ();
		}
	}

	public void OnClickItem()
	{
		if (stayflag) {
			// Zeroing the remaining wait lets the next FixedUpdate start the flight.
			tempStayTime = 0;
		}
	}
}
