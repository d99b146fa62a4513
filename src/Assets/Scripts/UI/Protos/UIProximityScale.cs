/*
 * Scales its own transform by its distance from proximityObject along one world axis, chosen by
 * proximityAxis. Each frame the scale is maxScale when the two positions coincide. It falls
 * linearly toward minScale as the gap grows, and stays at minScale beyond minScaleDistance.
 */
using UnityEngine;

public class UIProximityScale : MonoBehaviour {

    public enum ProximityAxis {
        X,
        Y,
    }

    public Vector3 maxScale;
    public Vector3 minScale;
    public float minScaleDistance;
    public ProximityAxis proximityAxis = ProximityAxis.Y;
    public Transform proximityObject;

    Transform targetObject;

    /// <summary>
    /// proximityObject must be assigned; Update reads it every frame without a null check.
    /// </summary>
    void Start () {
        targetObject = transform;
    }
	
	void Update () {
        if (proximityAxis == ProximityAxis.Y) {
            float sourcePos = targetObject.position.y;
            float targetPos = proximityObject.position.y;
            float dif = Mathf.Abs(sourcePos - targetPos);
            if (dif > minScaleDistance) {
                targetObject.transform.localScale = minScale;
            } else {
                // Example: maxScale (2,2,2), minScale (1,1,1), minScaleDistance 10 and a gap of 4
                // give 2 - 1 * 0.4 = 1.6 on each axis.
                targetObject.transform.localScale = maxScale - (maxScale - minScale) * (dif / minScaleDistance);
            }
        } else {
            float sourcePos = targetObject.position.x;
            float targetPos = proximityObject.position.x;
            float dif = Mathf.Abs(sourcePos - targetPos);
            if (dif > minScaleDistance) {
                targetObject.transform.localScale = minScale;
            } else {
                targetObject.transform.localScale = maxScale - (maxScale - minScale) * (dif / minScaleDistance);
            }
        }
	}
}
