/*
 * Hit scenario set in the Inspector: result, angle, outs, bunt flag and which bases hold runners.
 */
using UnityEngine;

public class TestHit : MonoBehaviour {
    

    public BaseballSim.EHitResult hitResult;  
	public float hitAngle;   
	public int  outs;      
	public bool isBunt;
    public bool  firstRunner;
    public bool  secondRunner;
    public bool  thirdRunner;
}
