/*
 * Writes a level and a count into two labels as "LEVEL n1" and "Xn2".
 */
using eDmitriyAssets;
using UnityEngine;

public class FieldItem : MonoBehaviour
{
	public UILabel level;

	public UILabel num;

	public void Set(int n1, int n2)
	{
		level.text = "LEVEL " + n1;
		num.text = "X" + n2;
	}
}
