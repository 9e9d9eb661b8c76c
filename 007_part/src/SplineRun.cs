/*
 * Character state that moves the player along a SplineController path for the length of the
 * spline, then asks to switch back to the Running state. Reset must be called with a controller
 * before Move, because MoveForward samples splineCtrl every frame. On each frame it advances a
 * time along the spline, works out the vertical offset from a jump, flight or easing back down,
 * and then offsets sideways by track. Swipes start jumps, rolls and track changes, which
 * MoveForward then picks up through the character's flags and trackId.
 */
using UnityEngine;

public class SplineRun : CharacterState
{
	private CharacterControl playerCtrl;
	private Quaternion targetRot;
	private float y;
	private Vector3 moveDir;
	public SplineController splineCtrl;
	public float updateTime;
	public Transform playerTransform;
	private Vector3 camMoveDirect;
	public Transform CUBE;
	
	private Vector3 splinePosition;
	private Vector3 preSplinePosition;
	private Vector3 moveDirect;
	private float shift;
	public float height;
	
	private Vector3 shiftPoint;
	
	private float jumpTime;
	
	public float rotSpeed = 10;


	private bool isInAir;
	
	public override void Init ()
	{
		base.Init ();
		playerCtrl = (CharacterControl)GetComponent<CharacterControl>();
		character = playerCtrl.character;
		playerTransform = playerCtrl.transform;
		
	}
	
	/// <summary>
	/// Starts a spline ride from where the player stands now. Sampling begins at 0.05 so the ride
	/// does not start on the exact first point, and shift starts at the current trackId so the
	/// sideways position does not jump.
	/// </summary>
	public void Reset (SplineController splineCtrl)
	{
		Debug.Log("Reset SplineRun:"+splineCtrl);
		updateTime = 0.05f;
		isInAir = false;
		jumpTime = 0;
		shift = character.trackId;
		this.splineCtrl = splineCtrl;
		splineCtrl.Setup(true, false);
		character.isJump = false;
		// This is the player's height above the spline start. Above 0.2 the player counts as
		// airborne, so a landing is reported once the eased height drops below 1.
		height = playerTransform.position.y - splineCtrl.getPointAtTime(0).y;

        float speed = playerCtrl.currentSpeed;
		if(height > 0.2f){
			isInAir = true;
		}
		Debug.Log("height:"+height+" jumpTime:"+jumpTime);
	}
	
	public override void Move ()
	{	
		UpdateSpeedMultiper();
		MoveForward();
	}
	
	/// <summary>
	/// While flying, the spline clock runs at flySpeed over currentSpeed. For example, 30 over 15
	/// gives 2, so the player moves along the spline twice as fast.
	/// </summary>
	public override void UpdateSpeedMultiper (float target = 1f)
	{
		if(character.isFly)	
			speedMultiplier = (character.flySpeed / GetComponent<CharacterControl>().currentSpeed);
		else	
			speedMultiplier = target;
	}
	
	public override void UpdateLate ()
	{
		base.UpdateLate ();
	}
	public override void HandleSwipe (SwipeDir swipeDir)
	{
		switch (swipeDir) {
		case SwipeDir.Up:
			Jump();
			break;
		case SwipeDir.Down:
			Roll();
			break;
		case SwipeDir.Left:
			playerCtrl.OnTurnLeft(Mathf.FloorToInt(character.trackId) == -1);
			character.ChangeTrack(-1);
			break;
		case SwipeDir.Right:
			playerCtrl.OnTurnRight(Mathf.FloorToInt(character.trackId) == 1);
			character.ChangeTrack(1);
			break;
		}
	}

	/// <summary>
	/// Within 0.1 of the end it returns the last transform's forward. Before that it returns the
	/// unnormalized vector from the current point to the last transform.
	/// </summary>
	public override Vector3 GetMoveDirect ()
	{
		if(updateTime > splineCtrl.Duration - 0.1f){
			camMoveDirect =  splineCtrl.mTransforms[splineCtrl.mTransforms.Length - 1].forward;
		}else{
			camMoveDirect = splineCtrl.mTransforms[splineCtrl.mTransforms.Length - 1].position - splinePosition;
		}
		return  camMoveDirect;
	}
	
