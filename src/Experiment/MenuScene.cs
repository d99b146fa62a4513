/*
 * Empty component class with no fields or behavior.
 */
using UnityEngine;

public class MenuScene : MonoBehaviour {
}
