/*
 * Empty component that declares no fields or callbacks, so attaching it changes nothing.
 */
using UnityEngine;

public class SkinSetColor : MonoBehaviour {
}
