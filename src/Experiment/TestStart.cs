using UnityEngine;
using System.Collections;

public class TestStart : MonoBehaviour {
    // Use this for initialization
	IEnumerator Start () {
        print("fukc");

        yield return 1;

        print("zzsdsds");

    }
	
	// Update is called once per frame
	void Update () {

        print("sdsd");
	}
}
