/*
 * Asks the level-up dialog to show itself on press and hides level on release.
 */
using UnityEngine;

public class OnPressLevel : MonoBehaviour
{
	public GameObject level;

	public DialogLevelUp script;

	private void OnPress(bool isPress)
	{
		if (isPress)
		{
			script.Set();
		}
		else
		{
			level.SetActiveRecursively(false);
		}
	}
}
