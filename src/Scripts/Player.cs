/*
 * Drives one fielder through a play: public commands such as CatchBall, FieldHardGrounder,
 * CoverBase, PursueHomeRun or ThrowBallToBaseAfterDelay set a PlayerState, a target ball and a
 * running goal through RunTo. Each frame Update first runs UpdateBallTracking, which raises or
 * lowers the hands and snaps the ball to the fielder once a catch is allowed, and then advances
 * the current state. FixedUpdate moves the fielder toward goalPos with acceleration, deceleration
 * and limited turning, and LateUpdate turns the body toward the facing goal. Outcomes are reported
 * by writing fields on GameplayManager.Instance, such as which fielder holds the ball and which
 * base he touched. SetBodyType must run before the accessory and material setters, which attach to
 * bones held by ModelInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour  {
	/// <summary>
	/// Chooses what UpdateGoalFacing aims at each frame; FaceConstantDirection has no case there,
	/// so it keeps the direction last written by SetFacing(Vector3).
	/// </summary>
	public enum FacingState {
		FaceRunDirection,
		FaceBall,
		FaceHomePlate,
		FacePitchingRubber,
		FaceFirstBase,
		FaceConstantDirection,
	}

	/// <summary>
	/// Picks the catch animation in RaiseHands and the thresholds in WantToRaiseHands,
	/// WantToLowerHands and ShouldCatchBall. Medium is assigned only by TrackMediumBall, because
	/// DetermineCurrentBallTrackingType never returns it.
	/// </summary>
	protected enum BallTrackingType {
		None,
		High,
		Medium,
		Ground,
		StretchMedium,
	}

	/// <summary>
	/// Update switches on this value every frame; Idle, HasBallIdle,
	/// InfielderPursuePseudoCatchOnSingleForAShortTime and SecondaryPursueHomeRun have no case
	/// there, so in those states the fielder does nothing each frame beyond ball tracking.
	/// </summary>
	public enum PlayerState {
		Idle = 0,
		CatchingBall,
		GoToRelayLocation,
		FieldHardGrounder,
		FieldSofterGrounder,
		HasBallIdle,
		CoverBase,
		RunToFirstBaseWithBall,
		RunToSecondBaseWithBall,
		RunToThirdBaseWithBall,
		RunHomeWithBall,
		CoverFirstAndCatchThrow,
		CoverSecondAndCatchThrow,
		CoverThirdAndCatchThrow,
		CoverHomeAndCatchThrow,
		AboutToThrowBallToBase,
		InfielderFeignSingleForAShortTime,
		InfielderFeignSingleForAShortTimeThenStop,
		InfielderPursuePseudoCatchOnSingleForAShortTime,
		FieldSofterGrounderPoorly,
		ErrorFlyBall,
		ErrorFlyBallBadly,
		ErrorGroundBall,
		ChaseAndRetrieveBall,
		PursueHomeRun,
		SecondaryPursueHomeRun,
		PursueExtraBaseHit,
		SecondaryPursueExtraBaseHit,
		ChaseBallAfterDelay,
		CatcherCatchBall
	}

	/// <summary>
	/// Set only by Init and exposed read-only through Data.
	/// </summary>
	private PlayerData data = null;
	/// <summary>
	/// Ball the current command is aimed at; it is kept after StopTrackingBall and InitPosition,
	/// and later commands overwrite it.
	/// </summary>
	private Ball ballToCatch = null;
	/// <summary>
	/// Non-null exactly while the fielder holds a ball; HasBall, ReleaseBall and the throw methods
	/// test it.
	/// </summary>
	private Ball caughtBall = null;
	[System.NonSerialized]
	public PlayerModelInfo ModelInfo;
	protected GameObject hatInstance = null;
	protected GameObject gloveInstance = null;
	protected GameObject bigNumInstance = null;
	protected GameObject smallNumInstance = null;
	/// <summary>
	/// Countdown in seconds for the feign states, set from fTimeBeforeChange and spent by
	/// UpdateInfielderFeignSingleForAShortTime.
	/// </summary>
	protected float behaviorExpireTimer = 0f;
	/// <summary>
	/// Seconds left in ChaseBallAfterDelay before the fielder switches to ChaseAndRetrieveBall;
	/// commands overwrite it with 0.25 or 0.9.
	/// </summary>
	protected float chasingDelay = 0.8f;
	[System.NonSerialized]
    public Transform BallCarryingPoint = null;
	/// <summary>
	/// Horizontal speed in world units per second; UpdateRunning moves it toward goalSpeed, and
	/// TimeToBallContact uses it for High balls.
	/// </summary>
	public float currentSpeed = 0f;
    /// <summary>
    /// Written into GameplayManager.Instance.iFieldingPlayerWithBall whenever this fielder reports
    /// that it has caught or errored the ball.
    /// </summary>
    public int iFieldingIndex = 0;
	
	/// <summary>
	/// Current catch category, recomputed by DetermineCurrentBallTrackingType during tracking; None
	/// disables TimeToBallContact and the hand logic.
	/// </summary>
	private BallTrackingType ballTrackingType = BallTrackingType.None;
	/// <summary>
	/// When not None, overrides every result of DetermineCurrentBallTrackingType;
	/// InitCatchBallRunning sets it to High, and TryErrorBall and InitPosition clear it.
	/// </summary>
	private BallTrackingType forcedBallTrackingType = BallTrackingType.None;
	
	private FacingState facingState = FacingState.FaceRunDirection;
	/// <summary>
	/// Time.time until which a just-caught ball still counts as being caught; IsCatchingFinished
	/// turns true after it.
	/// </summary>
	private float timeCatchingFinishes = 0f;
	/// <summary>
	/// Turning rate in radians per second used by UpdateFacing; the SetFacing overloads recompute
	/// it but never let it drop below 180 degrees per second.
	/// </summary>
	protected float facingTransitionSpeed = 180.0f * Mathf.Deg2Rad;

	protected Transform cachedTransform = null;

	/// <summary>
	/// Running target state consumed by UpdateRunning; RunTo and StopRunning write these fields.
	/// </summary>
	protected Vector3 goalDirection = Vector3.zero;
	protected Vector3 currentDirection = Vector3.zero;
	protected Vector3 goalPos = Vector3.zero;
	protected float goalSpeed = 0f;
	/// <summary>
	/// Deceleration used when goalSpeed is below currentSpeed; RunTo resets it to 30.
	/// </summary>
	protected float currentDecel = 0f;
	protected float currentAccel = 0f;
	/// <summary>
	/// When set, UpdateRunning starts braking once the remaining distance fits the braking
	/// distance, and snaps onto goalPos on arrival.
	/// </summary>
	protected bool shouldDecelToGoal = false;
	/// <summary>
	/// When set, arrival snaps the fielder onto goalPos and stops him even without braking.
	/// </summary>
	protected bool shouldStopAtGoal = false;
	/// <summary>
	/// Seconds UpdateRunning waits before moving; RunTo only sets it when the fielder is standing
	/// still.
	/// </summary>
	protected float runningDelayTimer = 0f;
	/// <summary>
	/// True once UpdateRunning reaches the goal or a stop is urgent; most states wait on it before
	/// turning or reporting.
	/// </summary>
	protected bool currentRunningTaskFinished = false;

	/// <summary>
	/// Facing pair: goalFacing is where the body should point, and currentFacing is rotated toward
	/// it at facingTransitionSpeed in UpdateFacing.
	/// </summary>
	protected Vector3 goalFacing = Vector3.forward;
	protected Vector3 currentFacing = Vector3.forward;

	private PlayerState state = PlayerState.Idle;

	/// <summary>
	/// When true, UpdateBallTracking may actually take the ball via TryCatchBall; error and pursue
	/// commands leave it false so the ball is never snapped to this fielder.
	/// </summary>
	private bool wantsToCatch = false;
	/// <summary>
	/// Seconds until a catch is allowed; counts down in UpdateBallTracking and is clamped at zero.
	/// </summary>
	private float timeTillOkToCatch = 0f;
	/// <summary>
	/// True while the catch pose is up; cleared by LowerHands. isRaised is set together with it but
	/// is only cleared by InitPosition, so it stays true for the rest of the play.
	/// </summary>
	private bool handsRaised = false;
	private bool isRaised = false;
	private float headAngle = 0f;

	/// <summary>
	/// Set once the ball is within one second of contact while wantsToCatch is true; only
	/// InitPosition clears it, and it also stops UpdateFieldSofterGrounderRunning from retargeting.
	/// </summary>
	private bool catchingStarted = false;

	/// <summary>
	/// Chosen in ThrowBallToBaseAfterDelay for long throws; it makes AboutToThrowBallToBase wait
	/// until the timer is negative instead of under 0.2 seconds.
	/// </summary>
	private bool useToss = false;

	/// <summary>
	/// Pending throw parameters kept by ThrowBallToBaseAfterDelay until the AboutToThrowBallToBase
	/// state fires.
	/// </summary>
	private float throwDelayTimer = 0f;
	private float fSpeedForThrowToBase = 0f;
    private int iBaseToThrowTo = 0;

    private bool bForceBadThrow = false;

	/// <summary>
	/// Result of the last UpdateRunning call made in FixedUpdate, which is true when the speed is
	/// zero; GoToRelayLocation reads it.
	/// </summary>
	private bool finishedRunning = true;

	/// <summary>
	/// Flat world position of the ball recorded when catching starts, used as a fixed facing target
	/// once the hands go up for a ground or medium ball.
	/// </summary>
	private Vector3 catchFacing = Vector3.zero;

	/// <summary>
	/// Seconds the CatcherCatchBall state waits before snapping the ball to the catcher.
	/// </summary>
	private float fCatcherTimeDelay = 0f;

	public PlayerData Data {
		get { return data; }
	}

	public FacingState Facing {
		get { return facingState; }
	}

	public PlayerState State {
		get { return state; }
	}

	/// <summary>
	/// All movement and facing code uses cachedTransform, so overrides must call this base method
	/// before any command runs.
	/// </summary>
	protected virtual void Awake() {
		cachedTransform = base.transform;
	}

	/// <summary>
	/// Does nothing when the model has no animator, but ModelInfo itself must already be set by
	/// SetBodyType.
	/// </summary>
	public void PlayAnimation(string name) {
		if (ModelInfo.Animator != null) {
			ModelInfo.Animator.Play(name);
		}
	}


	public void CrossfadeAnimation(string name, float time=0.2f) {
		if (ModelInfo.Animator != null) {
			// The run clip is forced to loop so it keeps playing for as long as a RunTo lasts.
			if (name == AnimationName.run) {
				ModelInfo.Animator[AnimationName.run].wrapMode = WrapMode.Loop;
			}


			ModelInfo.Animator.CrossFade(name, time);
		}
	}



	/// <summary>
	/// Reparents the model under this fielder with an identity local transform, then re-attaches
	/// any hat or glove so they follow the new model's bones.
	/// </summary>
	public void SetBodyType(PlayerModelInfo playerModelInfo) {
		ModelInfo = playerModelInfo;

		ModelInfo.gameObject.transform.parent = transform;
		ModelInfo.gameObject.transform.localPosition = Vector3.zero;
		ModelInfo.gameObject.transform.localRotation = Quaternion.identity;
		ModelInfo.gameObject.transform.localScale = Vector3.one;

		UpdateAccessories();
	}

	/// <summary>
	/// Attaches the glove to the left wrist at a fixed offset and keeps it so SetRightGlove,
	/// SetLeftGlove and UpdateAccessories can move it later.
	/// </summary>
	public void SetGlove(GameObject glove) {
		glove.transform.parent 		= ModelInfo.LeftWrist;
		glove.transform.localPosition = new Vector3(1.06f, .42f, 		-.14f);
		glove.transform.localRotation = Quaternion.Euler(new Vector3(82.66f, 57.81f, 	141.11f));
		glove.transform.localScale 	= Vector3.one;

		gloveInstance = glove;
	}

	/// <summary>
	/// Moves the glove stored by SetGlove onto the right wrist; SetGlove must have run first.
	/// </summary>
	public void SetRightGlove() {
		gloveInstance.transform.parent 		 = ModelInfo.RightWrist;
		gloveInstance.transform.localPosition  = new Vector3(-1.140f, -.04f, 		-.09f);
		gloveInstance.transform.localRotation  = Quaternion.Euler(new Vector3(287f, 53.40f, 	213f));
		gloveInstance.transform.localScale 	 = Vector3.one;
	}

	/// <summary>
	/// Puts the stored glove back on the left wrist with the same offsets as SetGlove.
	/// </summary>
	public void SetLeftGlove() {
		gloveInstance.transform.parent 		 = ModelInfo.LeftWrist;
		gloveInstance.transform.localPosition  = new Vector3(1.06f, .42f, 		-.14f);
		gloveInstance.transform.localRotation  = Quaternion.Euler(new Vector3(82.66f, 57.81f, 	141.11f));
		gloveInstance.transform.localScale 	 = Vector3.one;
	}

	MeshRenderer hatMeshRender;
	/// <summary>
	/// Places the hat at the cap offset and caches its renderer so ChangeMaterial can recolour it.
	/// </summary>
	public void SetHat(GameObject hat) {
		hat.transform.parent 		= ModelInfo.HatAttachPoint;
		hat.transform.localScale 	= Vector3.one;
		hat.transform.localPosition = new Vector3(1.77f, 0, 0);
		hat.transform.localRotation = Quaternion.Euler(new Vector3(-90, 90, 0));
		hatMeshRender = hat.GetComponentInChildren<MeshRenderer>();
		hatInstance = hat;
	}

	/// <summary>
	/// Uses the same attach point and offsets as SetHat.
	/// </summary>
	public void SetCap(GameObject hat) {
		hat.transform.parent 		= ModelInfo.HatAttachPoint;
		hat.transform.localScale 	= Vector3.one;
		hat.transform.localPosition = new Vector3(1.77f, 0, 0);
		hat.transform.localRotation = Quaternion.Euler(new Vector3(-90, 90, 0));
		hatMeshRender = hat.GetComponentInChildren<MeshRenderer>();
		hatInstance = hat;
	}

	/// <summary>
	/// Attaches at the attach point's own origin; UpdateAccessories re-attaches any stored hat
	/// through SetHat, which uses the cap offset instead.
	/// </summary>
	public void SetCatcherHat(GameObject hat) {
		hat.transform.parent 		= ModelInfo.HatAttachPoint;
		hat.transform.localPosition = Vector3.zero;
		hat.transform.localRotation = Quaternion.identity;
		hat.transform.localScale 	= Vector3.one;
		hatMeshRender = hat.GetComponentInChildren<MeshRenderer>();
		hatInstance = hat;
	}

	MeshRenderer smallMeshRender;
	MeshRenderer bigMeshRender;
	/// <summary>
	/// Parents both number meshes to their model anchors and caches their renderers for
	/// ChangeMaterial.
	/// </summary>
	public void SetNum(GameObject bigNum, GameObject smallNum) {

		bigNum.transform.parent 	  = ModelInfo.BigNum;
		bigNum.transform.localPosition  = new Vector3(-0.05f, 0f, 0f);
		bigNum.transform.localRotation  = Quaternion.Euler(0f, 180f, 0f);
		bigNum.transform.localScale 	  = Vector3.one;

		bigNumInstance 				  = bigNum;


		smallNum.transform.parent 	    = ModelInfo.SmallNum;
		smallNum.transform.localPosition  = new Vector3(-0.1f, 0, 0);
		smallNum.transform.localRotation  = Quaternion.Euler(0, 180, 352);
		smallNum.transform.localScale 	= Vector3.one;

		smallNumInstance 				= smallNum;

		smallMeshRender = smallNum.GetComponentInChildren<MeshRenderer>();
		bigMeshRender = bigNum.GetComponentInChildren<MeshRenderer>();
	}

	/// <summary>
	/// Needs SetNum to have run, since both number renderers are used without a check; the cap is
	/// recoloured only for non-catchers that have a hat renderer, and both numbers receive the same
	/// material.
	/// </summary>
	public void ChangeMaterial(Material cap,Material uniform,Material small,bool isCatcher) {
		if(!isCatcher && hatMeshRender != null) {
			hatMeshRender.material = cap;
		}

		ModelInfo.MeshesForUniform.material = uniform;
		smallMeshRender.material = small;
		bigMeshRender.material = small;
	}

	/// <summary>
	/// Picks up the new model's ball carrying point before re-attaching accessories, so later
	/// catches attach the ball to the current model.
	/// </summary>
	public virtual void UpdateAccessories() {
        BallCarryingPoint = ModelInfo.BallCarryingPoint;
		if (hatInstance != null) {
			SetHat(hatInstance);
		}
		if (gloveInstance != null) {
			SetGlove(gloveInstance);
		}
	}

	public bool HasBall() {
		return caughtBall != null;
	}
	/// <summary>
	/// True only after the 0.1 second hold set by ForceBallToPlayer has passed, so catch states
	/// keep their catching behaviour for that brief moment.
	/// </summary>
	private bool IsCatchingFinished() {
		return HasBall() && Time.time > timeCatchingFinishes;
	}

	/// <summary>
	/// Without a ball it keeps the previous tracking type. When tracking is None, TimeToBallContact
	/// returns infinity, which DetermineCurrentBallTrackingType replaces by a 0.3 second height
	/// sample.
	/// </summary>
	public void TrackBall() {
		if (ballToCatch != null) {
			ballTrackingType = DetermineCurrentBallTrackingType(TimeToBallContact());
		}
	}

	/// <summary>
	/// Classifies by the ball's predicted height at contact: below 0.5 Ground, up to 1.5
	/// StretchMedium, up to 3 High, and anything higher StretchMedium again. For example, a ball
	/// predicted at 2.2 units is High, and one at 4 units is StretchMedium.
	/// </summary>
	private BallTrackingType DetermineCurrentBallTrackingType(float timeToContact) {
		if (forcedBallTrackingType != BallTrackingType.None) {
			return forcedBallTrackingType;
		}

		if (ballToCatch == null) {
			return BallTrackingType.None;
		}

		if (timeToContact > 100f)
			timeToContact = 0.3f; //this is BAD, but I believe there will NEVER be a reason to track() a ball far out.. definately can resolve this in Track() if needed though.. however a safe buffer is x = 100 (not infinity)
		
		
		// Samples the ball's height at the predicted moment of contact; after the clamp above the
		// time is at most 100 seconds.
		float y = ballToCatch.GetPosAfterTime(timeToContact >= 100f ? 0.3f : timeToContact ).y;
        if (y < 0.5f) {
            return BallTrackingType.Ground;
        }
		else if (y <= 1.5f) {
			return BallTrackingType.StretchMedium;
		}
		else if (y <= 3f) {
			return BallTrackingType.High;
		}

		return BallTrackingType.StretchMedium;
	}

	//returns INF if not tracking or no ball
	private float TimeToBallContact() {
		// Treats the fielder as a circle of radius 4 on the ground and intersects it with the
		// ball's straight horizontal path, using the ball's current velocity only.
		float timeToContact = float.PositiveInfinity;

		// A held ball, a missing ball or a None tracking type all leave the result at infinity.
		if (ballToCatch != null && ballTrackingType != BallTrackingType.None && !HasBall()) {

			// Direction ball is traveling
			Vector3 ballVelocity = ballToCatch.CurrentVelocity();

			//measures launch angle of ball during ball pop-out for extremes
			if(MonoInstance<BaseballSim>.instance.bBallPopOut && ballVelocity.y > 0)
				return 1000;

            
            // Feign states report 1000 seconds, which is above every hand-raise threshold, so
            // these fielders never raise their hands.
            if ((state == PlayerState.InfielderFeignSingleForAShortTime ||
				state == PlayerState.InfielderFeignSingleForAShortTimeThenStop ||
				state == PlayerState.InfielderPursuePseudoCatchOnSingleForAShortTime )) return 1000f;
			
			// Start at the head of the player, if we are tracking a high ball then assume that the ball is going to peak at the apex of the players head
			if (ballTrackingType == BallTrackingType.High) {
				// For High balls the fielder's own velocity is subtracted, making the ball
				// velocity relative to the moving fielder.
				ballVelocity -= currentDirection * currentSpeed;
			}

			// X and Z position with respect to ball
			Vector3 posToBall = ballToCatch.CurrentPosition() - cachedTransform.position;
			// posToBall is the ball's position relative to the fielder, flattened to the ground
			// plane.
			posToBall.y = 0f;
			float x = posToBall.x;
			float z = posToBall.z;

			float bx = ballVelocity.x;
			float bz = ballVelocity.z;
			// The ball's relative position one second later, so the two points (x, z) and (x2pbx,
			// z2pbz) define the ball's path.
			float x2pbx = posToBall.x + ballVelocity.x;
			float z2pbz = posToBall.z + ballVelocity.z;

			// Ball velocity is just ball current velocity projected onto y plane
			float ballMoveVelocity = Mathf.Sqrt(bx * bx + bz * bz);
	
			// Intersection with player
			float d = x * z2pbz - x2pbx * z;
			// d equals x*bz - bx*z, the 2D cross product of position and velocity, so |d|/|v| is
			// how close the path passes to the fielder; the discriminant is non-negative only when
			// that distance is at most 4. Example: position (-10, 3) and velocity (10, 0) give d =
			// -30 and discriminant 1600 - 900 = 700, so the path passes 3 units away.
			float discriminant = (4 * 4) * (ballMoveVelocity * ballMoveVelocity) - d*d;

			if (discriminant < 0) {
				// No intersection
				return timeToContact;
			}

			// A ball already within 1 unit horizontally counts as contact now.
			if ( posToBall.sqrMagnitude < 1f ) { // 1 * 1
				// In range, catch it now
				return 0f;
			}

			// t is the x coordinate of the point on the path closest to the fielder, and the time
			// is how long the ball needs to get there in x. With the example above, t = 0 and the
			// time is (0 + 10) / 10 = 1 second.
			float t = (d * bz / (ballMoveVelocity*ballMoveVelocity) );
			timeToContact = (t - x) / ballVelocity.x;

			if (timeToContact < -0.5f) {
				return float.PositiveInfinity;// We will never hit the ball, default velocity high up enough to miss player
			}
			else if (timeToContact < 0f) {
				return 0f;// At the moment we should have raised our hands
			}

			// High balls are reported 0.1 seconds early so the hands go up slightly before the
			// ball arrives.
			if (ballTrackingType == BallTrackingType.High) {
				timeToContact -= 0.1f;
			}
		}

		return timeToContact;
	}

	/// <summary>
	/// Starts a regular catch: the ball becomes the target, the fielder faces where he runs and
	/// wants to catch, and InitCatchBallRunning forces High tracking and sets the run.
	/// </summary>
	public void CatchBall(Ball ball) {
		if (state != PlayerState.CatchingBall) {
			state = PlayerState.CatchingBall;
		}

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackBall();
		wantsToCatch = true;

		InitCatchBallRunning(false);
	}

	/// <summary>
	/// Rebuilds the flat facing goal from facingState; FaceRunDirection keeps the old goal while
	/// standing still, and FaceBall aims at the FieldingManager's ball rather than at ballToCatch.
	/// </summary>
	private void UpdateGoalFacing() {
		Vector3 oldGoalFacing = goalFacing;

		switch (facingState) {
			case FacingState.FaceRunDirection:
				if (currentSpeed > 0f)
					goalFacing = currentDirection;
				break;
			case FacingState.FaceBall:
				goalFacing = FieldingManager.instance.Ball.CurrentPosition() - cachedTransform.position;
				break;
			case FacingState.FaceHomePlate:
				goalFacing = FieldingManager.BasePositions[0] - cachedTransform.position;
				break;
			case FacingState.FacePitchingRubber:
				goalFacing = (FieldingManager.PitchingRubberPos - cachedTransform.position);
				break;
			case FacingState.FaceFirstBase:
				goalFacing = FieldingManager.BasePositions[1] - cachedTransform.position;
				break;
		}

		goalFacing.y = 0f;
		// A target closer than 0.1 units gives no usable direction, so the previous goal is kept.
		if (goalFacing.sqrMagnitude < 0.01f) {
			goalFacing = oldGoalFacing;
		}

		if (goalFacing.sqrMagnitude > 0.01f) {
			goalFacing.Normalize();
		}
	}

	/// <summary>
	/// Called from LateUpdate and turns by at most facingTransitionSpeed times deltaTime; at 180
	/// degrees per second and 60 frames per second that is 3 degrees a frame.
	/// </summary>
	private void UpdateFacing(float deltaTime) {
		UpdateGoalFacing();

		if (goalFacing != currentFacing) {
			float deltaAngle = facingTransitionSpeed * deltaTime;

			currentFacing = Vector3.RotateTowards(currentFacing, goalFacing, deltaAngle, 0f);
			currentFacing.Normalize();

			cachedTransform.rotation = Quaternion.LookRotation(currentFacing);
		}
	}

	/// <summary>
	/// Faces a fixed world point. The turn rate is the angle divided by transitionTime, so a 90
	/// degree turn in 0.2 seconds gives 450 degrees per second, while a 20 degree turn would give
	/// only 100 and is raised to the 180 degree floor. A zero time snaps at once, and a point
	/// within about 0.03 units is ignored.
	/// </summary>
	public void SetFacing(Vector3 lookAt, float transitionTime = 0.2f) {

		Vector3 facingDirection = lookAt - cachedTransform.position;
		facingDirection.y = 0.0f;
		if (facingDirection.sqrMagnitude > 0.001f) {
			goalFacing = facingDirection.normalized;
			facingState = FacingState.FaceConstantDirection;

			if (Mathf.Approximately(transitionTime, 0f)) {
				currentFacing = goalFacing;
				cachedTransform.rotation = Quaternion.LookRotation(currentFacing, Vector3.up);
			}
			else {
				float angleDegrees = Vector3.Angle(currentFacing, goalFacing);
				facingTransitionSpeed = Mathf.Deg2Rad * angleDegrees / transitionTime;

				if (facingTransitionSpeed < 180.0f * Mathf.Deg2Rad) {
					facingTransitionSpeed = 180.0f * Mathf.Deg2Rad;
				}
			}
		}
	}

	/// <summary>
	/// Same rate rule as the point overload, but it keeps the chosen mode so UpdateGoalFacing
	/// retargets every frame; states that call it each frame also recompute the rate each frame.
	/// </summary>
	public void SetFacing(FacingState facing, float transitionTime = 0.2f) {
		facingState = facing;
		UpdateGoalFacing();

		if (Mathf.Approximately(transitionTime, 0f)) {
			currentFacing = goalFacing;
			cachedTransform.rotation = Quaternion.LookRotation(currentFacing);
		}
		else {
			float angleDegrees = Vector3.Angle(currentFacing, goalFacing);
			float angleRadians = Mathf.Deg2Rad * angleDegrees;
			facingTransitionSpeed = angleRadians / transitionTime;

			if (facingTransitionSpeed < 180.0f * Mathf.Deg2Rad) {
				facingTransitionSpeed = 180.0f * Mathf.Deg2Rad;
			}
		}
	}

	/// <summary>
	/// Runs after Update, so facing reflects any state change or SetFacing made this frame.
	/// </summary>
	protected virtual void LateUpdate() {
		UpdateFacing(Time.deltaTime);
	}

	/// <summary>
	/// Starts the run toward where a fly ball will come down. Tracking is forced to High, and the
	/// run speed is chosen so the fielder arrives about 1.05 seconds before the ball lands.
	/// </summary>
	private void InitCatchBallRunning(bool bCapTopSpeed) {
		forcedBallTrackingType = BallTrackingType.High;

		//reduce max elevate to stop problem on flyouts, and block speedy response
		float elevationMax = ballToCatch.GetMaxElevation();
		// The landing point is computed at an elevation of at most 2 units, or at ground level
		// when bCapTopSpeed is set.
		if (elevationMax > 2f)
			elevationMax = 2f;

		if (bCapTopSpeed)
			elevationMax = 0f;

		// Get calulated landing point
		Vector3 landingPoint = ballToCatch.CurrentLandingPoint(elevationMax );
		landingPoint.y = 0f;
		// Moves the target 0.3 units further out along the direction from the world origin.
		landingPoint += landingPoint.normalized * .3f;

		//Determine time before landing and distance to travel
		Vector3 toLanding = landingPoint - cachedTransform.position;
		toLanding.y = 0f;
		float distance = toLanding.magnitude;


		// The wall check runs only for landing points with a negative x or z coordinate.
		if (landingPoint.x < 0 || landingPoint.z < 0) 
		{
			Vector3 wallPos = FieldingManager.GetWallPosFromPlayerPosition(cachedTransform.position, toLanding);
			wallPos.y = cachedTransform.position.y;
			Vector3 toWall = wallPos - cachedTransform.position;
			toWall.y = 0f;
			float distanceToWall = toWall.magnitude;


			// If the wall lies within the run distance plus the 2.5 catch radius, the goal is
			// moved to 2.5 units short of the wall along the fielder-to-wall line. Example: wall
			// 20 away and landing 19 away gives 20 < 21.5, so the factor is 17.5 / 20 and the goal
			// ends 17.5 units toward the wall. The speed below still uses the original distance.
			if (distanceToWall < distance + 2.5f) //2.5f = catch radius
			{
				//we are going to hit the wall, stop a certain distance (2.5f) away from the wall
				if (distanceToWall > 2.5f)
				{
					float distanceTillWall = distanceToWall - 2.5f;
					float factor = distanceTillWall / distanceToWall;
					toWall *= factor;
					landingPoint = cachedTransform.position + toWall;
				}
				else
				{
					landingPoint = cachedTransform.position;
				}
			}

		}


		// Example: 2.05 seconds left and 15 units to run give 1 second and 15 units per second;
		// times are floored at 0.1 and speeds at 5.
		float timeBeforeLanding = ballToCatch.GetRemainingTimeToLanding() - 1.05f;//sholders come down (less is harder)
		if (timeBeforeLanding < 0.1f) {
			timeBeforeLanding = 0.1f;
		}

		//Determine top speed so we catch in time
		float goalSpeed = distance / timeBeforeLanding;
		if (goalSpeed < 5f) {
			goalSpeed = 5f;
		}


		float currentAccel = 35f;
		// When capping, speeds above 12 are clamped to 12, while lower speeds and the current
		// speed are both cut to a third, and acceleration drops to 12.
		if (bCapTopSpeed)// pop-fly hacky way to cap speed
		{
			if (goalSpeed > 12f)
				goalSpeed = 12f;
			else {
				goalSpeed *= .33f;
				currentSpeed *= .33f;
			}

			currentAccel = 12f;
		}

		// These locals shadow the fields of the same names; RunTo is what stores them.
		RunTo(landingPoint, goalSpeed, currentAccel, 0f, true, false);
	}

	/// <summary>
	/// Sets the running goal that FixedUpdate follows. A goal within about 0.03 units snaps the
	/// position and returns without touching the previous goal or finished flag. The delay and a
	/// new running direction apply only from a standstill; a moving fielder turns toward the new
	/// goal gradually in UpdateRunning.
	/// </summary>
	public void RunTo(Vector3 goal, float speed, float accel, float delaySec, bool shouldDecelToGoal, bool shouldStopAtGoal= false) {

		if ( (goal - cachedTransform.position).sqrMagnitude < .001f) {
			cachedTransform.position = goal;
			return;// we are already at the destination, no reason to continue!
		}
		CrossfadeAnimation(AnimationName.run);
		goalPos = goal;
		goalSpeed = speed;

		currentAccel = accel;
		// Every RunTo resets deceleration to 30, replacing any value from SetDecelerationRate.
		currentDecel = 30f;

		Vector3 toGoal = goal - cachedTransform.position;
		goalDirection = toGoal.normalized;
		this.shouldDecelToGoal = shouldDecelToGoal;
		this.shouldStopAtGoal = shouldStopAtGoal;

		// If we're currently not moving, drop our facing at a running delay will take
		if (currentSpeed == 0f) {
			runningDelayTimer = delaySec;
			currentDirection = goalDirection;
		}

		currentRunningTaskFinished = false;
	}

	/// <summary>
	/// Once almost stopped within 1 unit of the goal, the fielder turns to home plate, over 0.5
	/// seconds when home lies behind him and over 0.2 seconds otherwise.
	/// </summary>
	private void UpdateCatchBallRunning(float deltaTime, bool bCapTopSpeed) {
		if (currentSpeed < 0.5f) {
			if ((goalPos - cachedTransform.position).sqrMagnitude < 1f && facingState != FacingState.FaceHomePlate ) {
				if (Vector3.Dot(FieldingManager.BasePositions[0] - cachedTransform.position, currentFacing) < 0f) {
					SetFacing(FacingState.FaceHomePlate, 0.5f);
				}
				else {
					SetFacing(FacingState.FaceHomePlate, 0.2f);
				}
			}
		}
	}

	/// <summary>
	/// One movement step, called from FixedUpdate. It waits out runningDelayTimer, ramps speed
	/// toward goalSpeed, turns the running direction, checks braking and arrival, and returns true
	/// once the speed is zero.
	/// </summary>
	private bool UpdateRunning(float deltaTime) {
		if (runningDelayTimer > 0f) {
			runningDelayTimer -= deltaTime;
			return false;
		}

		// Acceleration and deceleration are clamped so speed never overshoots goalSpeed.
		if (goalSpeed > currentSpeed) {
			currentSpeed += currentAccel * deltaTime;
			if (currentSpeed > goalSpeed) {
				currentSpeed = goalSpeed;
			}
		}
		else if (goalSpeed < currentSpeed) {
			currentSpeed -= currentDecel * deltaTime;
			if (currentSpeed < goalSpeed) {
				currentSpeed = goalSpeed;
			}
		}

		if (goalDirection != currentDirection) {
			// Faster speeds allow turning at a higher radius
			float radians = Mathf.PI * deltaTime;
			// Turning is π radians per second up to 12 units per second and scales with speed
			// above that, so at 18 units per second it is 1.5π.
			if (currentSpeed > 12f) {
				radians *= currentSpeed / 12f;
			}

			currentDirection = Vector3.RotateTowards(currentDirection, goalDirection, radians, 0f);
			currentDirection.Normalize();
		}

		float distance = currentSpeed * deltaTime;
		Vector3 cur = cachedTransform.position;
		cur.y = 0f;

		if (shouldDecelToGoal) {
			// Braking distance taken as v(v-2)/(2a); at 10 units per second and deceleration 30 it
			// is 10*8/60, about 1.33 units.
			float decelDistance = currentSpeed * (currentSpeed-2) / (currentDecel) / 2f;

			Vector3 decelDistance3 = (cur - goalPos);
			if (decelDistance3.sqrMagnitude <= decelDistance * decelDistance) {
				StopRunning(currentDecel);
			}
		}

		Vector3 distToGoal3 = (cur - goalPos);
		// Arrival means being within two steps of the goal; at 10 units per second and a 0.02
		// second step, that is within 0.4 units. Without the decelerate or stop flags the fielder
		// is only marked finished and keeps running.
		if (distToGoal3.sqrMagnitude <= distance * distance * 4f) {
			if (shouldDecelToGoal || shouldStopAtGoal) {
				cachedTransform.position = goalPos;
				StopRunning(true);
				distance = 0f;
			}
			currentRunningTaskFinished = true;
		}

		if (distance != 0f) {
			Vector3 newPos = cachedTransform.position + currentDirection * distance;
			cachedTransform.position = newPos;
		}

		// Until the task finishes, the goal direction is re-aimed at goalPos after each step to
		// correct the drift from limited turning.
		if (currentRunningTaskFinished == false && goalPos != cachedTransform.position) {
			Vector3 goalDirection3 = (goalPos - cachedTransform.position);
			goalDirection = goalDirection3.normalized;
		}
		return currentSpeed == 0f;

	}

	/// <summary>
	/// Ball tracking runs before the state switch, so a catch made this frame is already visible to
	/// HasBall in the state handlers.
	/// </summary>
	public virtual void Update() {
		UpdateAnimationState();
		UpdateBallTracking();

		switch (state) {
			// While the catch hold lasts: holding stops the fielder at once, a ball taken by
			// someone else ends the attempt as Idle, and otherwise only the near-goal facing is
			// handled.
			case PlayerState.CatchingBall: {
				if (IsCatchingFinished() == false) {
					if (HasBall()) {
						StopRunning(true);
					}
					else if (ballToCatch.HasBeenCaught()) {
						// Someone else caught the ball
						StopRunning(false);
						state = PlayerState.Idle;
					}
					else {
						UpdateCatchBallRunning(Time.deltaTime, false);
					}
					break;
				}
				// We're done with catching the ball, our status needs to now be changed to HasBallIdle which will is decided in SetGameplayEvents()
				state = PlayerState.Idle;
				// The catch is reported to GameplayManager with this fielder's index.
				GameplayManager.Instance.bBallFieldedOrCaught = true;
				GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;
				break;
			}

			// On arrival the idle animation starts once, when the facing mode is not yet FaceBall,
			// and afterwards the fielder keeps facing the ball.
			case PlayerState.CoverBase: {
				if (currentRunningTaskFinished && facingState != FacingState.FaceBall) {
					CrossfadeAnimation(AnimationName.idlePlayer);
					SetFacing(FacingState.FaceBall);
				}
				else if (currentRunningTaskFinished) {
					SetFacing(FacingState.FaceBall);
				}
				break;
			}

			case PlayerState.AboutToThrowBallToBase: {
				//delay had expired, throw now
				if (throwDelayTimer < 0f) {
					FieldingManager.instance.Ball.SetTrailRender(true);
					MonoInstance<AudioManager>.instance.PlaySound(SoundIds.FielderThrowWeak);
					ThrowBallToBaseNow(iBaseToThrowTo, fSpeedForThrowToBase, bForceBadThrow);
					throwDelayTimer = 0;
					state = PlayerState.Idle;
				}
				//hacky way to time a huge player toss
				else if (!useToss && throwDelayTimer < 0.2f) {
					// Without a toss the throw fires once under 0.2 seconds remain, so a 0.5
					// second delay throws after about 0.3 seconds, and a delay under 0.2 throws on
					// the first frame.
					FieldingManager.instance.Ball.SetTrailRender(true);
					MonoInstance<AudioManager>.instance.PlaySound(SoundIds.FielderThrowWeak);
					ThrowBallToBaseNow(iBaseToThrowTo, fSpeedForThrowToBase, bForceBadThrow);
					throwDelayTimer = 0;
					state = PlayerState.Idle;
				}else {
				throwDelayTimer -= Time.deltaTime;
				}
				break;
			}

			case PlayerState.CoverFirstAndCatchThrow:
			case PlayerState.CoverSecondAndCatchThrow:
			case PlayerState.CoverThirdAndCatchThrow:
			case PlayerState.CoverHomeAndCatchThrow:
			{
				// Wait till we have the ball to stop running and raise our hands
				if (IsCatchingFinished() == false) {
					// Once at the base without the ball and with hands down, the fielder idles and
					// faces the ball's current position.
					if (currentRunningTaskFinished && !HasBall() && !handsRaised) {
						CrossfadeAnimation(AnimationName.idlePlayer);
						FaceBallOnce();
					}
					break;
				}
				// We're done with catching the ball, our status needs to change to throwing the ball now
				GameplayManager.Instance.bBallFieldedOrCaught = false;
				// After the catch hold the base touch is reported as 1, 2, 3 or 4, with 4 used for
				// home.
				GameplayManager.Instance.bFielderTouchingBaseWithBall = true;
				GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;
				if (state == PlayerState.CoverFirstAndCatchThrow) {
					GameplayManager.Instance.iBaseTouchedByFielder = 1;
				}
				else if (state == PlayerState.CoverSecondAndCatchThrow) {
					GameplayManager.Instance.iBaseTouchedByFielder = 2;
				}
				else if (state == PlayerState.CoverThirdAndCatchThrow) {
					GameplayManager.Instance.iBaseTouchedByFielder = 3;
				}
				else {
					GameplayManager.Instance.iBaseTouchedByFielder = 4;
				}

				state = PlayerState.Idle;
				break;
			}

		    case PlayerState.CatcherCatchBall:
		    {
                // Waits the short catcher delay, then attaches the ball directly regardless of
                // tracking.
                if (fCatcherTimeDelay > 0f)
                {
                    fCatcherTimeDelay -= Time.deltaTime;
                    break;
                }
                
                ForceBallToPlayer(ballToCatch);
		       	state = PlayerState.Idle;

		        break;
		    }

			case PlayerState.PursueExtraBaseHit:
			case PlayerState.SecondaryPursueExtraBaseHit:
			{
				// Nothing happens until the ball hits a wall; the secondary fielder then stops and
				// idles, while the primary waits 0.25 seconds before chasing.
				if (ballToCatch.Status == BallStatus.WallFair || ballToCatch.Status == BallStatus.WallFoul) {
					if (state != PlayerState.PursueExtraBaseHit) {
						StopRunning();
						PlayAnimation(AnimationName.idlePlayer);
						if (state != PlayerState.Idle)
							state = PlayerState.Idle;
					}
					else {
						if (state != PlayerState.ChaseBallAfterDelay) {
							state = PlayerState.ChaseBallAfterDelay;
						}
						chasingDelay = 0.25f;
					}
				}
				break;
			}

			case PlayerState.ChaseBallAfterDelay: {
				// When the delay runs out the chase is forced to start this frame, and tracking
				// plus wantsToCatch let UpdateBallTracking make the pickup.
				if (chasingDelay <= 0) {
					state = PlayerState.ChaseAndRetrieveBall;
					UpdateChaseBallRunning(Time.deltaTime, true, true);
					TrackBall();
					wantsToCatch = true;
				}
				else {
					chasingDelay -= Time.deltaTime;
				}
				break;
			}

			case PlayerState.ChaseAndRetrieveBall: {
				// Each frame re-aims at the ball's predicted spot through UpdateChaseBallRunning;
				// the end state is HasBallIdle rather than Idle.
				if (IsCatchingFinished() == false) {
					if (HasBall()) {
						StopRunning(true);
					}
					else if (ballToCatch.HasBeenCaught()) {
						// Someone else caught the ball
						StopRunning(false);
						state = PlayerState.Idle;
					}
					else {
						UpdateChaseBallRunning(Time.deltaTime, true);
					}
					break;
				}
				// We're done with catching the ball, we can return to soft control
				state = PlayerState.HasBallIdle;
				GameplayManager.Instance.bBallFieldedOrCaught = true;
				GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;
				break;
			}

			case PlayerState.PursueHomeRun: {
				// After arriving short of the wall, the fielder keeps facing home plate and
				// restarts the idle clip every frame.
				if (currentRunningTaskFinished) {
					SetFacing(FacingState.FaceHomePlate);
					PlayAnimation(AnimationName.idlePlayer);
				}
				break;
			}

			// Feign for at least a short time, which is determined when the gameplay event is determined
			// During this feigning time, if we get to the ball (catch), we will simply stop and hold the ball and do nothing else
			// If the time expires, we will quickly become the relay man if we can get to it
			case PlayerState.InfielderFeignSingleForAShortTime:
			case PlayerState.InfielderFeignSingleForAShortTimeThenStop:
			{
				if (ballToCatch.HasBeenCaught() == false) {
					// Only the non-stop variant becomes the relay man when the timer expires.
					UpdateInfielderFeignSingleForAShortTime(Time.deltaTime, state == PlayerState.InfielderFeignSingleForAShortTime);
				}
				break;
			} 

			// Go to the relay man location and wait for throw 
			case PlayerState.GoToRelayLocation: {
				// Every branch ends in Idle except a relay man still on his way; finishedRunning
				// comes from FixedUpdate's last movement step.
				if (ballToCatch.IsHomeRunOver()) {
					state = PlayerState.Idle;
					StopRunning(true);
                    PlayAnimation(AnimationName.idlePlayer);
				}
				else if (ballToCatch.HasBeenCaught() == false) {
					// Did we get here?

					if (finishedRunning && state == PlayerState.GoToRelayLocation) {
						// Waiting for the throw
						SetFacing(FacingState.FaceBall);
						PlayAnimation(AnimationName.idlePlayer);
						state = PlayerState.Idle;
					}
				}
				else {
					state = PlayerState.Idle;
					StopRunning(true);
					PlayAnimation(AnimationName.idlePlayer);
				}
				break;
			}
			
			case PlayerState.ErrorFlyBall:
			case PlayerState.ErrorFlyBallBadly: {
				// The fielder runs as if catching, but with wantsToCatch false the ball is never
				// taken; the first moment ShouldCatchBall would accept it, the ball is knocked
				// away instead.
				UpdateCatchBallRunning(Time.deltaTime, false);
				if (TryErrorBall(false, state == PlayerState.ErrorFlyBallBadly) ){
					StopWhatYoureDoing();
					DoErrorHighBall();
					state = PlayerState.Idle;
				}
				break;
			}

			case PlayerState.ErrorGroundBall: {
				// The ground error ignores ball height when deciding that the ball has reached the
				// fielder.
				UpdateFieldHardGrounderRunning(Time.deltaTime, false);
				if (TryErrorBall(true, false)) {
					StopWhatYoureDoing();
					DoErrorGroundBall();
					state = PlayerState.Idle;
				}
				break;
			}

			case PlayerState.FieldSofterGrounder: {
				// Like CatchingBall, but after the hold the fielder goes to HasBallIdle and turns
				// to home plate.
				if (IsCatchingFinished() == false) {
					if (HasBall()) {
						StopRunning(true);
					}
					else if (ballToCatch.HasBeenCaught()) {
						StopRunning(false);
						state = PlayerState.Idle;
					}
					else {
						UpdateFieldHardGrounderRunning(Time.deltaTime, false);
					}
					break;
				}
				// We're done with catching the ball, we can return to soft control
				state = PlayerState.HasBallIdle;
				GameplayManager.Instance.bBallFieldedOrCaught = true;
				GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;
				SetFacing(FacingState.FaceHomePlate, 0.2f);
				break;
            }

            case PlayerState.FieldSofterGrounderPoorly:
            {
                // Same flow as FieldSofterGrounder, but the run keeps heading at the ball's
                // current position until catching starts.
                if (IsCatchingFinished() == false)
                {
                    if (HasBall())
                    {
                        StopRunning(true);
                    }
                    else if (ballToCatch.HasBeenCaught())
                    {
                        StopRunning(false);
                        state = PlayerState.Idle;
                    }
                    else
                    {
                        UpdateFieldSofterGrounderRunning();
                    }
                    break;
                }
                // We're done with catching the ball, we can return to soft control
                state = PlayerState.HasBallIdle;
                GameplayManager.Instance.bBallFieldedOrCaught = true;
                GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;
                break;
            }

			case PlayerState.FieldHardGrounder: {
				// Unlike the softer grounder states, a ball caught by another fielder does not
				// return this fielder to Idle here.
				if (IsCatchingFinished() == false) {
					if (HasBall()) {
						StopRunning(true);
					}
					else if (ballToCatch.HasBeenCaught() == false) {
						UpdateFieldHardGrounderRunning(Time.deltaTime, false);
					}
					break;
				}
				// We're done with catching the ball, we can return to soft control
				StopRunning(true);
				// The fielder is stopped hard again after the hold, then reported as holding the
				// ball.
				state = PlayerState.HasBallIdle;
				GameplayManager.Instance.bBallFieldedOrCaught = true;
				GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;

				break;
			}

			case PlayerState.RunToFirstBaseWithBall:
			case PlayerState.RunToSecondBaseWithBall:
			case PlayerState.RunToThirdBaseWithBall:
			case PlayerState.RunHomeWithBall: {
				// After arriving, the stop and the base touch are rewritten every frame for as
				// long as the state remains.
				if (currentRunningTaskFinished) {
					CrossfadeAnimation(AnimationName.idlePlayer);
					StopRunning();
					GameplayManager.Instance.bFielderTouchingBaseWithBall = true;
					if (state == PlayerState.RunToFirstBaseWithBall) {
						GameplayManager.Instance.iBaseTouchedByFielder = 1;
					}
					else if (state == PlayerState.RunToSecondBaseWithBall) {
						GameplayManager.Instance.iBaseTouchedByFielder = 2;
					}
					else if (state == PlayerState.RunToThirdBaseWithBall) {
						GameplayManager.Instance.iBaseTouchedByFielder = 3;
					}
					else {
						GameplayManager.Instance.iBaseTouchedByFielder = 4;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Spends behaviorExpireTimer; when the remaining time is no more than one frame, the fielder
	/// either becomes the relay man or stops everything.
	/// </summary>
	private void UpdateInfielderFeignSingleForAShortTime(float deltaTime, bool bSwitchToRelayMan) {
		UpdateFieldHardGrounderRunning(deltaTime, true);

		if (deltaTime < behaviorExpireTimer) {
			behaviorExpireTimer -= deltaTime;
		}
		else if (bSwitchToRelayMan) {
			// Time has expired, become the relaying fielder ASAP
			SetUpRelayMan(ballToCatch, true, false);
			StopTrackingBall();
		}
		else {
			StopWhatYoureDoing();
		}
	}

	/// <summary>
	/// Turns the fielder into the relay man: hands stay down and he runs slowly, at 4 units per
	/// second with acceleration 1, toward a point beside the ball's path, then waits for the throw
	/// in the GoToRelayLocation state.
	/// </summary>
	public void SetUpRelayMan(Ball ball, bool bRelayManShouldBeTwoBasesFromLeadRunner, bool bStayShallow = false) {
		if (state != PlayerState.GoToRelayLocation) {
			state = PlayerState.GoToRelayLocation;
		}

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		StopTrackingBall();

		wantsToCatch = false;
        Vector3 landingPoint = Vector3.zero;
		// The landing point is computed at an elevation of at most 2 units.
		float max = ballToCatch.GetMaxElevation();
		float maxForCalc = max;
		finishedRunning = false;
		
		if (max > 2f)
		{
			maxForCalc = 2f;
		}

		landingPoint = ballToCatch.CurrentLandingPoint( maxForCalc );

		//this is a primitive way of tracking a ball and not getting closer to it, not right, but will work based on game design
		Vector3 ballPosition = ballToCatch.CurrentPosition();
		// If the ball is already beyond the landing point in x or z, its current flat position
		// replaces the target.
		if (ballPosition.x > landingPoint.x || ballPosition.z > landingPoint.z)
		{
			landingPoint.x = ballPosition.x;
			landingPoint.z = ballPosition.z;
		}

		//Hacky way to track ball and not stop towards landing point
		ballPosition = ballToCatch.GetPosAfterTime( 3.0f );
		// The same test is repeated with the ball's predicted position after 3 seconds.
		if (ballPosition.x > landingPoint.x || ballPosition.z > landingPoint.z)
		{
			landingPoint.x = ballPosition.x;
			landingPoint.z = ballPosition.z;
		}

		landingPoint.y = 0f;
        
        RunTo(landingPoint,  4f, 1f, 0f, true, false);
        
	}

	/// <summary>
	/// Only handles facing: once stopped and finished, the fielder turns to home plate, and the
	/// idle clip is skipped while a catch pose has been raised.
	/// </summary>
	private void UpdateFieldHardGrounderRunning(float deltaTime, bool bOverrideToInfielderFeigningDirection, bool force = false) {
		if (currentSpeed < 0.5f && currentRunningTaskFinished) {
			if (facingState != FacingState.FaceHomePlate) {
                if (!isRaised)
                {
                    CrossfadeAnimation(AnimationName.idlePlayer);
                }
				SetFacing(FacingState.FaceHomePlate);
			}
		}
	}

	/// <summary>
	/// An urgent stop zeroes speed immediately and marks the task finished; both forms then brake
	/// toward zero at deceleration 30.
	/// </summary>
	protected void StopRunning(bool urgent = false) {
		if (urgent) {
			currentSpeed = 0;
			currentRunningTaskFinished = true;
		}
		StopRunning(30f);
	}
	
	/// <summary>
	/// Sets only the goal speed and braking rate; the speed falls over the following FixedUpdate
	/// steps.
	/// </summary>
	protected void StopRunning(float decel) {
		goalSpeed = 0f;
		currentDecel = decel;
	}


	/// <summary>
	/// Movement runs on the fixed physics step, while states and facing run on the frame update.
	/// </summary>
	private void FixedUpdate() {
		finishedRunning = UpdateRunning(Time.fixedDeltaTime);
	}

	/// <summary>
	/// Decides whether the ball has reached the fielder. A caught ball or one above 3.5 units
	/// (unless ignored) fails. Ground and medium types need raised hands and an elapsed timer;
	/// other types accept a ball within 5 flat units, or one whose velocity is within 90 degrees of
	/// the fielder-to-ball offset.
	/// </summary>
	private bool ShouldCatchBall(bool bIgnoreHeight) {
		// Do we have the ball within catch distance?
		if (ballToCatch.HasBeenCaught()) {
			// No
		}
		else {
			Vector3 ballPos = ballToCatch.CurrentPosition();
			if (ballPos.y <= 3.5f || bIgnoreHeight) {
				ballPos.y = 0f;

				// The angle between where we are and where our hands are should be taken into account, but it doesn't seem to catch hit enough balls
				if (ballTrackingType == BallTrackingType.Ground || ballTrackingType == BallTrackingType.Medium || ballTrackingType == BallTrackingType.StretchMedium) {
					if (handsRaised && timeTillOkToCatch <= 0f) {
						return true;
					}
				}
				else {
					Vector3 toBall = ballPos - (cachedTransform.position);
					if (toBall.sqrMagnitude < 5*5) {
						return true;
					}
					Vector3 ballVel = ballToCatch.CurrentVelocity();

					// If the ball is approaching like < 90 degrees then it can't possibly be heading away from us
					if (ballVel != Vector3.zero && Vector3.Angle(toBall, ballVel) < 90) {
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// On success the ball is attached and the catch sound is chosen by tracking type, strong for
	/// High and weak otherwise.
	/// </summary>
	private bool TryCatchBall(bool bIgnoreHeight) {
		if (ShouldCatchBall(bIgnoreHeight)) {
			ForceBallToPlayer(ballToCatch);
			if (ballTrackingType == BallTrackingType.High) {
				MonoInstance<AudioManager>.instance.PlaySound(SoundIds.FielderCatchStrong);
			}
			else {
				MonoInstance<AudioManager>.instance.PlaySound(SoundIds.FielderCatchWeak);
			}
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Per-frame hand and catch logic. A catch is tried only when the fielder wants the ball, the
	/// timer is done and catching has started. Otherwise a fielder not wanting the ball raises and
	/// lowers his hands as it passes, and one wanting it first starts catching when contact is
	/// within one second and then raises his hands in time.
	/// </summary>
	private void UpdateBallTracking() {
		timeTillOkToCatch -= Time.deltaTime;
		if (timeTillOkToCatch < 0) {
			timeTillOkToCatch = 0;
		}

		// The conditions short-circuit, so TryCatchBall is evaluated only when the first three
		// hold.
		if (wantsToCatch && timeTillOkToCatch <= 0 && catchingStarted && TryCatchBall(false)) {//functioncall may mess up computation time if abused
			// Done already
		}
		else {
			if (ballTrackingType != BallTrackingType.None && ballToCatch != null) {
				Vector3 toBall = (ballToCatch.CurrentPosition() - cachedTransform.position);
				toBall.y = 0f;
				// A ball almost directly above the fielder skips tracking for this frame.
				if (toBall.sqrMagnitude >= 0.005f) {
					toBall.Normalize();
					if ( wantsToCatch == false) {
						if (HasBall() == false) {
							float timeToBall = TimeToBallContact();
							BallTrackingType newBallTrackingType = DetermineCurrentBallTrackingType(timeToBall);

							if (handsRaised == false) {
								ballTrackingType = newBallTrackingType;

								if (WantToRaiseHands(timeToBall)) {
									RaiseHands();

									// Ground and medium balls make the fielder stop at once and
									// turn to the ball over 0.3 seconds.
									if (ballTrackingType == BallTrackingType.Ground) {
										StopRunning(true);
										FaceBallOnce(0.3f);
									}
									else if (ballTrackingType == BallTrackingType.Medium) {
										StopRunning(true);
										FaceBallOnce(0.3f);
									}
								}
							}
							else {
								if (WantToLowerHands()) {
									LowerHands();
									SetFacing(FacingState.FaceRunDirection);
								}
							}
						}
					}
					else if (HasBall() == false) {
						if (catchingStarted == false) {
							float timeToBall = TimeToBallContact();
							ballTrackingType = DetermineCurrentBallTrackingType(timeToBall);

							// Example: contact in 0.8 seconds at a 0.016 second frame sets the
							// timer to 0.784, and the catch is tried once it counts down to zero.
							if (timeToBall <= 1f) {
								catchingStarted = true;
								timeTillOkToCatch = timeToBall - Time.deltaTime;

								catchFacing = ballToCatch.CurrentPosition();
								catchFacing.y = 0f;
							}
						}
						else {
							if (handsRaised == false) {
								float timeToBall = TimeToBallContact();
								// The timer only moves earlier if the ball arrives sooner than
								// expected.
								if (timeToBall < timeTillOkToCatch) {
									timeTillOkToCatch = timeToBall;
								}

								// The type is re-evaluated only while contact is more than 0.5
								// seconds away, so it stays fixed just before the catch.
								if (timeTillOkToCatch > 0.5f) {
									ballTrackingType = DetermineCurrentBallTrackingType(timeTillOkToCatch);
								}

								if (WantToRaiseHands(timeTillOkToCatch)) {
									RaiseHands();

									// Ground and medium catches stop the fielder and face the
									// position recorded when catching started.
									if (ballTrackingType == BallTrackingType.Ground || ballTrackingType == BallTrackingType.Medium) {
										StopRunning(true);
										SetFacing(catchFacing);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets a fixed direction toward the ball's present position; it does not follow the ball
	/// afterwards.
	/// </summary>
	public void FaceBallOnce(float transitionTime = 0.2f)
    {
		SetFacing(ballToCatch.CurrentPosition(), transitionTime);
	}

	/// <summary>
	/// Plays the catch pose for the current type and sets how long until the catch may happen: a
	/// fixed 1 second for High balls, at least 0.3 seconds for ground balls, and the predicted
	/// contact time otherwise.
	/// </summary>
	private void RaiseHands() {
		if (handsRaised == false) {
			isRaised = true;
		    handsRaised = true;

		    switch (ballTrackingType) {
                case BallTrackingType.High: {
                    CrossfadeAnimation(AnimationName.highCatch, 0.1f);
                    timeTillOkToCatch = 1f;
                    break;
				}
			    case BallTrackingType.Medium: {
                    CrossfadeAnimation(AnimationName.medCatch, 0.1f);
                    timeTillOkToCatch = TimeToBallContact();
                    break;
				}
                case BallTrackingType.Ground: {
                    CrossfadeAnimation(AnimationName.lowCatch, 0.1f);
                        timeTillOkToCatch = TimeToBallContact();

                        if (timeTillOkToCatch < 0.3f)
                            timeTillOkToCatch = 0.3f;
                        break;
					}
				case BallTrackingType.StretchMedium: {
						CrossfadeAnimation(AnimationName.stretchCatch, 0.1f);
						timeTillOkToCatch = TimeToBallContact();
						break;
                }
			}
		}
	}

	/// <summary>
	/// The predicted ball position at the catch timer is measured from a point ahead of the fielder
	/// along his running direction: 2 units for ground, 1 for medium, 3 for stretch; High uses the
	/// ball's current position instead.
	/// </summary>
	private bool WantToLowerHands() {
		if (handsRaised == true && ballToCatch != null) {
			Vector3 toBall = (ballToCatch.GetPosAfterTime(timeTillOkToCatch) - cachedTransform.position);
			if (ballTrackingType == BallTrackingType.Ground) {
				toBall -= currentDirection * 2f;
			}
            else if (ballTrackingType == BallTrackingType.Medium)
            {
                toBall -= currentDirection * 1f;
            }
            else if (ballTrackingType == BallTrackingType.StretchMedium)
            {
                toBall -= currentDirection * 3f;
            }
            else if (ballTrackingType == BallTrackingType.High) {
				toBall = ballToCatch.CurrentPosition() - cachedTransform.position;
			}

			float timeToBall = TimeToBallContact();
			toBall.y = 0;
			// High lowers when farther than 25 units and over 1 second away; Medium and
			// StretchMedium lower when closer than 15 units and over 0.36 seconds away; Ground
			// lowers when farther than 6 units and over 0.36 seconds away.
			switch (ballTrackingType) {
                case BallTrackingType.High: 
                {
					if (toBall.sqrMagnitude > 25*25 && timeToBall > 1f) {
						return true;
					}
					break;
				}
                case BallTrackingType.Medium:
                {
					if (toBall.sqrMagnitude < 15*15 && timeToBall > 0.36f)
                    {
						return true;
					}
					break;
				}
                case BallTrackingType.Ground:
                {
					if (toBall.sqrMagnitude > 6*6 && timeToBall > 0.36f)
                    {
						return true;
					}
					break;
				}
                case BallTrackingType.StretchMedium:
                {
                    if (toBall.sqrMagnitude < 15 * 15 && timeToBall > 0.36f)
                    {
                        return true;
                    }
                    break;
                }
            }
		}
		return false;
	}

	/// <summary>
	/// High balls need the fielder nearly stopped and contact within 1 second; the others need
	/// contact under 0.36 seconds, or 0.5 for ground, with the ball no higher than 3 units. A None
	/// type never raises.
	/// </summary>
	private bool WantToRaiseHands(float timeToBall) {
		if (handsRaised == false && ballToCatch != null) {
			switch (ballTrackingType) {
                case BallTrackingType.High: {
					if (currentSpeed <= 0.1f && timeToBall <= 1f) {
						return true;
					}
					break;
				}
                case BallTrackingType.Medium:
                {
					if (timeToBall < 0.36f && ballToCatch.CurrentPosition().y <= 3f)
                    {
						return true;
					}
					break;
				}
                case BallTrackingType.Ground:
                {
					if (timeToBall < 0.5f && ballToCatch.CurrentPosition().y <= 3f)
                    {
						return true;
					}
					break;
				}
                case BallTrackingType.StretchMedium:
                {
                    if (timeToBall < 0.36f && ballToCatch.CurrentPosition().y <= 3f)
                    {
                        return true;
                    }
                    break;
                }
            }
		}
		return false;
	}

	private void UpdateAnimationState() {
		// The run clip's playback speed is reset to normal every frame.
		ModelInfo.Animator[AnimationName.run].speed = 1f;
	}

	/// <summary>
	/// A stored player with a Skin value of 0, or no stored player, gives a _LerpMul of 0; any
	/// other skin value gives 0.8.
	/// </summary>
	public void SetSkinColor(int id) {
		int skinIndex = 0;
		if (AppManager.instance.StorageManager.GetPlayerByID(id) != null) {
			skinIndex = AppManager.instance.StorageManager.GetPlayerByID(id).Skin;
		}
		if (skinIndex == 0) {	
			ModelInfo.MeshesForUniform.material.SetFloat("_LerpMul", 0f);
		}
		else {
			ModelInfo.MeshesForUniform.material.SetFloat("_LerpMul", 0.8f);
		}
	}

	/// <summary>
	/// Places the fielder and resets the movement, tracking and catch flags for a new play. It does
	/// not clear ballToCatch, caughtBall or the pending throw fields.
	/// </summary>
	public void InitPosition(Vector3 worldPos) {
		cachedTransform.position = worldPos;

		state = PlayerState.Idle;
		StopRunning(false);
		currentSpeed = 0f;
		wantsToCatch = false;
		handsRaised = false;
		currentRunningTaskFinished = true;
		catchingStarted = false;
		isRaised = false;
		useToss = false;
		finishedRunning = true;

		goalPos = worldPos;
		ballTrackingType = BallTrackingType.None;
		forcedBallTrackingType = BallTrackingType.None;
		headAngle = 0f;
	}

    /// <summary>
    /// Attaches the ball at the carrying point and starts the 0.1 second hold checked by
    /// IsCatchingFinished.
    /// </summary>
    public void ForceBallToPlayer(Ball ball)
    {
        ball.gameObject.SetActiveRecursively(true);
        ballToCatch = ball;
        ball.Catch(BallCarryingPoint, this);
        caughtBall = ball;
        timeCatchingFinishes = Time.time + 0.1f;
    }

	public virtual void Init(PlayerData data) {
		this.data = data;
	}

	public void SetDecelerationRate(float decel) { 
		currentDecel = decel;
	}

	/// <summary>
	/// Brakes slowly at 10 but marks the task finished immediately, so states waiting on the flag
	/// proceed while the fielder is still slowing.
	/// </summary>
	protected void StopRunningGradual() {
		StopRunning(10f);
		currentRunningTaskFinished = true;
	}

	public void ReleaseBall() {
		if (caughtBall != null) {
			caughtBall.Release();
			caughtBall = null;
		}
	}

	//Hit Player Gameplay Event
	public void FieldHardGrounder(Ball ball) {
		// Tracking is fixed to Ground before the run, so the hands logic treats the ball as a
		// grounder from the start.
		state = PlayerState.FieldHardGrounder;
		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackGroundBall();
		wantsToCatch = true;
		InitFieldHardGrounderRunning(false);
	}

	public void FieldSofterGrounder(Ball ball) {
		// Starts like FieldHardGrounder and differs only in how the FieldSofterGrounder state
		// finishes.
		state = PlayerState.FieldSofterGrounder;
		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackGroundBall();
		wantsToCatch = true;

		InitFieldHardGrounderRunning(false);
	}

    public void FieldSofterGrounderPoorly(Ball ball)
    {
        // Instead of an intercept, the fielder chases the ball's current position at 5 units per
        // second.
        state = PlayerState.FieldSofterGrounderPoorly;
        ballToCatch = ball;
        SetFacing(FacingState.FaceRunDirection);
        TrackGroundBall();
        wantsToCatch = true;

        UpdateFieldSofterGrounderRunning(false);
    }

	/// <summary>
	/// Finds where the ball's ground path crosses a fixed fielder direction from FieldingManager,
	/// then runs there. The feign direction is used when requested, and its path direction is not
	/// normalized.
	/// </summary>
	private void InitFieldHardGrounderRunning(bool bOverrideToInfielderFeigningDirection, bool pullBackForGroundBall = true) {
		Vector3 intersection;

		Vector3 v3BallPosition = ballToCatch.CurrentPosition();
		v3BallPosition.y = 0;
		// Have to make sure the target is in front of player's facing direction
		if (bOverrideToInfielderFeigningDirection) {
			intersection = TrajectoryManager.Calculate2DIntersectionPoint(v3BallPosition, ballToCatch.CurrentLandingPoint(0f) - v3BallPosition, 
			                                                              cachedTransform.position, FieldingManager.v3InfielderDirectionForFeigningCatch);
		}
		else {
			Vector3 ballDirection = ballToCatch.CurrentLandingPoint(0f) - v3BallPosition;
			intersection = TrajectoryManager.Calculate2DIntersectionPoint(v3BallPosition, ballDirection.normalized, 
			                                                              cachedTransform.position, FieldingManager.v3FielderDirectionForHardGrounder);

		}

		Vector3 cv3Vel = ballToCatch.CurrentVelocity();
		cv3Vel.y = 0;
		Vector3 cv3Tmp = v3BallPosition - intersection;
		// Time for the ball to reach the crossing at its current flat speed; the ball's predicted
		// position at that time becomes the target before the hand offset.
		float timeBeforeCatchPos = cv3Tmp.magnitude / cv3Vel.magnitude;
		intersection = ballToCatch.GetPosAfterTime(timeBeforeCatchPos);

		intersection.y = 0;
		intersection = OffsetGoalByHandsPositionForPickingUp(intersection, pullBackForGroundBall);

		Vector3 cv3Tmp2 = intersection - cachedTransform.position;
		cv3Tmp2.y = 0f;
		float distance = cv3Tmp2.magnitude;

		// 1 Second Left to catch ball, minus reaction time
		float timeBeforeLanding = timeBeforeCatchPos - 1f;
		// Example: the ball 20 units from the crossing at 10 units per second gives 2 seconds;
		// with 6 units to run, the speed is 6 / (2 - 1) = 6. The time is floored at 0.1 and the
		// speed at 5.
		if (timeBeforeLanding < 0.1f) // block way too high speed boost
			timeBeforeLanding = 0.1f;
		
		//Determine top speed so we catch in time
		float goalSpeed = distance / timeBeforeLanding;
		if (goalSpeed < 5f) {
			goalSpeed = 5f;
		}

		// Low max speeds prevent this from running at each ball to make double plays
		if (bOverrideToInfielderFeigningDirection) {
			if (goalSpeed > 35f) {
				goalSpeed = 35f;
			}
		}
		
		// Feigning runs at a fixed 5 units per second; otherwise the computed speed is used with
		// acceleration 35, stopping at the goal.
		if (bOverrideToInfielderFeigningDirection == true) {
			RunTo(intersection,  5f, 5f, 0f, false, false);
		}
		else {
			RunTo(intersection, goalSpeed, 35f, 0f, false, true);
		}
	}

	/// <summary>
	/// Shifts the intercept so the ball meets the glove rather than the fielder's centre.
	/// </summary>
	private Vector3 OffsetGoalByHandsPositionForPickingUp(Vector3 original, bool pullBackForGroundBall = true) {

		// We don't need to do anything if the target angle is backwards
		Vector3 ballVelNorm = ballToCatch.CurrentVelocity();
		ballVelNorm.y = 0f;
		ballVelNorm.Normalize();

		Vector3 facingBallPosition = cachedTransform.position - ballToCatch.CurrentPosition();
		facingBallPosition.y = 0f;
		facingBallPosition.Normalize();

		float intersectFacingDirectionBallVelocityAngleDegree = Vector3.Angle(ballVelNorm, facingBallPosition);
		float factor = 1;
		// An angle over 120 degrees between the ball's travel and the ball-to-fielder direction
		// means the ball is moving away, so factor flips the medium and default shift.
		if (intersectFacingDirectionBallVelocityAngleDegree > 120f) {
			factor = -1f;
		}

		switch (ballTrackingType) {
            case BallTrackingType.Medium:
                original += factor * ballVelNorm * 1f * 1;
                break;
            case BallTrackingType.Ground:
                // Ground balls pull the goal 4 units back along the ball's path, or 2 units
                // forward when not pulling back, and 0.38 units sideways using the path rotated 90
                // degrees about the vertical axis.
                if (pullBackForGroundBall) {
                    original -= ballVelNorm * 4.0f; //pull back player 
                    original -= Quaternion.Euler(new Vector3(0f,90f,0f)) * ballVelNorm * 0.38f; //center ball to hands vertically-ish
                }
                else {
                    original += ballVelNorm * 2.0f;
                    original -= Quaternion.Euler(new Vector3(0f,90f,0f)) * ballVelNorm * 0.38f;
                }
                break;
            default:
                original += factor * ballVelNorm * 1f * 1;// high ball tracking and if high ball tracking and ball going backward at fielder
                break;
        }
		return original;
	}

	/// <summary>
	/// Sends an infielder toward a hard single without trying to catch it; after fTimeBeforeChange
	/// seconds he either becomes the relay man or simply stops, depending on the flag.
	/// </summary>
	public void InfielderFeignAtHardOutfieldSingleThenBecomeRelayMan(Ball ball, float fTimeBeforeChange, bool bActuallyBecomeRelayMan) {
		state = PlayerState.InfielderFeignSingleForAShortTime;

		if (!bActuallyBecomeRelayMan) {
			state = PlayerState.InfielderFeignSingleForAShortTimeThenStop;
		}
		behaviorExpireTimer = fTimeBeforeChange;

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackBall();
		wantsToCatch = false;

		InitFieldHardGrounderRunning(true);

		// Fielder should not attempt to catch
	}

	/// <summary>
	/// Runs to the fielder's spot at base iBase and brakes there. Urgent and calm paths use the
	/// same speed and acceleration, so only shouldStopAtBase changes the run.
	/// </summary>
	public void CoverBase(int iBase, bool bUrgent, bool shouldStopAtBase = false) {
		state = PlayerState.CoverBase;
		Vector3 goal = FieldingManager.FielderBasePositions[iBase];

		float cappedSpeed = 10f;
		float calmSpeed = 10f;
		if (bUrgent) {
			if (shouldStopAtBase) {
				RunTo(goal, cappedSpeed, 10f, 0f, true, true);
			}
			else {
				RunTo(goal, cappedSpeed, 10f, 0f, true);
			}

		}
		else {
			if (shouldStopAtBase) {
				RunTo(goal, calmSpeed, 10f, 0f, true, true);
			}
			else {
				RunTo(goal, calmSpeed, 10f, 0f, true);
			}
		}
		SetFacing(FacingState.FaceRunDirection);
		wantsToCatch = false;

	}
	/// <summary>
	/// Same as CoverBase, but slower: 6 units per second with acceleration 12.
	/// </summary>
	public void CoverBaseVerySlowly(int iBase) {
		state = PlayerState.CoverBase;
		Vector3 goal = FieldingManager.FielderBasePositions[iBase];

		float cappedSpeed = 6f;
		RunTo(goal, cappedSpeed, 12f, 0f, true, false);
		SetFacing(FacingState.FaceRunDirection);
		wantsToCatch = false;
	}

	/// <summary>
	/// These setters fix the type directly; UpdateBallTracking may later replace it through
	/// DetermineCurrentBallTrackingType.
	/// </summary>
	public void TrackGroundBall() {
		ballTrackingType = BallTrackingType.Ground;
	}

	public void TrackHighBall() {
		ballTrackingType = BallTrackingType.High;
	}

	public void TrackMediumBall() {
		ballTrackingType = BallTrackingType.Medium;
	}

	
	/// <summary>
	/// Stores the throw and starts the throwing animation; Update's AboutToThrowBallToBase case
	/// fires it once the timer allows.
	/// </summary>
	public void ThrowBallToBaseAfterDelay(int iBase, float fThrowSpeed, float fThrowDelay, bool bForceBad) {
		state = PlayerState.AboutToThrowBallToBase;
		throwDelayTimer = fThrowDelay;
		fSpeedForThrowToBase = fThrowSpeed;
		iBaseToThrowTo = iBase;
		bForceBadThrow = bForceBad;

		//is player close enough for default skipAnim check later (if throwDelayTimer <= 0.2f), this makes player animate a throw - then a toss, then throws again
		if ((cachedTransform.position - FieldingManager.BasePositions[iBase]).sqrMagnitude > 200)
		{
			// A squared distance over 200 (about 14.1 units) from the base uses a toss with a
			// fixed 0.42 second timer that replaces fThrowDelay.
			useToss = true;
			throwDelayTimer = 0.42f;
			CrossfadeAnimation(AnimationName.tossThrow);
            

			SetFacing(FieldingManager.FielderBasePositions[iBase], 0.4f);
		}
		else {
			useToss = false;
			SetFacing(FieldingManager.FielderBasePositions[iBase], 0.4f);
			CrossfadeAnimation(AnimationName.fieldingThrow);
		}
	}

	/// <summary>
	/// Does nothing unless a ball is held; it aims at the fielder's base position at a height of 1
	/// unit.
	/// </summary>
	public void ThrowBallToBaseNow(int baseIndex, float speed, bool forceBadThrow) {
		if (caughtBall != null) {
			// Move some small distance towards the intended base
			Vector3 offsetBase = FieldingManager.FielderBasePositions[baseIndex];
			offsetBase.y = 1;

			ThrowBallToPositionNow(offsetBase, speed);
		}
	}



	/// <summary>
	/// Builds a trajectory from the ball carrying point to pos using the changeup pitch type and
	/// launches the held ball along it. A ball must be held, and the fielder then stops tracking.
	/// </summary>
	public void ThrowBallToPositionNow(Vector3 pos, float speed) {
		float spinAngularVelocity;
		Vector3 spinAxis;

	    Vector3 startPos = BallCarryingPoint.transform.position;
	    List<Vector3> path = new List<Vector3>();
        float time = 0f;

        TrajectoryManager.CalculateTrajectory(path, ref time, startPos, pos, EPitchType.Changeup, 1f, speed);

        TrajectoryManager.GetSpinAngularVelocityForPitch(EPitchType.Changeup, speed, EHandedness.Right, out spinAxis, out spinAngularVelocity);
        
        caughtBall.Launch(path, time, 0f);
        caughtBall = null;
        StopTrackingBall();
	}

	/// <summary>
	/// Picks the catcher's catch animation from the target: both values inside 1.5 to 2.5 give the
	/// centre catch, otherwise the split is at 2. Example: horizontal 2.7 and vertical 1.2 give
	/// right-down, while a value of exactly 2 falls through to left-up.
	/// </summary>
	public void CatcherCatchBall(float fHorizontalTarget, float fVerticalTarget, Ball ball)
	{
        ball.SetTrailRender(false);

	    ballToCatch = ball;
	    state = PlayerState.CatcherCatchBall;
		fCatcherTimeDelay = 0.1f;
		if(fHorizontalTarget < 2.5f && fHorizontalTarget > 1.5f && fVerticalTarget > 1.5f && fVerticalTarget < 2.5f)
			PlayAnimation(AnimationName.catchCatcher);
		else if(fHorizontalTarget > 2f && fVerticalTarget > 2f)
			PlayAnimation(AnimationName.catchCatcherRightUp);
		else if (fHorizontalTarget > 2f && fVerticalTarget < 2f)
			PlayAnimation(AnimationName.catchCatcherRightDown);
		else if (fHorizontalTarget < 2f && fVerticalTarget < 2f)
			PlayAnimation(AnimationName.catchCatcherLeftDown);
		else
			PlayAnimation(AnimationName.catchCatcherLeftUp);
	}
	/// <summary>
	/// Base numbers 1 to 3 choose their state and any other value becomes RunHomeWithBall, but the
	/// goal is always FielderBasePositions[iBase].
	/// </summary>
	public void RunToBaseWithBall(int iBase) {
		if (iBase == 1) {
			state = PlayerState.RunToFirstBaseWithBall;
		}
		else if (iBase == 2) {
			state = PlayerState.RunToSecondBaseWithBall;
		}
		else if (iBase == 3) {
			state = PlayerState.RunToThirdBaseWithBall;
		}
		else {
			state = PlayerState.RunHomeWithBall;
		}

		Vector3 goal = FieldingManager.FielderBasePositions[iBase];

		// The run restarts from a standstill, so RunTo takes the new direction immediately.
		currentSpeed = 0f;
		RunTo(goal,  5f, 35f, 0f, true);


		SetFacing(FacingState.FaceRunDirection);
	}

	public void CoverBaseAndPrepareToCatchThrow(int iBase, Ball ball) {
		// CoverBase sets the CoverBase state first; it is then replaced by the base-specific catch
		// state so Update reports the base touch after the catch.
		CoverBase(iBase, true, true);
		if (iBase == 1) {
			state = PlayerState.CoverFirstAndCatchThrow;
		}
		else if (iBase == 2) {
			state = PlayerState.CoverSecondAndCatchThrow;
		}
		else if (iBase == 3) {
			state = PlayerState.CoverThirdAndCatchThrow;
		}
		else {
			state = PlayerState.CoverHomeAndCatchThrow;
		}

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackBall();
		wantsToCatch = true;
		
	}

	/// <summary>
	/// Runs toward the wall point on the ray from the world origin through the ball's landing
	/// point, stopping 2.5 units short along the fielder-to-wall line. Example: a wall 30 units
	/// away gives a factor of 27.5 / 30. The run is slow, at 2 units per second with acceleration
	/// 3, and no catch is attempted.
	/// </summary>
	public void PursueExtraBaseHit(Ball ball) {
        if (state != PlayerState.PursueExtraBaseHit)
        {
            state = PlayerState.PursueExtraBaseHit;
        }

		ballToCatch = ball;
		Vector3 v3Tmp = new Vector3(0f, 0f, 0f);
		Vector3 v3Tmp2 = ball.CurrentLandingPoint(0f);
		v3Tmp.y = 0;
		v3Tmp2.y = 0;

		Vector3 cv3Tmp = FieldingManager.GetWallPosFromPlayerPosition(v3Tmp, v3Tmp2) - cachedTransform.position;
		cv3Tmp.y = 0;
		float distance = cv3Tmp.magnitude;

		float pursueThresholdDistance = 2.5f;
		if (distance > pursueThresholdDistance) {
			float annoyingTmpVar = distance - pursueThresholdDistance;
			float annoyingTmpVar2 = annoyingTmpVar / distance;
			cv3Tmp *= annoyingTmpVar2;
			goalPos = cachedTransform.position + cv3Tmp;
		}
		else {
			goalPos = cachedTransform.position;
		}
		SetFacing(FacingState.FaceRunDirection);
		RunTo(goalPos, 2f, 3f, 0f, true);
		TrackBall();
		wantsToCatch = false;
	}
	
	public void SecondaryPursueExtraBaseHit(Ball ball) {
		PursueExtraBaseHit(ball);

        // The primary pursuit is set up first and its state is then replaced by the secondary one.
        if (state != PlayerState.SecondaryPursueExtraBaseHit)
        {
            state = PlayerState.SecondaryPursueExtraBaseHit;
        }
	}

	public void SecondaryPursueHomeRun(Ball ball) {
		PursueHomeRun(ball, false);
	}

	/// <summary>
	/// Runs toward the wall behind the landing point with High tracking and no catch attempt. The
	/// primary stops 2.5 units short of the wall and the secondary 40 units short; a secondary 50
	/// units from the wall therefore moves only 10 units.
	/// </summary>
	public void PursueHomeRun(Ball ball, bool bPrimaryOutfielder = true) {
        if (bPrimaryOutfielder)
        {
            if (state != PlayerState.PursueHomeRun)
            {
                state = PlayerState.PursueHomeRun;
            }
        }
        else
        {
			if (state != PlayerState.SecondaryPursueHomeRun) { 
				state = PlayerState.SecondaryPursueHomeRun;
			}
        }
		
		ballToCatch = ball;
		float pursueThresholdDistance;

		Vector3 p2p, l2p;
		p2p = new Vector3(0f, 0f, 0f);
		l2p = ball.CurrentLandingPoint(0f);
		p2p.y = 0;
		l2p.y = 0;

		Vector3 wallPos2Player = FieldingManager.GetWallPosFromPlayerPosition( p2p, l2p ) - cachedTransform.position;
		wallPos2Player.y = 0;
		float distance = wallPos2Player.magnitude; //can't do pretty cross product because we need the distance in units to catching range

		
		if (bPrimaryOutfielder) {
            pursueThresholdDistance = 2.5f;
        }
		else {
            pursueThresholdDistance = 40f;
        }

		if (distance > pursueThresholdDistance) {
			float distanceUpToPoint = distance - pursueThresholdDistance;
			float factor = distanceUpToPoint / distance;
			wallPos2Player *= factor;
			goalPos = cachedTransform.position + wallPos2Player;
		}
		else {
			goalPos = cachedTransform.position;
		}
		TrackHighBall();
		SetFacing(FacingState.FaceRunDirection);


		if (bPrimaryOutfielder) {
			RunTo(goalPos, 5f, 13.5f, 0f, true);
		}
		else {
			RunTo(goalPos, 5f, 12f, 0f, true);
		}
		wantsToCatch = false;
	}

	/// <summary>
	/// Re-aims the chase at the predicted fielding spot at up to 3 units per second. Unless forced,
	/// a fielder that has stopped at his goal or has raised his hands keeps his current run.
	/// </summary>
	public void UpdateChaseBallRunning(float deltaTime, bool bCapTopSpeed, bool force = false) {
        float fielderMaxSpeed = 3f; //defaults
		float fielderAccel = 5f;



		Vector3 intersection = CalculateBallFieldingPosition(ballToCatch, cachedTransform.position, fielderMaxSpeed);


		if (!force) {
			if (currentSpeed < 0.5f && currentRunningTaskFinished)
				return;
			if (handsRaised)
				return;
		}
		
		RunTo(intersection, fielderMaxSpeed, fielderAccel, 0f, false, true);
	}

	/// <summary>
	/// Fixed-point search for where the fielder meets the ball, starting halfway between them and
	/// running 10 rounds. Each round converts the distance to a time at fielderSpeed and predicts
	/// the ball's position as p + vt - 0.15vt². Example: v = 4 and t = 2 give 8 - 2.4 = 5.6 units
	/// of travel; the prediction peaks at t = 1 / 0.3, about 3.3 seconds.
	/// </summary>
	private Vector3 CalculateBallFieldingPosition(Ball ball, Vector3 fielderPos, float fielderSpeed) {
		Vector3 ballPos = ball.CurrentPosition();
		ballPos.y = 0;

		Vector3 intersection = (ballPos + fielderPos) / 2.0f;
		intersection.y = 0;

		Vector3 ballVel = ball.CurrentVelocity();
		ballVel.y = 0;

		// Refine the intersection over 10 iterations
		for (int i = 0; i < 10; ++i) {
			Vector3 toIntersection = fielderPos - intersection;
			float distanceFromIntersectionToFielder = toIntersection.magnitude;
			float catchTimeForIntersection = distanceFromIntersectionToFielder / fielderSpeed;
			intersection = ballPos + ballVel * catchTimeForIntersection - ballVel * 0.15f * (catchTimeForIntersection * catchTimeForIntersection);
			intersection.y = 0;
		}
		return intersection;
	}

	/// <summary>
	/// The catch timer is zeroed on every call, even when the hands were already down.
	/// </summary>
	private void LowerHands() {
		if (handsRaised) {
			handsRaised = false;

		}
		timeTillOkToCatch = 0f;
	}

	/// <summary>
	/// Clears hands, the wish to catch and the tracking type, but keeps ballToCatch and
	/// catchingStarted.
	/// </summary>
	public void StopTrackingBall() {
		LowerHands();
		wantsToCatch = false;
		ballTrackingType = BallTrackingType.None;
	}

	
	/// <summary>
	/// Also releases any held ball, so a later throw from this fielder has nothing to launch.
	/// </summary>
	public void StopWhatYoureDoing() {
		StopRunning();
		currentSpeed = 0f;
		state = PlayerState.Idle;
		ReleaseBall();
		CrossfadeAnimation(AnimationName.idlePlayer);
		StopTrackingBall();
	}

	public Vector3 GetCurrentLocation() {
		return transform.position;
	}

	/// <summary>
	/// Runs like CatchBall, with High tracking forced by InitCatchBallRunning, but with
	/// wantsToCatch false; the ErrorFlyBall state then turns the would-be catch into an error.
	/// </summary>
	public void ErrorFlyBall(Ball ball) {
		if (state != PlayerState.ErrorFlyBall) {
			state = PlayerState.ErrorFlyBall;
		}

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackHighBall();
		wantsToCatch = false;

		// Catch the ball normally but not for very long
		InitCatchBallRunning(false);
	}

	/// <summary>
	/// Uses the same reach test as a catch, then deflects the ball, reports the error for this
	/// fielder and clears the forced tracking type.
	/// </summary>
	private bool TryErrorBall(bool bIgnoreHeight, bool bRollEspeciallyFar) {
		if (ShouldCatchBall(bIgnoreHeight)) {
			ErrorBallNow(bRollEspeciallyFar);
			GameplayManager.Instance.bBallErrored = true;
			GameplayManager.Instance.iFieldingPlayerWithBall = iFieldingIndex;
			forcedBallTrackingType = BallTrackingType.None;
			return true;
		}
		return false;
	}

	public void ErrorBallNow(bool bRollEspeciallyFar) {
		float fSpeed;
		Vector3 spinAxis;
		float spinAngularVelocity;

		// Error towards the ball
		Vector3 fStart = ballToCatch.transform.position;
		// Deflects the ball: its flat direction is reversed, then randomly swapped between x and
		// z, mirrored on one axis, or left reversed. The target is 2 units from the ball in that
		// direction and 2 units higher. Example: travel (0, 0, 5) reverses to (0, 0, -1), and the
		// swap gives a target 2 units toward -x.
		Vector3 travelDir = ballToCatch.CurrentVelocity();
		travelDir.y = 0;

		if (travelDir.sqrMagnitude < 0.01f) {
			travelDir = Vector3.forward;
		}
		else {
			travelDir.Normalize();
		}

		// Reverse the direction of travel
        travelDir.x = -travelDir.x;
        travelDir.z = -travelDir.z;

        // Just choice between: across, backwards, or continue forward
		float adjustType = UnityEngine.Random.Range(0f, 1f);
		if (adjustType < 0.33f) {
            
            // Switch x and z
			float tmp = travelDir.x;
			travelDir.x = travelDir.z;
			travelDir.z = tmp;
		}
		else if (adjustType < 0.66f) {
            
            // Negate one
			if (travelDir.x < travelDir.z) {
				travelDir.z = -travelDir.z;
			}
			else {
				travelDir.x = - travelDir.x;
			}
		}
		// else still forward
        
		travelDir.x *= 2f;
		travelDir.z *= 2f;
		// The direction becomes an absolute target point by adding the ball's current position.
		travelDir += ballToCatch.CurrentPosition();
		travelDir.y += 2f; //2 = height of ball to avoid a flat overthrow (ball bug fix)

		// The harder error launches the ball at 3.5 instead of 2.5.
		if (bRollEspeciallyFar) {
			fSpeed = 3.5f;
		}
		else {
			fSpeed = 2.5f;
		}
        
		List<Vector3> path = new List<Vector3>();
        float time = 0;
        
        TrajectoryManager.CalculateTrajectory(path, ref time, fStart, travelDir, EPitchType.Changeup, 1, fSpeed);
		
		TrajectoryManager.GetSpinAngularVelocityForPitch(EPitchType.Changeup, fSpeed, EHandedness.Right, out spinAxis, out spinAngularVelocity);
		
		ballToCatch.Launch(path, time, 0f);
		
		StopTrackingBall();
	}
	
	private void DoErrorGroundBall() {
		CrossfadeAnimation(AnimationName.errorBall);

	}

	private void DoErrorHighBall() {
		CrossfadeAnimation(AnimationName.errorBall);
	}

	/// <summary>
	/// Freezes the fielder in ChaseBallAfterDelay for 0.9 seconds with tracking off, after which
	/// Update restarts the chase.
	/// </summary>
	public void ChaseAndRetrieveBallAfterErrorDelay(Ball ball) {
		state = PlayerState.ChaseBallAfterDelay;
		chasingDelay = 0.9f;

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		StopTrackingBall();
		StopRunning(false);
	}

	/// <summary>
	/// Sets up a grounder intercept with wantsToCatch false; the ErrorGroundBall state fumbles the
	/// ball when it reaches the fielder, whatever its height.
	/// </summary>
	public void ErrorHardGrounder(Ball ball) {
		if (state != PlayerState.ErrorGroundBall) {
			state = PlayerState.ErrorGroundBall;
		}

		ballToCatch = ball;
		SetFacing(FacingState.FaceRunDirection);
		TrackGroundBall();
		wantsToCatch = false;

		// We will catch the ball, but error it to another state once we pick it up
		InitFieldHardGrounderRunning(false);
	}

	/// <summary>
	/// Heads at the ball's current position at 5 units per second with acceleration 8, stopping
	/// there; retargeting ends once catchingStarted is set.
	/// </summary>
	private void UpdateFieldSofterGrounderRunning(bool isChase = false) {
		if (catchingStarted) {
			return;
		}

		RunTo(ballToCatch.CurrentPosition(),  5f, 8f, 0f, false, true);
	}

    /// <summary>
    /// Sets the layer on every transform under the model, including attached hats, gloves and
    /// numbers.
    /// </summary>
    public void SetLayer(int num)
    {
        Transform[] trans = ModelInfo.GetComponentsInChildren<Transform>();
        int lingth = trans.Length;
        for (int i = 0; i < lingth; i++)
        {
            trans[i].gameObject.layer = num;
        }
    }



}
