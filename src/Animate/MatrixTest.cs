/*
 * Prints Atan2(1, 1) converted to degrees, which is 45, at start.
 */
using UnityEngine;

public class MatrixTest : MonoBehaviour
{

    public Vector3 pos;
    public Vector3 angle;

    // Use this for initialization
    void Start()
    {
        print(Mathf.Atan2(1, 1) * Mathf.Rad2Deg);
    }
}
