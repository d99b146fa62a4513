/*
 * A two-label row; Set writes both strings straight into the labels.
 */
using UnityEngine;

public class StatsTeamItem : MonoBehaviour
{
	public UILabel label1;
	public UILabel label2;
	
	public void Set(string s1, string s2)
	{
		label1.text = s1;
		label2.text = s2;
	}
}
