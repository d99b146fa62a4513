/*
 * Shows one of three timing results and subscribes dismiss to the controller's OnBringInComplete
 * event.
 */
using UnityEngine;
using System;

public class DialogMidText : UIDialog {
	public GameObject late;
	public GameObject great;
	public GameObject early;
	
	public void Setup(string str,Action<ControlStateController> dismiss)
	{
		controller.OnBringInComplete += dismiss;
		// Only "Great!" and "Too Early!" are matched, and any other text shows the late image.
		if(str == "Great!")
		{
			great.SetActiveRecursively(true);
			late.SetActiveRecursively(false);
			early.SetActiveRecursively(false);
		}else if(str == "Too Early!")
		{
			great.SetActiveRecursively(false);
			late.SetActiveRecursively(false);
			early.SetActiveRecursively(true);
		}else
		{
			great.SetActiveRecursively(false);
			late.SetActiveRecursively(true);
			early.SetActiveRecursively(false);
		}
	}
}
