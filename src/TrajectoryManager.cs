/*
 * Builds and queries pitch flight paths as lists of world points. CalculateTrajectory first lays a
 * gravity arc from start to end at a given horizontal speed, using CalculateTotalTime,
 * CalculateVelocity and CalculateGravityTrajectoryVelocity. It then bends that arc sideways and
 * upward with the pitch's offset keys from the static pitchData table. Knuckleball and Spitball
 * calls rewrite their own table rows, so that table is shared mutable state for every later
 * caller. CalculateTrajectoryPosition and CalculateCollision sample the resulting list by time,
 * and they need the same duration that produced it. Landing-point, target-box and spin helpers
 * stand alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrajectoryManager {
	//The higher, the more point the curve has
	public const int TrajectoryPointsCount = 30;
	/// <summary>
	/// Looked up as pitchData[(int)pitchType], so the row order must match the integer values of
	/// EPitchType. Each points array holds offset keys spread evenly from release (t=0) to arrival
	/// (t=1), with x sideways and y vertical. Every row starts and ends at (0,0), so a pitch leaves
	/// its start and end points unmoved. Rows may differ in length: Fastball and Changeup have 3
	/// keys, the others 5.
	/// </summary>
	public static PitchData[] pitchData = { 
		new PitchData (EPitchType.Fastball, EPitchStyle.Fastball, "Fastball", 95f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0)}),
		new PitchData (EPitchType.Curve, EPitchStyle.SlowMovement, "Curve", 75f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-1, 0.5f*6.5f), new Vector2(-2, 4.5f), new Vector2(-1.5f, 4.5f), new Vector2(0, 0)}), 
		new PitchData (EPitchType.Changeup, EPitchStyle.Change, "Changeup", 70f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0)}),
		new PitchData (EPitchType.Knuckleball, EPitchStyle.Special, "Knuckleball", 70f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0)}), 
		new PitchData (EPitchType.Slider, EPitchStyle.SlowMovement, "Slider", 85f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-1.75f, 1.75f), new Vector2(-2.75f, 2.5f), new Vector2(-2.25f, 1.5f), new Vector2(0, 0)}),
		new PitchData (EPitchType.Sinker, EPitchStyle.FastMovement, "Sinker", 88f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0.5f, 2.25f), new Vector2(1, 3f), new Vector2(0.75f, 2.25f), new Vector2(0, 0)}),
		new PitchData (EPitchType.Cutter, EPitchStyle.Fastball, "Cutter", 93f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-0.4f, 0), new Vector2(-0.8f, 0), new Vector2(-1.2f, 0), new Vector2(0, 0)}),
		new PitchData (EPitchType.Splitter, EPitchStyle.FastMovement, "Splitter", 93f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-0.2f, 1f), new Vector2(-0.4f, 2f), new Vector2(-0.6f, 3f), new Vector2(0, 0)}),
		new PitchData (EPitchType.Screwball, EPitchStyle.SlowMovement, "Screwball", 80f, new Vector2[]{
		new Vector2(0, 0), new Vector2(1.75f, 1f), new Vector2(2.75f, 2f), new Vector2(2.75f, 1.5f), new Vector2(0, 0)}),
		new PitchData (EPitchType.TwoSeamFastball, EPitchStyle.Fastball, "2 Seam Fastball", 93f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0.4f, 1.75f), new Vector2(0.8f, 2.5f), new Vector2(1.2f, 1.75f), new Vector2(0, 0)}),
		new PitchData (EPitchType.TailingFastball, EPitchStyle.Fastball, "Tailing Fastball", 93f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0.4f, 0), new Vector2(0.8f, 0), new Vector2(1.2f, 0), new Vector2(0, 0)}),
		new PitchData (EPitchType.MovingFastball, EPitchStyle.Fastball, "Moving Fastball", 93f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0)}),
		new PitchData (EPitchType.Forkball, EPitchStyle.SlowMovement, "Forkball", 85f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-0.125f, 1.5f), new Vector2(-0.25f, 3f), new Vector2(-0.125f, 2.25f), new Vector2(0, 0)}),
		new PitchData (EPitchType.Slurve, EPitchStyle.SlowMovement, "Slurve", 80f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-1.375f, 2.5f), new Vector2(-2.375f, 3.5f), new Vector2(-1.875f, 3f), new Vector2(0, 0)}),
		new PitchData (EPitchType.CircleChange, EPitchStyle.Change, "Circle Change", 70f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0.35f, 0), new Vector2(0.65f, 0), new Vector2(0.85f, 0), new Vector2(0, 0)}), 
		new PitchData (EPitchType.TwelveToSixCurve, EPitchStyle.SlowMovement, "12-to-6 Curve", 75f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-0.25f, 3.33f), new Vector2(-0.5f, 5f), new Vector2(-0.25f, 4.167f), new Vector2(0, 0)}), 
		new PitchData (EPitchType.SidearmCurve, EPitchStyle.SlowMovement, "Sidearm Curve", 75f, new Vector2[]{ new Vector2(0, 0),
		new Vector2(-2.5f, 3f), new Vector2(-4f, 4f), new Vector2(-3.25f, 3f), new Vector2(0, 0)}), 
		new PitchData (EPitchType.Palmball, EPitchStyle.Change, "Palmball", 70f, new Vector2[]{
		new Vector2(0, 0), new Vector2(-0.125f, 2.5f), new Vector2(-0.25f, 5f), new Vector2(-0.125f, 4f), new Vector2(0, 0)}),
		new PitchData (EPitchType.Spitball, EPitchStyle.Special, "Spitball", 80f, new Vector2[]{
		new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0)})
	};

	/// <summary>
	/// Scales the spin rate computed in GetSpinAngularVelocityForPitch before it is turned into
	/// degrees per second.
	/// </summary>
	public static float SPIN_RATE_SLOW_DOWN_VISUALS_MULTIPLIER = 0.6f;
	public class PitchData {
		public PitchData (EPitchType pitchType, EPitchStyle pitchStyle, string name, float speed, Vector2[] points) {
			this.pitchType = pitchType;
			this.pitchStyle = pitchStyle;
			this.name = name;
			this.speed = speed;
			this.points = points;
		}

		public EPitchType pitchType;
		public EPitchStyle pitchStyle;
		public string name;
		public float speed;
		public Vector3[] v3Points;
		public Vector2[] points;
	}

	/// <summary>
	/// Moves each point in place, sideways along a horizontal vector perpendicular to the
	/// start-to-end direction and straight up. The keys are fitted with AnimationCurve for smooth
	/// motion between them, and x keys are scaled by xMultiplier*0.35 and y keys by 0.05. For
	/// example, with xMultiplier 1, Curve's middle key (-2, 4.5) becomes (-0.7, 0.225) at t=0.5.
	/// Both points and offsets need at least 2 entries, or the t divisions are by zero.
	/// </summary>
	public static void ApplyTrajectoryOffsetCurved(List<Vector3> points, Vector2[] offsets, float xMultiplier)
	{
		Vector3 dir = points[points.Count-1] - points[0];
		// Zeroing y keeps the sideways vector horizontal even when the pitch drops between its
		// ends.
		dir.y = 0;
		dir.Normalize();
		
		// With dir along +z, Unity's Cross(forward, up) gives (-1,0,0), so positive x offsets push
		// toward -x in that case.
		Vector3 p = Vector3.Cross(dir, Vector3.up);
		p.Normalize();
		
		AnimationCurve curveX = new AnimationCurve();
		AnimationCurve curveY = new AnimationCurve();
		
		for(int i=0; i<offsets.Length; i++)
		{
			curveX.AddKey((float)i/(float)(offsets.Length-1), offsets[i].x*xMultiplier*0.35f);
			curveY.AddKey((float)i/(float)(offsets.Length-1), offsets[i].y*0.05f);
		}
		
		for(int i=0; i<points.Count; i++)
		{
			float t = (float)i/(float)(points.Count-1);
			
			points[i] += p*curveX.Evaluate(t);
			points[i] += Vector3.up*curveY.Evaluate(t);
		}
	}
	
	/// <summary>
	/// Same sideways and up displacement as the curved version, but linear between neighbouring
	/// keys and with no 0.35 or 0.05 scaling. For example, with 30 points and 5 keys, point 15 has
	/// t≈0.517 and f≈2.07, so it uses 7% of the way from key 2 to key 3.
	/// </summary>
	public static void ApplyTrajectoryOffsetLinear(ref Vector3[] points, Vector2[] offsets, float xMultiplier)
	{
		Vector3 dir = points[points.Length-1] - points[0];
		dir.y = 0;
		dir.Normalize();
		
		Vector3 p = Vector3.Cross(dir, Vector3.up);
		p.Normalize();
		
		for(int i=0; i<points.Length; i++)
		{
			float t = (float)i/(float)(points.Length-1);
			
			float f = t*(offsets.Length-1);
			int baseIndex = Mathf.FloorToInt(f);
			float restIndex = f - baseIndex;
			
			Vector2 o = offsets[baseIndex];
			
			// At the last point f equals offsets.Length-1 exactly, so this check keeps baseIndex+1
			// inside the array.
			if(baseIndex < offsets.Length-1)
			{
				o = Vector2.Lerp(offsets[baseIndex], offsets[baseIndex+1], restIndex);
			}
			
			points[i] += p*o.x*xMultiplier;
			points[i] += Vector3.up*o.y;
		}
	}

	/// <summary>
	/// Works only in the xz plane and leaves y at zero. a is the 2D cross product of the ball
	/// velocity with the player-minus-ball offset, and b is the cross of the player and ball
	/// velocities. t=a/b therefore lands on the player's line where it crosses the ball's line.
	/// Example: ball at origin moving (0,0,1), player at (5,0,5) moving (-1,0,0) gives a=-5, b=-1,
	/// t=5, and the point (0,0,5).
	/// </summary>
	public static Vector3 Calculate2DIntersectionPoint(Vector3 v3BallPosition, Vector3 v3BallVelocity, Vector3 v3PlayerPosition, Vector3 v3PlayerVelocity) {
		//
		// Plane-Intersection find T, aka time!
		//
		// D1 = BallPosition + t*BallVelocity
		// D2 = PlayerPosition + t*PlayerVelocity
		// set D1 = D2
		// 
		// BallPosition.x + t*BallVelocity.x = PlayerPosition.x + t*PlayerVelocity.x
		// BallPosition.z + t*BallVelocity.z = PlayerPosition.z + t*PlayerVelocity.z
		//
		// (Isolate t)
		// t = <BallVelocity.x*PlayerPosition.z - BallVelocity.x*BallPosition.z - BallVelocity.z*PlayerPosition.x + BallVelocity.z*BallPosition.x> / <BallVelocity.z*PlayerVelocity.x - BallVelocity.x*PlayerVelocity.z>
		//
		float t;
		Vector3 intersectionPoint = Vector3.zero;
		float a = (v3BallVelocity.x*v3PlayerPosition.z - v3BallVelocity.x*v3BallPosition.z - v3BallVelocity.z*v3PlayerPosition.x + v3BallVelocity.z*v3BallPosition.x);
		float b = (v3BallVelocity.z*v3PlayerVelocity.x - v3BallVelocity.x*v3PlayerVelocity.z);
		
		// With t forced to zero, the returned point is just the player's own xz position.
		if(b == 0) {
			//lines are parallel
			t = 0; //we could still have a point there, unless the start positions are different... which they are (y)
		} else {
			t = a / b;
		}
		
		intersectionPoint.x = v3PlayerPosition.x + (t * v3PlayerVelocity.x);
		intersectionPoint.z = v3PlayerPosition.z + (t * v3PlayerVelocity.z);
		
		return intersectionPoint;
	}

	/// <summary>
	/// Tests whether the ball passes through the bat's zero-z plane during the window
	/// batTime±deltaTime. The bat matrix maps ball positions into the space where that plane and
	/// the x range are measured. On a hit, it writes the world point and time through the ref
	/// parameters and returns true; otherwise they are left untouched.
	/// </summary>
	public static bool CalculateCollision(List<Vector3> trajectory, float duration, Matrix4x4 bat, float batTime, float deltaTime, ref Vector3 worldCollisionPoint, ref float collisionTime) {
		// Sampling is only done strictly inside the flight; a bat time at or outside either end
		// never collides.
		if ( batTime > 0 && batTime < duration ) {

			Vector3 v3BatPos = CalculateTrajectoryPosition(trajectory, duration, batTime - deltaTime);
			Vector3 v3BatPos2 = CalculateTrajectoryPosition(trajectory, duration, batTime + deltaTime);
			
			Vector3 v3HandlePositionInLocalCoords = bat.MultiplyPoint(v3BatPos);
			Vector3 v3CollisionEndPointInLocalCoords = bat.MultiplyPoint(v3BatPos2);
			// When both samples lie on the negative-x side, there is no crossing to test and the
			// method falls through to false.
			if ( (v3HandlePositionInLocalCoords.x < 0f) && (v3CollisionEndPointInLocalCoords.x < 0f) ) {
			}
			else {
			//Crossing Zero Plane?
				if ( (v3CollisionEndPointInLocalCoords.z <= 0f) ) {
					// Fraction of the window where z reaches zero. For example, z going from 0.2
					// to -0.2 gives 0.5, so the collision time is batTime itself. InverseLerp
					// clamps the result to the 0 to 1 range.
					float fLerpZeroCrossing = Mathf.InverseLerp(v3HandlePositionInLocalCoords.z, v3CollisionEndPointInLocalCoords.z, 0f);
					
					Vector2 v2BatCrossingZeroPlane = Vector2.zero; 
					v2BatCrossingZeroPlane.x = Mathf.Lerp(v3HandlePositionInLocalCoords.x, v3CollisionEndPointInLocalCoords.x, fLerpZeroCrossing);
					v2BatCrossingZeroPlane.y = Mathf.Lerp(v3HandlePositionInLocalCoords.y, v3CollisionEndPointInLocalCoords.y, fLerpZeroCrossing); 
					
					// Only a crossing between 0 and 2 along the bat's local x axis counts as a
					// hit.
					if ( (v2BatCrossingZeroPlane.x > 0f) && (v2BatCrossingZeroPlane.x < 2f) ) {
						worldCollisionPoint = Vector3.Lerp(v3BatPos, v3BatPos2, fLerpZeroCrossing);
						collisionTime = Mathf.Lerp(batTime - deltaTime, batTime + deltaTime, fLerpZeroCrossing);
						
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Sets the launch velocity so that, under Physics.gravity, the arc ends exactly at endPoint
	/// after the horizontal travel time.
	/// </summary>
	public static void CalculateGravityTrajectory(List<Vector3> points, Vector3 startPoint, Vector3 endPoint, float speed)
	{
		float totalTime = CalculateTotalTime(startPoint, endPoint, speed);
		Vector3 vel = CalculateVelocity(startPoint, endPoint, speed);
		
		CalculateGravityTrajectoryVelocity(points, startPoint, vel, totalTime, TrajectoryPointsCount);
	}
	
	/// <summary>
	/// Replaces the list contents with pointsCount samples evenly spaced from time 0 to totalTime
	/// inclusive. Horizontal motion is constant velocity and height follows y0 + vy*t + 0.5*g*t².
	/// pointsCount must be at least 2, because restTime divides by pointsCount-1.
	/// </summary>
	public static void CalculateGravityTrajectoryVelocity(List<Vector3> points, Vector3 startPoint, Vector3 velocity, float totalTime, int pointsCount)
	{
		points.Clear ();

		float restTime = 1f/(pointsCount-1);
		for(int i=0; i<pointsCount; i++)
		{
			float time = totalTime*i*restTime;
			float newX = startPoint.x + velocity.x*time;
			float newZ = startPoint.z + velocity.z*time;
			float newY = startPoint.y + velocity.y*time + 0.5f*Physics.gravity.y*time*time;
			
			points.Add(new Vector3(newX, newY, newZ));
		}
	}
	
	
	/// <summary>
	/// Solves pos.y + vy*t + 0.5*g*t² = 0 with the root that, for a negative g, is the later,
	/// downward crossing of ground height zero. For example, y=1, vy=0 and g=-9.81 give top=19.62
	/// and t≈0.45 s. Sign and Abs keep Sqrt from returning NaN when top is negative. The y of the
	/// result is left at zero.
	/// </summary>
	public static Vector3 CalculateLandingPoint(Vector3 pos, Vector3 vel)
	{
		Vector3 rp = Vector3.zero;
		
		float top = vel.y*vel.y - 2*Physics.gravity.y* (pos.y);
		float time = ( -(vel.y) - (Mathf.Sign(top)*Mathf.Sqrt(Mathf.Abs(top))) )/Physics.gravity.y;
		
		rp.x = pos.x + vel.x * time;
		rp.z = pos.z + vel.z * time;
		
		return rp;
	}
	
	/// <summary>
	/// Same root as the overload above, measured against groundLevel instead of zero; the returned
	/// y is still left at zero.
	/// </summary>
	public static Vector3 CalculateLandingPoint(Vector3 pos, Vector3 vel, float groundLevel)
	{
		Vector3 rp = Vector3.zero;
		
		float top = vel.y*vel.y - 2*Physics.gravity.y* (pos.y-groundLevel);
		float time = ( -(vel.y) - (Mathf.Sign(top)*Mathf.Sqrt(Mathf.Abs(top))) )/Physics.gravity.y;
		
		rp.x = pos.x + vel.x * time;
		rp.z = pos.z + vel.z * time;
		
		return rp;
	}

	// Player local coords
	public static Vector3 CalculateTargetWorldPoint(int targetIndexX, int targetIndexY, Transform targetBoxTransform, float targetBoxW, float targetBoxH) {
		// Indices 0 to 4 span the box edge to edge, so 2 is the centre. For example, W=2 and index
		// 1 give x=-0.5. MultiplyVector applies rotation and scale but not translation, so the
		// position is added afterwards.
		Vector3 v3Target = new Vector3(-targetBoxW/2 + targetBoxW * targetIndexX/4f, -targetBoxH/2 + targetBoxH * targetIndexY/4f, 0f);		
		v3Target = targetBoxTransform.localToWorldMatrix.MultiplyVector(v3Target);
		v3Target += targetBoxTransform.position;
		
		return v3Target;
	}

	/// <summary>
	/// Uses only horizontal distance, so height difference never changes the time. For example,
	/// (0,0,0) to (3,0,4) at speed 10 takes 0.5.
	/// </summary>
	public static float CalculateTotalTime(Vector3 startPoint, Vector3 endPoint, float speed)
	{
		float totalX = endPoint.x - startPoint.x;
		float totalZ = endPoint.z - startPoint.z;
		
		return Mathf.Sqrt(totalX*totalX + totalZ*totalZ) / speed;
	}

	/// <summary>
	/// Same bending as the overload below, plus a 4-point gravity extension past endPoint.
	/// totalTime returns the lengthened duration, which is the one to pass to
	/// CalculateTrajectoryPosition and CalculateCollision.
	/// </summary>
	public static void CalculateTrajectory(List<Vector3> points, ref float totalTime, Vector3 startPoint, Vector3 endPoint, EPitchType pitchType, float curveMultiplier, float speed) {
		PitchData currPitchData = pitchData[(int)pitchType];

		CalculateGravityTrajectory(points, startPoint, endPoint, speed);
		totalTime = CalculateTotalTime(startPoint, endPoint, speed);
		
		Vector2[] pitchPoints = currPitchData.points;
		// MovingFastball picks one of five other pitches' keys with equal 20% odds. It reads those
		// rows without changing them.
		if(currPitchData.pitchType == EPitchType.MovingFastball)
		{
			float rand = UnityEngine.Random.Range (0f, 1f);
			if(rand<0.2f) {
				pitchPoints = pitchData[(int)EPitchType.Cutter].points;
			} else if(rand<0.4f) {
				pitchPoints = pitchData[(int)EPitchType.TailingFastball].points;
			} else if(rand<0.6f) {
				pitchPoints = pitchData[(int)EPitchType.TwoSeamFastball].points;
			} else if(rand<0.8f) {
				pitchPoints = pitchData[(int)EPitchType.Splitter].points;
			} else {
				pitchPoints = pitchData[(int)EPitchType.Fastball].points;
			}
		}
		else if(currPitchData.pitchType == EPitchType.Knuckleball)
		{
			// Only the inner keys are randomised, so the end keys stay (0,0). These writes change
			// the shared table row itself, and pitchPoints refers to that same array, so the new
			// values are used below and persist until the next call.
			for (int i=1; i<(currPitchData.points.Length-1); i++) {
				float xOffset;
				if(UnityEngine.Random.Range (0f, 1f) < 0.25f) {
					xOffset = UnityEngine.Random.Range(-0.9f, 0.9f);
				} else {
					xOffset = UnityEngine.Random.Range(-0.5f, 0.5f);
				}
				
				float yOffset;
				if(UnityEngine.Random.Range (0f, 1f) < 0.25f) {
					yOffset = UnityEngine.Random.Range(-0.5f, 2.5f);
				} else {
					yOffset = UnityEngine.Random.Range(-0.25f, 1f);
				}
				
				pitchData[(int)EPitchType.Knuckleball].points[i].x = xOffset;
				pitchData[(int)EPitchType.Knuckleball].points[i].y = yOffset;
			}
		}
		else if(currPitchData.pitchType == EPitchType.Spitball)
		{
			float spitXOffset = UnityEngine.Random.Range(-16f, 16f);
			float spitYOffset = UnityEngine.Random.Range(0.5f, 4f);
			
			for (int i=1; i<(currPitchData.points.Length-1); i++) {				
				// Spitball keys are Forkball's keys scaled by one random factor per axis divided
				// by 4 (five keys minus one). For example, spitXOffset 8 turns Forkball's -0.125
				// into -0.25.
				pitchData[(int)EPitchType.Spitball].points[i].x = (spitXOffset/(currPitchData.points.Length-1)) * pitchData[(int)EPitchType.Forkball].points[i].x;
				pitchData[(int)EPitchType.Spitball].points[i].y = (spitYOffset/(currPitchData.points.Length-1)) * pitchData[(int)EPitchType.Forkball].points[i].y;
			}
		}
		
		ApplyTrajectoryOffsetCurved(points, pitchPoints, curveMultiplier);
		
		// Divides by the point count (30), not by the number of gaps. For example, totalTime 0.5
		// gives restTime≈0.0167 and an extra 0.083 of flight.
		float restTime = totalTime / points.Count;
		
		Vector3 extrapolatedStartPoint = points[points.Count-1];
		// Velocity estimated from the last bent segment, so the extension continues the curve's
		// final direction.
		Vector3 extrapolatedVel = (points[points.Count-1] - points[points.Count-2]) / restTime;
		
		List<Vector3> extrapolatedPoints = new List<Vector3>();
		CalculateGravityTrajectoryVelocity(extrapolatedPoints, extrapolatedStartPoint, extrapolatedVel, restTime*5f, 5);
		// Sample 0 equals the current end point and would duplicate it.
		extrapolatedPoints.RemoveAt(0);
		
		points.AddRange(extrapolatedPoints);
		
		restTime = restTime*5f;
		totalTime = totalTime+restTime;
	}

	public static void CalculateTrajectory(List<Vector3> points, Vector3 startPoint, Vector3 endPoint, EPitchType pitchType, float curveMultiplier, float speed) {
		PitchData currPitchData = pitchData[(int)pitchType];


		CalculateGravityTrajectory(points, startPoint, endPoint, speed);

		Vector2[] pitchPoints = currPitchData.points;
		if(currPitchData.pitchType == EPitchType.MovingFastball)
		{
			float rand = UnityEngine.Random.Range (0f, 1f);
			if(rand<0.2f) {
				pitchPoints = pitchData[(int)EPitchType.Cutter].points;
			} else if(rand<0.4f) {
				pitchPoints = pitchData[(int)EPitchType.TailingFastball].points;
			} else if(rand<0.6f) {
				pitchPoints = pitchData[(int)EPitchType.TwoSeamFastball].points;
			} else if(rand<0.8f) {
				pitchPoints = pitchData[(int)EPitchType.Splitter].points;
			} else {
				pitchPoints = pitchData[(int)EPitchType.Fastball].points;
			}
		}
		else if(currPitchData.pitchType == EPitchType.Knuckleball)
		{
			for (int i=1; i<(currPitchData.points.Length-1); i++) {
				float xOffset;
				if(UnityEngine.Random.Range (0f, 1f) < 0.25f) {
					xOffset = UnityEngine.Random.Range(-0.9f, 0.9f);
				} else {
					xOffset = UnityEngine.Random.Range(-0.5f, 0.5f);
				}
				
				float yOffset;
				if(UnityEngine.Random.Range (0f, 1f) < 0.25f) {
					yOffset = UnityEngine.Random.Range(-0.5f, 2.5f);
				} else {
					yOffset = UnityEngine.Random.Range(-0.25f, 1f);
				}
				
				pitchData[(int)EPitchType.Knuckleball].points[i].x = xOffset;
				pitchData[(int)EPitchType.Knuckleball].points[i].y = yOffset;
			}
		}
		else if(currPitchData.pitchType == EPitchType.Spitball)
		{
			float spitXOffset = UnityEngine.Random.Range(-16f, 16f);
			float spitYOffset = UnityEngine.Random.Range(0.5f, 4f);
			
			for (int i=1; i<(currPitchData.points.Length-1); i++) {				
				pitchData[(int)EPitchType.Spitball].points[i].x = (spitXOffset/(currPitchData.points.Length-1)) * pitchData[(int)EPitchType.Forkball].points[i].x;
				pitchData[(int)EPitchType.Spitball].points[i].y = (spitYOffset/(currPitchData.points.Length-1)) * pitchData[(int)EPitchType.Forkball].points[i].y;
			}
		}
		
		ApplyTrajectoryOffsetCurved(points, pitchPoints, curveMultiplier);
	}


	/// <summary>
	/// Maps time to a fractional index and blends the two neighbouring points. Negative time is
	/// treated as 0, and time at or past duration returns the last point. For example, 34 points,
	/// duration 0.583 and time 0.29 give f≈16.4, which blends points 16 and 17 by 0.4. Because
	/// time&lt;duration keeps f below Count-1, baseIndex+1 stays inside the list.
	/// </summary>
	public static Vector3 CalculateTrajectoryPosition(List<Vector3> trajectory, float duration, float time) {
		if(time >= duration) {
			time = duration;
			return trajectory[trajectory.Count-1];
		}
		
		float f = (Mathf.Max(time, 0f)/duration)*(trajectory.Count-1);
		int baseIndex = Mathf.FloorToInt(f);
		float restIndex = f - baseIndex;
		
		return Vector3.Lerp(trajectory[baseIndex], trajectory[baseIndex+1], restIndex);
	}

	/// <summary>
	/// The horizontal parts are distance over time. The vertical part solves dy = vy*t + 0.5*g*t².
	/// For example, dy=0, t=0.5 and g=-9.81 give vy≈2.45.
	/// </summary>
	public static Vector3 CalculateVelocity(Vector3 startPoint, Vector3 endPoint, float speed) {
		float totalX = endPoint.x - startPoint.x;
		float totalZ = endPoint.z - startPoint.z;
		float totalY = endPoint.y - startPoint.y;
		
		float time = CalculateTotalTime(startPoint, endPoint, speed);
		
		float velY = (totalY - 0.5f*Physics.gravity.y*time*time) / time;
		float velX = totalX / time;
		
		return new Vector3(velX, velY, totalZ/time);
	}
	
	public static void GetSpinAngularVelocityForPitch(EPitchType pitchType, float fSpeedCurrentPitchInFeetPerSec, EHandedness handedness, out Vector3 v3RotationAxis, out float fRotationSpeed)
	{
		v3RotationAxis = Vector3.up;
		fRotationSpeed = 0f;
		// Linear in speed: 102 ft/s gives 17 rev/s, and each extra ft/s adds 0.295. After the 0.6
		// damping that becomes 10.2 rev/s, or 3672 degrees per second.
		float fBaseSpinRatePitchTypeInRevolutionsPerSecond = 17f + (0.295f * (fSpeedCurrentPitchInFeetPerSec - 102.0f));
		
		//Dampen the speed for visuals
		fBaseSpinRatePitchTypeInRevolutionsPerSecond *= SPIN_RATE_SLOW_DOWN_VISUALS_MULTIPLIER;
		
		// The axes set here are not normalised. Types with no case keep Vector3.up as the axis.
		switch ( pitchType ) 
		{
		case EPitchType.Fastball:
		case EPitchType.Changeup:
			v3RotationAxis.Set(1f, 0.514f, -1f);
			break;
		case EPitchType.Curve:
			v3RotationAxis.Set(-1f, -1.414f, 1f);
			break;
		case EPitchType.Knuckleball:
			v3RotationAxis.Set(1f, 0f, -1f);
			fBaseSpinRatePitchTypeInRevolutionsPerSecond = 0f;
			break;
		case EPitchType.Slider:
			v3RotationAxis.Set(0f, -1f, 0f);
			break;
		case EPitchType.Sinker:
		case EPitchType.CircleChange:
			v3RotationAxis.Set(1f, -0.816f, -1f);
			break;
		case EPitchType.Cutter:
			v3RotationAxis.Set(1f, 0.816f, -1f);
			break;
		case EPitchType.Splitter:
		case EPitchType.Forkball:
		case EPitchType.Palmball:
			v3RotationAxis.Set(-1f, -0.514f, 1f);
			break;
		case EPitchType.Screwball:
			v3RotationAxis.Set(1f, -0.707f, -1f);
			break;
		case EPitchType.TwoSeamFastball:
		case EPitchType.MovingFastball:
			v3RotationAxis.Set(1f, -0.514f, -1f);
			break;
		case EPitchType.TailingFastball:
			v3RotationAxis.Set(1f, 0.816f, -1f);
			break;
		case EPitchType.Slurve:
			v3RotationAxis.Set(-1f, -3.413f, 1f);
			break;
		case EPitchType.TwelveToSixCurve:
		case EPitchType.Spitball:
			v3RotationAxis.Set(-1f, -0.816f, 1f);
			break;
		case EPitchType.SidearmCurve:
			v3RotationAxis.Set(-1f, -2.44f, 1f);
			break;
		default:
			break;
		}
		
		fRotationSpeed = 360.0f*fBaseSpinRatePitchTypeInRevolutionsPerSecond;
		
		// Left-handed pitchers get the axis mirrored by flipping its y component.
		if ( handedness == EHandedness.Left ) 
			v3RotationAxis.y = -v3RotationAxis.y;
		
	}
}