	/// <summary>
	/// Runs once per frame through Move. The position is sampled from updateTime, so speed changes
	/// only alter how fast that time advances.
	/// </summary>
	private void MoveForward(){
		
		updateTime += Time.deltaTime * speedMultiplier;
		if(character.isJump){
			jumpTime += Time.deltaTime;
			// Jump arc h = v·t − ½·g·t². With v=10 and g=20 this gives 2.5 at t=0.5 and 0 at t=1,
			// which is when landing is reported.
			height = playerCtrl.verticalSpeed*jumpTime - 0.5f*playerCtrl.gravity*jumpTime*jumpTime;	
			if(height <= 0){
				if(character.isJump)
					playerCtrl.OnGround();
			}
		}else if(character.isFly){
			height = character.flyHeight;
		}else{
			// With no jump or flight, the height eases toward 0 by deltaTime·3 of the remaining
			// gap each frame.
			height = Mathf.Lerp(height, 0, Time.deltaTime*3);
			if(isInAir){
				if(height < 1){
					isInAir = false;
					playerCtrl.OnGround();
				}
			}
		}
		
		
		if(updateTime > splineCtrl.Duration){
			// Past the end, the sample point is pushed one unit along the last transform's forward
			// so the movement direction stays nonzero.
			splinePosition = splineCtrl.getPointAtTime(updateTime) + splineCtrl.mTransforms[splineCtrl.mTransforms.Length- 1].forward;
		}else{
			splinePosition = splineCtrl.getPointAtTime(updateTime);
		}
		
		// The heading comes from the previous frame's point, which is stored at the bottom of this
		// method.
		moveDirect = splinePosition - preSplinePosition;
		targetRot = Quaternion.LookRotation(moveDirect);
		
		Vector3 forwardDir = targetRot * Vector3.forward;

        shift = Mathf.Lerp(shift, character.trackId, Time.deltaTime * 6);
        // Cross(up, forward) points to the player's right. With shift settled at 1 and roadWidth
        // 2, the player sits 2 units right of the spline.
        shiftPoint =  splinePosition +  Vector3.Cross(Vector3.up, forwardDir).normalized * shift * playerCtrl.roadWidth;
        Debug.DrawLine(splinePosition, shiftPoint);
        // The move delta is the target minus the current position, so the controller ends at the
        // offset point raised by height, unless something blocks it.
        characterController.Move(shiftPoint - playerTransform.position + new Vector3(0, height, 0));
		
		if(characterController.isGrounded){
			forwardDir = Vector3.zero;
			character.isJump = false;
			character.isBounce = false;
			character.isFly = false;
		}else{
			if(!character.isFly)
				y -= playerCtrl.gravity * Time.deltaTime;
		}
		
		// Turns a fraction rotSpeed·deltaTime of the way toward the heading. At 10 and 0.016 s
		// this is about 16% per frame.
		Self.rotation = Quaternion.Lerp(Self.rotation, targetRot, rotSpeed * Time.deltaTime);
		if(updateTime > splineCtrl.Duration){
			Debug.Log("dispatcherEvent Running");
			// This is sent on every frame after the end until the state actually changes.
			GameEventDispatcher.dispatcherEvent(this, new CharacterStateChangeEvent(CharacterStateType.Running,character.playerCtrl));
		}
		
		preSplinePosition = splinePosition;
	}
	private void CheckTrack(){
		
	}

	/// <summary>
	/// Only one jump can run at a time, and jumpTime restarts the arc from 0.
	/// </summary>
	private void Jump(){
		if(!character.isJump){
			Debug.Log("Jump start:"+y);
			y = playerCtrl.verticalSpeed;
			character.isJump = true;
			jumpTime = 0;
			playerCtrl.OnJump();
		}
	}
	private void Roll(){
		// A roll is ignored while already rolling, flying or bouncing.
		if(!character.isRoll && !character.isFly && !character.isBounce){
			Debug.Log("Character Roll");
			y -= playerCtrl.verticalSpeed*3;
			playerCtrl.OnRoll();
		}
	}
	public override void HandleCriticalHit ()
	{
	}
	
	public override void HandleDoubleTap ()
	{
	}
}
