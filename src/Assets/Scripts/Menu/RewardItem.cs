/*
 * Holds the reward icon objects and the count label; SetFalse hides every icon.
 */
using eDmitriyAssets;
using UnityEngine;

public class RewardItem : MonoBehaviour
{
	public GameObject[] obj;

	public UILabel labelNum;

	public void SetFalse()
	{
		for (int i = 0; i < obj.Length; i++)
		{
			obj[i].SetActiveRecursively(false);
		}
	}
}
