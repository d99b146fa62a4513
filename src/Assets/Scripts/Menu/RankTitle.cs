/*
 * Sets a title label to the given string.
 */
using eDmitriyAssets;
using UnityEngine;

public class RankTitle : MonoBehaviour
{
	public UILabel name;

	public void Set(string str)
	{
		name.text = str;
	}
}
