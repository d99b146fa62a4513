/*
 * Moves and turns the scene camera through a small state machine of batting, ball-following,
 * infield and extra-base views. Callers pick a state through FollowBall,
 * FollowBallWithCameraRotating, SwitchToInField, SwitchToGoExtraBase, SwitchToFreeze or
 * StartHitBall. FixedUpdate then moves the camera each physics step, but only in the
 * FollowingBall, InField and GoExtraBase states. When following the ball, the camera tracks a
 * ground point blended toward the player holding the ball. That point is offset and turned by a
 * facing angle that eases toward a target chosen from the hit angle, and the camera's speed is
 * capped and slowed near the wall. Reset and SetHit snap the camera to preset transforms, and
 * ShowStart and EndStart run or stop the intro animation and tweens.
 */
using System;
using UnityEngine;

public class CameraManager : MonoInstance<CameraManager>
{
	public enum State
	{
		GoExtraBase,
		Batting,
		FollowingBall,
		FollowingPlayer,
		InField,
		BaseCloseUp,
		Freeze,
		FreezeButRotateToKeepBallOnScreen
	}

	private Vector3 v3CameraFollowBallPosition = new Vector3(15f, 5f, 15f);

	/// <summary>
	/// Fixed point the InField state eases toward.
	/// </summary>
	private Vector3 v3CameraInFieldPosition = new Vector3(-3f, 5f, -3f);

	/// <summary>
	/// Fixed point the GoExtraBase state eases toward.
	/// </summary>
	private Vector3 v3CaneraExtraBasePosition = new Vector3(-7f, 8f, -7f);

	private UnityEngine.Camera cachedCamera;

	public Transform cachedTransform;

	private Ball ballToFollow;

	public State state;

	private bool bDownFlag;

	private Vector3 v3PrePosition;

	public Transform cameraHit;

	public Transform cameraThrow;

	public UnityEngine.Camera nearCamera;

	public bool bBunt;

	public bool bFreeze;

	private float fFollowTime;

	private float fFollowDelta;

	private float fCameraSpeed;

	private float fHitAngle;

	private Vector3 currentFollowingOffset;

	private Vector3 BallFollowingOffsetBat;

	/// <summary>
	/// Ground-plane offset from the tracked point. FollowBall(ball, wall) resets x and z to -6, and
	/// steep hit angles can push them out to -105.
	/// </summary>
	private Vector3 BallFollowingOffsetGoal = new Vector3(-1f, 5f, -1f);

	private const float BALL_FOLLOWING_OFFSET_PULL_BACK_FAR_X_OR_Z_GOAL = -105f;

	private const float BALL_FOLLOWING_OFFSET_STANDARD_X_OR_Z_GOAL = -65f;

	/// <summary>
	/// Seconds for the player blend weight to go fully between 0 and 1.
	/// </summary>
	private float FOLLOW_BALL_TO_FOLLOW_PLAYER_COMPLETE_TIME_DELTA = 0.05f;

	private float fFollowBallCameraCurrentFacingAngle;

	private float fFollowBallCameraFacingAngleDesired;

	private bool bFollowBallCameraAllowFastRotation;

	private float MAX_FOLLOW_BALL_CAMERA_ROTATION_FAST_RATE = 45f;

	private float MAX_FOLLOW_BALL_CAMERA_ROTATION_STANDARD_RATE = 25f;

	/// <summary>
	/// Blend weight: 0 tracks the ball, 1 tracks the player who holds or last held it.
	/// </summary>
	private float fFollowBallCameraPlayerWeight;

	private Vector3 followBallWallPoint;

	private float CAMERA_FOLLOW_BALL_TYPICAL_MAX_SPEED = 100f;

	private float CAMERA_INSANE_MAX_SPEED_WHILE_ROTATING = 1000f;

	/// <summary>
	/// Wall slowdown starts 90 units from the wall point and is at its strongest within 8 units.
	/// </summary>
	private float STARTING_TO_GET_CLOSE_TO_WALL_DIST = 90f;

	private float CLOSE_TO_WALL_DIST = 8f;

	private float followingOffsetTime;

	private Player playerToFollow;

	private Player playerWhoHasOrHadBallInFollowBallCamera;

	private UITweener[] tweens;

