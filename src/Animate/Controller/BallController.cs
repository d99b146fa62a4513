/*
 * An empty Unity component with no fields or callbacks, so attaching it does nothing.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

}
