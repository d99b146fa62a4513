/*
 * Spawns an extra scene prefab from Resources only when quality is High or above.
 */
using UnityEngine;

public class BuildScene : MonoBehaviour {


	// Use this for initialization
	void Awake () {
	    if(QualityManager.CurrentQuality >= QualityManager.Quality.High) {
            GameObject prefab = (GameObject)Resources.Load("Other/guanzhong");
            Instantiate(prefab);
        }
	}
}
