/*
 * A roster section heading; Set copies the given string into its one label.
 */
using UnityEngine;

public class TeamRosterSectionTitleItem : MonoBehaviour
{
	public UILabel label;
	
	public void Set(string str)
	{
		label.text = str;
	}
}
