/*
 * At start, divides each of five fixed points by 3.6, rounds each component to two decimals and
 * prints the result as C# source text for a List<Vector3> initializer.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestLayerMask : MonoBehaviour {

    List<Vector3> list;

	// Use this for initialization
	void Start () {
        string str = "new List<Vector3> {";

        list = new List<Vector3>
        {
            new Vector3(0, 0, 0),
            new Vector3(0, 0, 0),
            new Vector3(100, 0, 20),
            new Vector3(70, 0, 100),
            new Vector3(-10, 0, 70)
        };        

        for (int i = 0; i < list.Count; i++)
        {
            // For example, the point (100, 0, 20) is printed as "new Vector3 (27.78f,0f,5.56f),".
            str += "new Vector3 (" + System.Math.Round(list[i].x/3.6f, 2) + "f," + System.Math.Round(list[i].y / 3.6f, 2) + "f," + System.Math.Round(list[i].z / 3.6f, 2) + "f),";
        }

        str += "},";

        print(str);
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
