/*
 * Disables this object's TrailRenderer once, in Awake, when GlobalDefine.IsSmallPhone() returns
 * true.
 */
using UnityEngine;

public class TrailRenderEnabler : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
        if (GlobalDefine.IsSmallPhone())
        {
            TrailRenderer trailRender = GetComponent<TrailRenderer>();
            trailRender.enabled = false;
        }
    }
}
