/*
 * Moves a runner character along a track through its CharacterController and keeps it centred in
 * one of three lanes. Each Move call first picks a forward speed (boost, bounce, flight or the
 * controller's current speed), computes the flight height offset, moves the character, and only
 * then runs CheckTrack, so the sideways step used in a frame is the one computed in the frame
 * before. UpdateLate applies gravity to speedY, reports landings and ends jumps and bounces once
 * the character is grounded. BounceToPosition starts either a straight shot or a ballistic arc
 * that Bounce advances each frame until a landing or the flight-time limit ends it.
 */
using UnityEngine;

public class Running : CharacterState {
		
	public float MaxSpeed = 40.0f;            //最大速度
	public float AccSpeedDamp = 5.0f;        //加速度绝对值
	public float DecSpeedDamp = 5.0f;        //减速度绝对值
	/// <summary>
	/// Holds the MaxSpeed to restore in StopAcc; Init seeds it from MaxSpeed and StartHitAcc saves
	/// it before overwriting MaxSpeed.
	/// </summary>
	private float lastMaxSpeed = 60.0f;		// 上一个速度

	/// <summary>
	/// Seconds of current movement projected ahead when CanTurnLeft and CanTurnRight place their
	/// raycast origin.
	/// </summary>
	private float changeTrackTime = 0.13f;

	/// <summary>
	/// Sine of ten degrees, compared in MoveForward with the y part of the unit ground direction,
	/// which is the sine of the slope.
	/// </summary>
	private float gradient = Mathf.Sin(0.17453294f); //坡角弧度

	[HideInInspector]
	public CharacterControl playerCtrl;

	private bool isGrounded = true;
	/// <summary>
	/// Counts time the controller reports not grounded; only after a full second is isGrounded
	/// cleared, and only then can UpdateLate report a landing.
	/// </summary>
	private float leaveGroundT = 0f;            //离开地面的时间
	/// <summary>
	/// Time spent jumping or bouncing; jumps and bounces end only once grounded with more than 0.5
	/// s here, so the takeoff frame, still touching ground, does not end them.
	/// </summary>
	private float inAirTime = 0f;               //空中的时间
	private TrackInfo groundTrackInfo;
	private Vector3 groundMoveDirection;        //角色在地面的移动方向
	private Vector3 moveDir;                    //移动方向
	private Vector3 shiftDir;                   //变道方向
	private Vector3 verticleDir;                //垂直方向
	private Quaternion targetRot;               //旋转方向
	/// <summary>
	/// Vertical velocity: Jump sets it up, Roll lowers it, UpdateLate subtracts gravity while
	/// airborne and zeroes it on the ground when not jumping.
	/// </summary>
	private float speedY;                       //沿y方向的移动速度
	/// <summary>
	/// Set by the boost starters; UpdateSpeed stops the camera speed effect and clears it once
	/// speed is within 1 of the target speed.
	/// </summary>
	private bool showSpeedEffect;
	private float bounceSpeed;
	private float bounceGravity;
    private int groundLayer;
    /// <summary>
    /// 1 / roadWidth², so CheckTrack can feed shiftCurve a squared lateral distance measured in
    /// road widths; with roadWidth 2 it is 0.25 and a distance of 1 gives 0.25.
    /// </summary>
    private float reSqrRoadWidth = 0.0f;
    /// <summary>
    /// Target speed for normal running, negative when running back; MoveForward also uses its sign
    /// to choose how vertical speed is applied.
    /// </summary>
    private float curSpeed = 0f;
	/// <summary>
	/// Clears vertical speed and re-samples the track at the current position so direction and lane
	/// data match where the character stands.
	/// </summary>
	public void Reset()
	{
		speedY = 0f;
		groundTrackInfo = character.GetMoveDirection(Self.position);
	}

	public override void Init()
	{
		base.Init();
		playerCtrl = GetComponent<CharacterControl>();
		Self = transform;
        groundLayer = LayerMask.NameToLayer("Ground");
        // A roadWidth of zero makes this float division give infinity.
        reSqrRoadWidth = 1 / (playerCtrl.roadWidth * playerCtrl.roadWidth);
		lastMaxSpeed = MaxSpeed;
	}

	/// <summary>
	/// CheckTrack runs after the move, so the shiftDir it computes is applied by the next frame's
	/// MoveForward; it is skipped during a bounce, which steers by its own direction.
	/// </summary>
	public override void Move()
	{
		UpdateSpeed();
		UpdateSpeedMultiper(1f);
		UpdateFlyHeight();
		MoveForward();

		if (!character.isBounce)
		{
			CheckTrack();
		}
	}

