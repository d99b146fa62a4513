/*
 * Maps points in a width-by-height rectangle centred on this object to a 5x5 grid indexed 0 to 4
 * per axis, in both directions. World positions map back to clamped grid coordinates, and gizmos
 * draw the rectangle and grid.
 */
using UnityEngine;

public class TargetBox : MonoBehaviour {
	Transform cachedTransform;
	public float height;
	public float width;
	
	void Awake () {
		cachedTransform = transform;
	}
	
	/// <summary>
	/// Index 0 is the left or bottom edge, 2 the centre and 4 the far edge. Needs Awake to have
	/// cached the transform first.
	/// </summary>
	public Vector3 CalculateTargetWorldPoint(int targetIndexX, int targetIndexY) {
		Vector3 v3Target = new Vector3(-width/2 + width * targetIndexX/4f, -height/2 + height * targetIndexY/4f, 0f);		
		// MultiplyVector applies only rotation and scale, so the position is added next.
		v3Target = cachedTransform.localToWorldMatrix.MultiplyVector(v3Target);
		v3Target += cachedTransform.position;
		
		return v3Target;
	}
	public Vector3 CalculateTargetWorldPoint(float targetIndexX, float targetIndexY) {
		Vector3 v3Target = new Vector3(-width/2 + width * targetIndexX/4f, -height/2 + height * targetIndexY/4f, 0f);		
		v3Target = cachedTransform.localToWorldMatrix.MultiplyVector(v3Target);
		v3Target += cachedTransform.position;
		
		return v3Target;
	}

	public float GetHorizontalPos(Vector3 worldPos) {
		// Example: a local x of width/5 gives 1, plus 2 is 3. Points beyond the edges clamp to 0
		// or 4.
		return Mathf.Clamp(WorldToLocal(worldPos).x * 5f / width, -2f, 2f) + 2f;
	}
	
	public float GetVerticalPos(Vector3 worldPos) {
		return Mathf.Clamp(WorldToLocal(worldPos).y * 5f / height, -2f, 2f) + 2f;
	}

	void OnDrawGizmos() {
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(Vector3.zero, new Vector3(width, height));
		
		for ( int x = 0; x < 5; x++ ) {
			for ( int y = 0; y < 5; y++ ) {
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(new Vector3(-width/2 + width * x/4f, -height/2 + height * y/4f, 0f), 0.03f);
			}
		}
	}

	public Vector3 WorldToLocal(Vector3 worldPos) {
		return cachedTransform.InverseTransformPoint(worldPos);
	}
}
