using UnityEngine;

public class FindParent : MonoBehaviour
{
    string str;

    /// <summary>
    /// Builds the path root-first; recursion stops at the root, so its own name is never added.
    /// </summary>
    void dfs(Transform tran)
    {
        if (tran.parent == null)
        {
            return;
        }

        dfs(tran.parent);

        str = str + "/" + tran.gameObject.name;
    }
    // Use this for initialization
	void Start () {
        dfs(transform);

        print(str);


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
