using UnityEngine;

public class TestUI : MonoBehaviour {
    public UIDialog ui;

	// Use this for initialization
	void Start () {
        ui.Show();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        print("ss");
    }
}
