/*
 * Plays swingDown and swingUp together on layer 1, blended by dis, at a tenth of game speed.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour {
    public float dis;

    // Use this for initialization
	void Start () {
        GetComponent<Animation>()[AnimationName.swingDown].layer = 1;
        GetComponent<Animation>()[AnimationName.swingDown].enabled = true;
        // With dis 0.3, swingDown gets weight 0.3 and swingUp gets 0.7.
        GetComponent<Animation>()[AnimationName.swingDown].weight = dis;


        GetComponent<Animation>()[AnimationName.swingUp].layer = 1;
        GetComponent<Animation>()[AnimationName.swingUp].enabled = true;
        GetComponent<Animation>()[AnimationName.swingUp].weight = 1 - dis;

        GetComponent<Animation>().Play();

        // timeScale is global, so this slows the whole game, not only this clip.
        Time.timeScale = 0.1f;
        
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


}
