/*
 * Turns the bat about its local Y axis over a timed swing, or holds it still at a bunt angle.
 * StartSwing and StartBunt record a start time and set the mode. Update then advances the elapsed
 * time each frame and writes the curve-shaped angle into the cached Euler rotation until swingTime
 * is reached. GetMatrixForTime and GetMatrixForAngle give the inverse bat transform for any swing
 * time or angle, mirrored on Z for left-handed batters.
 */
using System;
using UnityEngine;

public class Bat : MonoBehaviour
{
	private Vector3 cachedRotation;

	[NonSerialized]
	public Transform cachedTransform;

	private float currentSwingTime;

	public float swingTime;

	private bool isBunting;

	public float endAngle;

	public float startAngle;

	public float buntAngle;

	public AnimationCurve angleCurve;

	private float swingStartTime;

	/// <summary>
	/// Set to -1 for left-handed batters. It flips the Z scale in GetMatrixForAngle and moves
	/// GetNormalAngle's base from 90 to 270.
	/// </summary>
	private float handednessMultiplier = 1f;

	public float Duration
	{
		get
		{
			if (isBunting)
			{
				return 10f;
			}
			return swingTime;
		}
	}

	private void Awake()
	{
		cachedTransform = base.transform;
		cachedRotation = base.transform.localEulerAngles;
	}

	public void InitPosition()
	{
		cachedRotation.y = startAngle;
		cachedTransform.localEulerAngles = cachedRotation;
		// Making currentSwingTime equal swingTime turns off Update's advance, so the bat rests at
		// startAngle until StartSwing runs.
		currentSwingTime = swingTime;
	}

	public void StartBunt()
	{
		isBunting = true;
		cachedRotation.y = buntAngle;
		cachedTransform.localEulerAngles = cachedRotation;
		swingStartTime = Time.fixedTime;
	}

	public void SetHandedness(EHandedness hand)
	{
		switch (hand)
		{
		case EHandedness.Left:
			handednessMultiplier = -1f;
			break;
		case EHandedness.Right:
		case EHandedness.Both:
			handednessMultiplier = 1f;
			break;
		}
	}

	public float GetNormalAngle(float angle)
	{
		// Example: an angle of 30 gives 60 for a right-handed batter and 240 for a left-handed
		// one.
		float result = 90f - angle;
		if (handednessMultiplier < 0f)
		{
			result = 270f - angle;
		}
		return result;
	}

	public void StartSwing()
	{
		isBunting = false;
		swingStartTime = Time.fixedTime;
		// Zero elapsed time turns Update's advance back on for the new swing.
		currentSwingTime = 0f;
		cachedRotation.y = startAngle;
		cachedTransform.localEulerAngles = cachedRotation;
	}

	public float CurrentAngle()
	{
		return cachedRotation.y;
	}

	public float GetAngleForTime(float time)
	{
		if (isBunting)
		{
			return buntAngle;
		}
		if (time <= 0f)
		{
			return startAngle;
		}
		if (time >= swingTime)
		{
			return endAngle;
		}
		// Example: with startAngle 0, endAngle 180, swingTime 0.5 and time 0.25, the curve is
		// sampled at 0.5; a linear curve would return 90.
		return startAngle + angleCurve.Evaluate(time / swingTime) * (endAngle - startAngle);
	}

	public Matrix4x4 GetMatrixForTime(float time)
	{
		float angle = GetAngleForTime(time);
		return GetMatrixForAngle(angle);
	}

	public Matrix4x4 GetMatrixForAngle(float angle)
	{
		Vector3 s = Vector3.one;
		s.z *= handednessMultiplier;
		// The inverse maps world points into the bat's local frame at that angle.
		return Matrix4x4.TRS(cachedTransform.position, Quaternion.Euler(0f, angle, 0f), s).inverse;
	}

	private void Update()
	{
		// The time is clamped to swingTime, so the last update lands exactly on endAngle and later
		// frames skip this block.
		if (currentSwingTime < swingTime)
		{
			currentSwingTime = Time.time - swingStartTime;
			if (currentSwingTime > swingTime)
			{
				currentSwingTime = swingTime;
			}
			cachedRotation.y = GetAngleForTime(currentSwingTime);
			cachedTransform.localEulerAngles = cachedRotation;
		}
	}
}