    /// <summary>
    /// Priority is boost, then bounce, then flight, then normal running. Lerps approach the target
    /// by a fraction of the gap each frame: with dt 0.02 and damp 5 the factor is 0.1, so speed 20
    /// heading for 40 becomes 22.
    /// </summary>
    private void UpdateSpeed()
    {
        if (character.isAcc)
        {
            character.acceleratorTime += Time.deltaTime;
            if (character.acceleratorTime > character.MaxAccTime)
            {
                character.acceleratorTime = 0;
                character.isAcc = false;
                GameEventDispatcher.dispatcherEvent(this, new CharacterAccEvent(false, playerCtrl, 1.0f));
            }
            speed = Mathf.Lerp(speed, MaxSpeed, Time.deltaTime * AccSpeedDamp);
        }
        else if (character.isBounce)
        {
            speed = bounceSpeed;
        }
        else if (character.isFly)
        {
            speed = Mathf.Lerp(speed, character.flySpeed, Time.deltaTime * 5f);
        }
        else
        {
            curSpeed = character.isRunBack ? -playerCtrl.currentSpeed : playerCtrl.currentSpeed;
            // The speed effect ends once speed has dropped to within 1 of the running speed or
            // below it.
            if (showSpeedEffect && speed - (curSpeed) < 1)
            {
                CameraEffects.Instance.StopSpeedEffect();
                showSpeedEffect = false;
            }
            speed = Mathf.Lerp(speed, curSpeed, Time.deltaTime * DecSpeedDamp);
        }
    }

    /// <summary>
    /// Returns the direction sampled at the last track lookup, which can be the zero vector.
    /// </summary>
    public override Vector3 GetMoveDirect()
    {
        return groundTrackInfo.direct;
    }

