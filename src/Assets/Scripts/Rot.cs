using UnityEngine;

public class Rot : MonoBehaviour {
    public float speed = 0.1f;

	// Update is called once per frame
	void Update () {
        // The turn is applied per frame, not per second: 0.1 degrees each frame about local z. The
        // speed therefore depends on frame rate.
        transform.Rotate( Vector3.forward * speed);
	}
}
