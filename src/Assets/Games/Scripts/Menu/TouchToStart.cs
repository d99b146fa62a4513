/*
 * Nearly freezes game time at start, then restores normal speed and hides this object on click.
 */
using UnityEngine;

public class TouchToStart : MonoBehaviour {
	
	void Start () {
        Time.timeScale = 0.00001f;
    }
	
	void OnClick () {
        Time.timeScale = 1;
        gameObject.SetActiveRecursively(false);
    }

}