	private void Awake()
	{
		base.Awake();
		state = State.Batting;
		cachedCamera = GetComponent<UnityEngine.Camera>();
		cachedTransform = base.transform;
		BallFollowingOffsetBat = new Vector3(-1f, 2f, -1f);
		// Tweens start disabled, so they play only when ShowStart launches them.
		tweens = GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].enabled = false;
		}
	}

	/// <summary>
	/// This overload leaves the offsets, facing angles and wall point from earlier calls in place.
	/// </summary>
	public void FollowBall(Ball ball)
	{
		ballToFollow = ball;
		state = State.FollowingBall;
		bDownFlag = true;
		fFollowTime = 0.2f;
	}

	public void FollowBall(Ball ball, Vector3 v3WallPoint)
	{
		state = State.FollowingBall;
		ballToFollow = ball;
		playerToFollow = null;
		currentFollowingOffset = BallFollowingOffsetBat;
		followingOffsetTime = 0f;
		fFollowBallCameraPlayerWeight = 0f;
		playerWhoHasOrHadBallInFollowBallCamera = null;
		followBallWallPoint = v3WallPoint;
		// The wall point is flattened to the ground, so the distance checks in FixedUpdate are
		// horizontal.
		followBallWallPoint.y = 0f;
		BallFollowingOffsetGoal.x = -6f;
		BallFollowingOffsetGoal.z = -6f;
		// 45 is the neutral facing. FixedUpdate only rotates the offset when the desired angle
		// differs from 45.
		fFollowBallCameraCurrentFacingAngle = 45f;
		fFollowBallCameraFacingAngleDesired = 45f;
	}

	public void FollowBallWithCameraRotating(Ball ball, Vector3 v3WallPoint, float fHitAngle, bool bAllowLongerPullBackOnRotation)
	{
		FollowBall(ball, v3WallPoint);
		bFollowBallCameraAllowFastRotation = false;
		// Hit angles above 70 give a facing of 25, 0 or -30, and angles below 20 give 65, 90 or
		// 120. Example: an angle of 85 gives 0 at the standard rate. An angle of -10 gives 120
		// with fast rotation, plus the -105 pull-back when that is allowed.
		if (fHitAngle > 70f)
		{
			if (fHitAngle < 80f)
			{
				fFollowBallCameraFacingAngleDesired = 25f;
			}
			else if (fHitAngle < 90f)
			{
				fFollowBallCameraFacingAngleDesired = 0f;
			}
			else
			{
				fFollowBallCameraFacingAngleDesired = -30f;
				if (fHitAngle > 98f)
				{
					bFollowBallCameraAllowFastRotation = true;
					if (bAllowLongerPullBackOnRotation)
					{
						BallFollowingOffsetGoal.x = -105f;
						BallFollowingOffsetGoal.z = -105f;
					}
				}
			}
		}
		else if (fHitAngle < 20f)
		{
			if (fHitAngle > 10f)
			{
				fFollowBallCameraFacingAngleDesired = 65f;
			}
			else if (fHitAngle > 0f)
			{
				fFollowBallCameraFacingAngleDesired = 90f;
			}
			else
			{
				fFollowBallCameraFacingAngleDesired = 120f;
				if (fHitAngle < -8f)
				{
					bFollowBallCameraAllowFastRotation = true;
					if (bAllowLongerPullBackOnRotation)
					{
						BallFollowingOffsetGoal.x = -105f;
						BallFollowingOffsetGoal.z = -105f;
					}
				}
			}
		}
		else
		{
			fFollowBallCameraFacingAngleDesired = 45f;
		}
	}

	private void FixedUpdate()
	{
		switch (state)
		{
		case State.FollowingBall:
		{
			Vector3 v3BallPos = ballToFollow.transform.position;
			v3BallPos.y = 0f;
			// With no owner, the blend weight drops by deltaTime/0.05 each step, so the camera
			// swings back to the ball within about 0.05 seconds.
			if (ballToFollow.Owner == null)
			{
				if (fFollowBallCameraPlayerWeight > 0f)
				{
					fFollowBallCameraPlayerWeight -= Time.deltaTime / FOLLOW_BALL_TO_FOLLOW_PLAYER_COMPLETE_TIME_DELTA;
					if (fFollowBallCameraPlayerWeight < 0f)
					{
						fFollowBallCameraPlayerWeight = 0f;
					}
				}
			}
			else
			{
				// The last owner is kept so that blending back toward the ball after a throw still
				// has a player position to mix from.
				playerWhoHasOrHadBallInFollowBallCamera = ballToFollow.Owner;
				if (fFollowBallCameraPlayerWeight < 1f)
				{
					fFollowBallCameraPlayerWeight += Time.deltaTime / FOLLOW_BALL_TO_FOLLOW_PLAYER_COMPLETE_TIME_DELTA;
					if (fFollowBallCameraPlayerWeight > 1f)
					{
						fFollowBallCameraPlayerWeight = 1f;
					}
				}
			}
			if (fFollowBallCameraPlayerWeight > 0f)
			{
				Vector3 position = playerWhoHasOrHadBallInFollowBallCamera.transform.position;
				// Linear mix of ball and player. A weight of 0.5 puts the target midway between
				// them.
				v3BallPos = (1f - fFollowBallCameraPlayerWeight) * ballToFollow.transform.position + fFollowBallCameraPlayerWeight * position;
				v3BallPos.y = 0f;
			}
			bool flag = false;
			// This flag is set once the target's squared ground distance plus 100 exceeds the wall
			// point's squared distance. Example: with the wall at 100 (10000), a target at about
			// 99.5 (9900) sets it. The camera then stops moving and its rotation is no longer
			// applied.
			if (v3BallPos.x * v3BallPos.x + v3BallPos.z * v3BallPos.z + 100f > followBallWallPoint.x * followBallWallPoint.x + followBallWallPoint.z * followBallWallPoint.z)
			{
				flag = true;
			}
			float wallWeightForFollowingBallCamera = GetWallWeightForFollowingBallCamera(v3BallPos, followBallWallPoint);
			// The offset is rebuilt from the goal each step, so the rotation below does not
			// compound.
			currentFollowingOffset = BallFollowingOffsetGoal;
			bool flag2 = false;
			Vector3 eulerAngles = cachedTransform.eulerAngles;
			// The facing angle moves toward the target by at most 25 degrees per second, or 45
			// when fast rotation is allowed. Example: going from 45 to 0 at a deltaTime of 0.02
			// moves 0.5 degrees per step.
			if (fFollowBallCameraCurrentFacingAngle != fFollowBallCameraFacingAngleDesired)
			{
				float num4 = fFollowBallCameraFacingAngleDesired - fFollowBallCameraCurrentFacingAngle;
				float num5;
				if (bFollowBallCameraAllowFastRotation)
				{
					num5 = MAX_FOLLOW_BALL_CAMERA_ROTATION_FAST_RATE * Time.deltaTime;
				}
				else
				{
					num5 = MAX_FOLLOW_BALL_CAMERA_ROTATION_STANDARD_RATE * Time.deltaTime;
				}
				if (num4 > num5)
				{
					num4 = num5;
				}
				else if (num4 < 0f - num5)
				{
					num4 = 0f - num5;
				}
				fFollowBallCameraCurrentFacingAngle += num4;
				eulerAngles.y = fFollowBallCameraCurrentFacingAngle;
				flag2 = true;
			}
			if (fFollowBallCameraFacingAngleDesired != 45f)
			{
				// A standard 2D rotation of the offset about Y by (current - 45) degrees keeps it
				// behind the camera as it turns. At 45 it leaves the offset unchanged.
				float num6 = Mathf.Cos((fFollowBallCameraCurrentFacingAngle - 45f) * ((float)Math.PI / 180f));
				float num7 = Mathf.Sin((fFollowBallCameraCurrentFacingAngle - 45f) * ((float)Math.PI / 180f));
				Vector3 vector = currentFollowingOffset;
				currentFollowingOffset.x = num6 * vector.x + num7 * vector.z;
				currentFollowingOffset.z = (0f - num7) * vector.x + num6 * vector.z;
			}
			// At or past the wall the facing angle still advances, but the transform keeps its old
			// rotation.
			if (!flag)
			{
				cachedTransform.eulerAngles = eulerAngles;
			}
			v3BallPos += currentFollowingOffset;
			// The speed cap is 0 at the wall, which freezes the camera. It is 1000 while rotating,
			// so the swinging offset is not left behind. Near the wall it is scaled down, for
			// example to 50 when the wall weight is 0.5.
			float num8;
			if (flag)
			{
				num8 = 0f;
			}
			else if (flag2)
			{
				num8 = CAMERA_INSANE_MAX_SPEED_WHILE_ROTATING;
			}
			else if (wallWeightForFollowingBallCamera > 0f)
			{
				num8 = (1f - wallWeightForFollowingBallCamera) * CAMERA_FOLLOW_BALL_TYPICAL_MAX_SPEED;
			}
			else
			{
				num8 = CAMERA_FOLLOW_BALL_TYPICAL_MAX_SPEED;
			}
			Vector3 vector2 = v3BallPos - cachedTransform.position;
			// This guard keeps paused or zero-length frames from dividing by zero.
			float num9 = Time.deltaTime;
			if (num9 == 0f || Mathf.Approximately(num9, 0f))
			{
				num9 = 1E-05f;
			}
			// Implied speed is distance divided by deltaTime. Example: 4 units at a deltaTime of
			// 0.02 gives 200, which is above 100, so the step is scaled by 0.5 to 2 units.
			float num10 = vector2.magnitude * (1f / num9);
			if (num10 > num8)
			{
				if (num10 == 0f || Mathf.Approximately(num10, 0f))
				{
					num10 = 1E-05f;
				}
				float num11 = num8 / num10;
				v3BallPos = cachedTransform.position + num11 * vector2;
			}
			vector2 = v3BallPos - cachedTransform.position;
			cachedTransform.position = v3BallPos;
			break;
		}
		case State.InField:
		{
			// Lerp by deltaTime*5 each step eases the camera in exponentially instead of moving at
			// a fixed speed.
			cachedCamera.transform.position = Vector3.Lerp(cachedCamera.transform.position, v3CameraInFieldPosition, Time.deltaTime * fCameraSpeed);
			// The yaw faces the ball's ground bearing. Example: a ball at (10, y, 10) gives atan2
			// of 45 and a yaw of 45. Near home, where x and z are both at most 2, the hit angle is
			// used instead. The result is clamped to 5 through 75.
			float y = 90f - Mathf.Atan2(ballToFollow.transform.position.z, ballToFollow.transform.position.x) * 57.29578f;
			if (ballToFollow.transform.position.x <= 2f && ballToFollow.transform.position.z <= 2f)
			{
				y = 90f - fHitAngle;
			}
			if (y < 5f)
			{
				y = 5f;
			}
			if (y > 75f)
			{
				y = 75f;
			}
			Vector3 eulerAngles = new Vector3(15f, y, cachedCamera.transform.eulerAngles.z);
			cachedCamera.transform.eulerAngles = Vector3.Lerp(cachedCamera.transform.eulerAngles, eulerAngles, Time.deltaTime * fCameraSpeed);
			break;
		}
		case State.GoExtraBase:
		{
			// The camera turns to look at the ball while easing at speed 3 toward a fixed spot.
			Vector3 vector3 = ballToFollow.transform.position - cachedCamera.transform.position;
			cachedCamera.transform.rotation = Quaternion.Lerp(cachedCamera.transform.rotation, Quaternion.LookRotation(vector3), Time.deltaTime * fCameraSpeed);
			cachedCamera.transform.position = Vector3.Lerp(cachedCamera.transform.position, v3CaneraExtraBasePosition, Time.deltaTime * fCameraSpeed);
			break;
		}
		}
	}

	/// <summary>
	/// The weight is 0 at 90 or more units from the wall, 1 at 8 or fewer, and linear in between.
	/// Example: a distance of 49 gives 1 - 41/82 = 0.5.
	/// </summary>
	private float GetWallWeightForFollowingBallCamera(Vector3 v3BallPos, Vector3 v3WallPos)
	{
		float result = 0f;
		v3BallPos.y = 0f;
		v3WallPos.y = 0f;
		Vector3 vector = v3WallPos - v3BallPos;
		float magnitude = vector.magnitude;
		if (magnitude >= STARTING_TO_GET_CLOSE_TO_WALL_DIST)
		{
			return result;
		}
		if (magnitude > CLOSE_TO_WALL_DIST)
		{
			return 1f - (magnitude - CLOSE_TO_WALL_DIST) / (STARTING_TO_GET_CLOSE_TO_WALL_DIST - CLOSE_TO_WALL_DIST);
		}
		return 1f;
	}

	/// <summary>
	/// Only 75 keeps the near camera's clip plane at 0.3. Any other field of view, such as the 10
	/// used for throwing, moves it out to 5.
	/// </summary>
	public void SetFov(int num)
	{
		if (num == 75)
		{
			cachedCamera.fieldOfView = num;
			nearCamera.fieldOfView = num;
			nearCamera.nearClipPlane = 0.3f;
		}
		else
		{
			cachedCamera.fieldOfView = num;
			nearCamera.fieldOfView = num;
			nearCamera.nearClipPlane = 5f;
		}
	}

	public void ShowStart()
	{
		SetFov(75);
		// There is a 50/50 choice between ping-ponging the "begin" animation and restarting every
		// tween from its start.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			GetComponent<Animation>()["begin"].wrapMode = WrapMode.PingPong;
			GetComponent<Animation>().Play("begin");
			return;
		}
		GetComponent<Animation>().Stop();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}

	public void EndStart()
	{
		GetComponent<Animation>().Stop();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].enabled = false;
		}
	}

	public void Reset()
	{
		bBunt = false;
		bFreeze = false;
		// The flags are cleared first. Mid-game the camera then keeps its current placement, and
		// it only snaps to a preset before a game or at its beginning.
		if (AppManager.instance.ActiveGame != null && !AppManager.instance.ActiveGame.beginOfGame)
		{
			return;
		}
		// With no GameplayManager, the camera falls back to the hitting view. Game styles other
		// than HitBall and ThrowBall leave the state and transform unchanged.
		if (GameplayManager.Instance == null)
		{
			state = State.Batting;
			cachedCamera.transform.position = cameraHit.position;
			cachedCamera.transform.rotation = cameraHit.rotation;
			SetFov(75);
		}
		else if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
		{
			state = State.Batting;
			cachedCamera.transform.position = cameraHit.position;
			cachedCamera.transform.rotation = cameraHit.rotation;
			SetFov(75);
		}
		else if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
		{
			state = State.Batting;
			cachedCamera.transform.position = cameraThrow.position;
			cachedCamera.transform.rotation = cameraThrow.rotation;
			SetFov(10);
		}
	}

	public void SetHit()
	{
		base.camera.transform.position = cameraHit.position;
		base.camera.transform.rotation = cameraHit.rotation;
		SetFov(75);
	}

	public void SwitchToInField(Ball ball, float fAngle)
	{
		state = State.InField;
		ballToFollow = ball;
		fHitAngle = fAngle;
		fCameraSpeed = 5f;
	}

	public void SwitchToFreeze()
	{
		state = State.Freeze;
	}

	/// <summary>
	/// The order of checks is bunt, then freeze, then HitChallenge data when no FieldingManager
	/// exists, and otherwise FieldingManager with BaseballSim. Both follow paths allow the longer
	/// pull-back.
	/// </summary>
	public void StartHitBall()
	{
		if (bBunt)
		{
			SwitchToInField(MonoInstance<FieldingManager>.instance.Ball, MonoInstance<BaseballSim>.instance.fFinalHitAngleUsed);
		}
		else if (bFreeze)
		{
			SwitchToFreeze();
		}
		else if (MonoInstance<FieldingManager>.instance == null)
		{
			FollowBallWithCameraRotating(MonoInstance<HitChallenge>.instance.Ball, MonoInstance<HitChallenge>.instance.GetWallPosAndHeight(MonoInstance<HitChallenge>.instance.fFinalHitAngleUsed), MonoInstance<HitChallenge>.instance.fCameraRelativeHitAngle, true);
		}
		else
		{
			FollowBallWithCameraRotating(MonoInstance<FieldingManager>.instance.Ball, MonoInstance<FieldingManager>.instance.GetWallPosAndHeight(MonoInstance<BaseballSim>.instance.fFinalHitAngleUsed), MonoInstance<BaseballSim>.instance.fCameraRelativeHitAngle, true);
		}
	}

	public void SwitchToGoExtraBase(Ball ball)
	{
		state = State.GoExtraBase;
		ballToFollow = ball;
		fCameraSpeed = 3f;
	}
}
