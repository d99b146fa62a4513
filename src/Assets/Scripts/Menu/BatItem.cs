/*
 * Shows bat number num as its texture from the Bat/bat resources, tilted 25 degrees about z.
 */
using UnityEngine;

public class BatItem : MonoBehaviour
{
	public void SetUp(int num)
	{
		base.transform.localEulerAngles = new Vector3(0f, 0f, 25f);
		base.GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Bat/bat" + num);
	}
}