	/// <summary>
	/// Bounce, straight shot and ground running are exclusive modes; only the ground mode
	/// re-samples the track and adds the lane shift and flight offset.
	/// </summary>
	public void MoveForward()
	{
	    if (character.isBounce)
		{
			Bounce();
		}
		else if (character.isShot)
		{
            moveDir = ((bounceTarget - Self.position).normalized * bounceSpeed);
            // Compares squared lengths of this frame's step and the remaining distance. With
            // bounceSpeed 20 and dt 0.05 the step is 1, so a target 0.8 away is snapped to and the
            // shot ends.
            if ((moveDir * Time.deltaTime).sqrMagnitude>(bounceTarget - Self.position).sqrMagnitude)
            {
                character.isShot = false;
                Self.position = bounceTarget;
            }
            else
            {
                characterController.Move(moveDir * Time.deltaTime);
            }
			
		}
        else
        {
            groundTrackInfo = character.GetMoveDirection(Self.position);
            // A zero direction keeps the previous groundMoveDirection, so the character does not
            // stop where no track is found.
            if (groundTrackInfo.direct != Vector3.zero)
            {
                groundMoveDirection = groundTrackInfo.direct.normalized;
            }

            moveDir = groundMoveDirection * speed * speedMultiplier;
            if (curSpeed < 0)
            {
                moveDir.y += speedY; 
            }
          else {
            	// At ten degrees of slope or less, or downhill, speedY is added; on steeper climbs
            	// the vertical component is set to zero.
            	moveDir.y = groundMoveDirection.y < gradient ? (moveDir.y + speedY) : 0;
            }

            // shiftDir and verticleDir were already multiplied by deltaTime when computed, so they
            // are added as displacements here.
            characterController.Move(moveDir * Time.deltaTime + shiftDir + verticleDir);
        }

        // Faces the horizontal bounce direction in the air, otherwise the track direction with the
        // track normal as up; with no track direction targetRot keeps its last value.
        if (character.isBounce)
        {
            targetRot = Quaternion.LookRotation(bounceDiretion);
        }
        else if (groundTrackInfo.direct != Vector3.zero)
        {
            targetRot = Quaternion.LookRotation(groundTrackInfo.direct, groundTrackInfo.normal);
        }

        transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * 5f);
	}

	/// <summary>
	/// Runs after movement so controller grounding reflects this frame's Move.
	/// </summary>
	public override void UpdateLate()
	{	
		if (character.isJump || character.isBounce)
		{
			inAirTime += Time.deltaTime;
		}

		if (!characterController.isGrounded && !character.isFly)
		{
		    leaveGroundT += Time.deltaTime;
		    if (leaveGroundT >= 1f)
		    {
		        isGrounded = false;
		    }
		    if (!character.isBounce)
		    {
		        speedY -= playerCtrl.gravity * Time.deltaTime;
		    }
        }
		else
        {
			// A landing is reported only after isGrounded was cleared by a second in the air, and
			// never while flying or riding.
			if (!isGrounded && !character.isFly && !character.isRide)
            {
				//角色着地
				leaveGroundT = 0f;
				isGrounded = true;
				playerCtrl.OnGround();
			}

			if (character.isJump)
			{
				if (inAirTime > 0.5f)
				{
					EndJump();
				}
			}
			else
			{
				// While standing and not jumping, vertical speed is cleared so speed from a fall
				// or a Roll is not carried into the next fall.
				speedY = 0f;
            }

            if (character.isBounce)
			{
				if (inAirTime > 0.5f)
				{
					inAirTime = 0f;
					OnBounceGrounded();
				}
			}
        }

		base.UpdateLate();
	}

	/// <summary>
	/// Ends a bounce on touchdown, fires the end effects if the flight timer has not already done
	/// so, shows the water view for the player, and recomputes the lane from where the character
	/// landed.
	/// </summary>
	private void OnBounceGrounded()
	{
		character.isBounce = false;

		if (!isBounceEnd)
		{
			OnBounceEnd();
		}
		if(playerCtrl.IsPlayer)
		{
			if(LTUIInterface.instance)LTUIInterface.instance.ShowWaterView(0.5f);
		}
		ResetTrackID();
	}
	
	/// <summary>
	/// Finds the signed sideways distance from the track line: horizontal offset length times the
	/// sine of its angle to the track, negated when the cross product points up. Dividing by half a
	/// road width and truncating toward zero gives the lane: with roadWidth 2, 1.5 gives 1, 0.7
	/// gives 0 and -2.4 gives -2, which is clamped to -1.
	/// </summary>
	public void ResetTrackID()
	{
		Vector3 pathDirect = Self.position - groundTrackInfo.start;
		Vector3 a = new Vector3(groundTrackInfo.direct.x,0,groundTrackInfo.direct.z);
		pathDirect.y = 0;
		float flag = Vector3.Cross(pathDirect, groundTrackInfo.direct).y > 0 ? -1 : 1;
		float roadDis = pathDirect.magnitude * Mathf.Sin(Vector3.Angle(pathDirect, a) * Mathf.PI / 180) * flag;
		int track = (int)(roadDis / (PlayerControl.Instance.roadWidth*0.5f));
		character.trackId  = Mathf.Clamp(track,-1,1);
	}

	private Vector3 shiftPoint;
	private Vector3 middlePoint;
	/// <summary>
	/// Maps the squared lateral distance in road widths to a multiplier on the sideways speed.
	/// </summary>
	public AnimationCurve shiftCurve;

	/// <summary>
	/// Projects the position onto the track line, then offsets it by trackId road widths along
	/// Cross(up, direct), which points right of travel, to get the lane centre. The horizontal step
	/// toward it is shiftSpeed × dt × curve value (20 × 0.02 = 0.4 times the curve), capped at the
	/// remaining gap so it cannot overshoot.
	/// </summary>
	private void CheckTrack()
	{
        Vector3 direct = groundMoveDirection;
        Vector3 pos = Self.position;
		Vector3 start = groundTrackInfo.start;
		middlePoint = start + direct * Vector3.Dot(pos - start, direct);
		shiftPoint = middlePoint + Vector3.Cross(Vector3.up, direct).normalized * character.trackId * playerCtrl.roadWidth;

		Vector3 normal = new Vector3(shiftPoint.x - Self.position.x,0,shiftPoint.z - Self.position.z);
		shiftDir = normal.normalized * shiftSpeed * Time.deltaTime * shiftCurve.Evaluate(normal.sqrMagnitude * reSqrRoadWidth);

		if (shiftDir.sqrMagnitude > normal.sqrMagnitude)
		{
			shiftDir = normal;
		}
    }

    private Vector3 flyPositon;
    /// <summary>
    /// Intersects a vertical line through the character with the track plane to find the ground
    /// below, then moves toward ground plus flyHeight at twice the gap per second: 3 units short
    /// with dt 0.02 gives 0.12 up.
    /// </summary>
    private void UpdateFlyHeight()
    {
        if (character.isFly)
        {
            flyPositon = GroundUtil.CalPlaneLineIntersectPoint(
                groundTrackInfo.normal, groundTrackInfo.start, Vector3.up, Self.position);
            verticleDir = new Vector3(0f, ((flyPositon.y - Self.position.y) + character.flyHeight) * Time.deltaTime * 2f, 0f);
        }
        else
        {
            verticleDir = Vector3.zero;
        }
    }

    /// <summary>
    /// Same vertical intersection with the track plane as UpdateFlyHeight, returned without being
    /// stored.
    /// </summary>
    private Vector3 GetFlyPosition()
    {
        Vector3 flyPositon = GroundUtil.CalPlaneLineIntersectPoint(
            groundTrackInfo.normal, groundTrackInfo.start, Vector3.up, Self.position);
        return flyPositon;
    }

	/// <summary>
	/// A jump is refused while already jumping, flying or bouncing, and cancels a roll.
	/// </summary>
	public override void Jump()
	{
		if(!character.isJump && !character.isFly && !character.isBounce)
		{
				moveDir.y += playerCtrl.verticalSpeed;
				speedY = playerCtrl.verticalSpeed;
                character.isJump = true;
                character.isRoll = false;
                playerCtrl.OnJump();
		}
	}

	private void EndJump()
	{
		character.isJump = false;
		inAirTime = 0f;
		speedY = 0f;
	}

	/// <summary>
	/// Pushes vertical speed down by twice the jump speed for a fast drop; rollTime is counted
	/// elsewhere from MaxRollTime.
	/// </summary>
	public override void Roll()
	{
		if(!character.isRoll && !character.isFly && !character.isBounce)
		{
				moveDir.y -= playerCtrl.verticalSpeed * 2f;
				speedY -= playerCtrl.verticalSpeed * 2f;
                character.isRoll = true;
                character.rollTime = character.MaxRollTime;
                playerCtrl.OnRoll();
		}
	}

    /// <summary>
    /// Starting a boost cancels a bounce mid-air, so the lane is recomputed from the current
    /// position first.
    /// </summary>
    public override void StartAcc(float accTime)
    {
        if (playerCtrl.IsPlayer) CameraEffects.Instance.StartSpeedEffect(1f);
        character.MaxAccTime = accTime;
        character.isAcc = true;
        if (character.isBounce) ResetTrackID();
        character.isBounce = false;
        showSpeedEffect = true;
    }

    /// <summary>
    /// Like StartAcc but also raises MaxSpeed, saving the previous value in lastMaxSpeed for
    /// StopAcc to restore.
    /// </summary>
    public void StartHitAcc(float accTime, float _maxSpeed)
    {
        if (playerCtrl.IsPlayer) CameraEffects.Instance.StartSpeedEffect(1f);
        GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(5));
        character.MaxAccTime = accTime;
        character.isAcc = true;
        if (character.isBounce) ResetTrackID();
        character.isBounce = false;
        showSpeedEffect = true;
        lastMaxSpeed = MaxSpeed;
        MaxSpeed = _maxSpeed;
    }

    public override void StopAcc()
    {
        character.isAcc = false;
        character.acceleratorTime = 0f;
        MaxSpeed = lastMaxSpeed;
    }

    /// <summary>
    /// The flag tells the controller whether the character is already in the leftmost lane;
    /// ChangeTrack is still called.
    /// </summary>
    public override void TurnLeft()
    {
        if (CanTurnLeft() && !character.isBounce)
        {
            if (!character.isJump && !character.isRoll)
                playerCtrl.OnTurnLeft(Mathf.FloorToInt(character.trackId) == -1);
            character.ChangeTrack(-1);
        }
        else Debug.Log("CantMoveLeft");
    }
	
    /// <summary>
    /// Casts 2 units to the character's left from a point half a unit up and changeTrackTime
    /// seconds ahead; any Ground-layer hit blocks the change.
    /// </summary>
    private bool CanTurnLeft()
    {
        RaycastHit hit;
        if (Physics.Raycast(Self.position + moveDir * changeTrackTime + Self.up * 0.5f, Self.TransformDirection(-Vector3.right), out hit, 2.0f, 1 << groundLayer))
        {
            return false;
        }
        else {
            return true;
        }
    }
	
	public override void TurnRight()
	{
		if(CanTurnRight() && !character.isBounce)
		{
            if (!character.isJump && !character.isRoll)
                playerCtrl.OnTurnRight(Mathf.FloorToInt(character.trackId) == 1);
            character.ChangeTrack(1);
        }
    }	
    private bool CanTurnRight()
    {
        RaycastHit hit;
        if (Physics.Raycast(Self.position + moveDir * changeTrackTime+Self.up*0.5f, Self.TransformDirection(Vector3.right), out hit, 2.0f, 1 << groundLayer))
        {
            return false;
        }
        else {
            return true;
        }
    }

    /// <summary>
    /// Lanes -1, 0 and 1 map to RoadPos values 0, 1 and 2.
    /// </summary>
    public RoadPos GetRoadPos()
    {
        return (RoadPos)(character.trackId + 1);
    }

	/// <summary>
	/// Flight time computed by GetBounceSpeedY; once Bounce has run longer than this, the end
	/// effects fire even before touchdown.
	/// </summary>
	public float bounceTotalTime;
	private Vector3 bounceTarget;
    private Vector3 bounceStart;
    private float bounceTime;
    private Vector3 bounceDiretion;
	/// <summary>
	/// Requests whose target is within 1 unit of the current bounceTarget are ignored, so repeated
	/// calls for one target do not restart the arc. Zero gravity means a straight shot; otherwise
	/// the character is placed at start, any boost is stopped, and a ballistic bounce starts.
	/// </summary>
	public override void BounceToPosition(Vector3 start, Vector3 target, float speed, float gravity)
	{
        
        if ((target - bounceTarget).magnitude < 1)
            return;
        if (gravity == 0)
        {
            character.isShot = true;
            bounceSpeed = speed;
            bounceTarget = target;
        }
        else {
            playerCtrl.trans.position = start;
            StopAcc();
            //take off
            bounceSpeedY = GetBounceSpeedY(start, target, speed, gravity);

            bounceSpeed = speed;
            bounceGravity = gravity;
            bounceTime = 0f;

            bounceStart = start;
            bounceTarget = target;
            bounceDiretion = target - start;
            bounceDiretion = new Vector3(bounceDiretion.x, 0f, bounceDiretion.z).normalized;

            character.isBounce = true;
            isBounceEnd = false;

            EndJump();

            // Sideways offset of the target from the track start in the character's local x,
            // turned into a lane the same way as in ResetTrackID.
            float distance = Self.InverseTransformPoint(bounceTarget).x - Self.InverseTransformPoint(groundTrackInfo.start).x;
            int track = (int)(distance / (PlayerControl.Instance.roadWidth*0.5f));
            character.trackId = Mathf.Clamp(track, -1, 1);

            playerCtrl.OnBounceJump();
        }
        	}

	/// <summary>
	/// Integrates the arc each frame: gravity lowers the vertical speed first, then horizontal and
	/// vertical velocity move the controller.
	/// </summary>
	public void Bounce()
	{
		bounceTime += Time.deltaTime;

		if (!isBounceEnd && bounceTime > bounceTotalTime)
		{
			OnBounceEnd();
		}

		bounceSpeedY -= bounceGravity * Time.deltaTime;
        moveDir = bounceDiretion * bounceSpeed;
        moveDir.y += bounceSpeedY;
		characterController.Move(moveDir * Time.deltaTime);
	}

	/// <summary>
	/// Setting the flag first keeps the fall animation and camera reset to one call per bounce.
	/// </summary>
	private void OnBounceEnd()
	{
    	isBounceEnd = true;

		GameEventDispatcher.dispatcherEvent(playerCtrl, new AnimatorEvent(AnimatorEventType.Fall_To_Ground,0));
		CameraFollow.Instance.StopHighJumpEffect();
	}

	/// <summary>
	/// Flight time t is horizontal distance divided by speed; the launch speed g·t/2 + dy/t lands
	/// at the target height after t. Start (0,0,0), target (20,5,0), speed 10, g 20 give t 2 and
	/// 22.5, and 22.5·2 − ½·20·4 = 5. Speeds of 5 or less return 0 and leave bounceTotalTime
	/// unchanged.
	/// </summary>
	private float GetBounceSpeedY(Vector3 start, Vector3 target, float speed, float gravity)
	{
        //v表示角色被击飞后的水平速度，v>5表示击飞状态
        //设V = a*g, 即a为倍数
        //s = V*t
        //y = -1/2*gt*t + h + 1/2*gt*t*a
        if (speed > 5)
        {
            Vector3 s = start;
            var gMultipler = Vector3.Dot(target - s,
                 (new Vector3(target.x, 0, target.z) - new Vector3(s.x, 0, s.z)).normalized) / speed;
            bounceTotalTime = gMultipler;

            return gravity * gMultipler * 0.5f + (target.y - s.y) / gMultipler;
        }
        else
            return 0f;
	}

	public override void HandleCriticalHit()
	{}

	public override void HandleDoubleTap()
	{}

	/// <summary>
	/// Setting both values stops UpdateSpeed's lerp from easing away from the new speed; normal
	/// running replaces curSpeed with the controller's speed on its next frame.
	/// </summary>
	public override void SetSpeedImmediate(float speed)
	{
		this.speed = speed;
        curSpeed = speed;
	}

	private float bounceSpeedY;

	private bool isBounceEnd;
	
	/// <summary>
	/// Sideways lane-change speed in units per second before shiftCurve scaling.
	/// </summary>
	public float shiftSpeed = 20f;
}
