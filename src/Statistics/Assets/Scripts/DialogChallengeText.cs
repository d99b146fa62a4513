/*
 * Shows the scoring breakdown after a hit: the distance, optional streak and home-run multiplier
 * rows, and the points added. The values are only displayed here, not computed.
 */
using UnityEngine;
using System;

public class DialogChallengeText : UIDialog {

	public UILabel labelInfo;
	
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	
	public UILabel labelName1;
	public UILabel labelName2;
	public UILabel labelName3;
	
	public UILabel labelScore;
	
	/// <summary>
	/// Rows 2 and 3 shift with the case. A streak above 1 takes row 2 and pushes the home-run X1.5
	/// down to row 3, so a streak of 4 with a home run gives "4(X1.3)" and then "X1.5". With no
	/// streak and no home run, both rows are hidden.
	/// </summary>
	public void Setup(int ft,int addScore,int hitStreakNum,bool isHomeRun,Action<ControlStateController> dismiss)
	{
		controller.OnBringInComplete += dismiss;
		if(isHomeRun){
			labelInfo.text = "HOME RUN";
		}else{
			labelInfo.text = "HIT";
		}
		
		label1.text = ft+"FT";
		if(hitStreakNum>1){
			labelName2.text = "Streak:";
			label2.text = hitStreakNum + GetStreak(hitStreakNum);
			
			if(isHomeRun)
			{
				labelName3.text = "HomeRun:";
				label3.text = "X1.5";
			}else
			{
				labelName3.gameObject.SetActiveRecursively(false);
				label3.gameObject.SetActiveRecursively(false);
			}
		}else{
			if(isHomeRun)
			{
				labelName2.text = "HomeRun:";
				label2.text = "X1.5";
			}else
			{
				labelName2.gameObject.SetActiveRecursively(false);
				label2.gameObject.SetActiveRecursively(false);
			}
			labelName3.gameObject.SetActiveRecursively(false);
			label3.gameObject.SetActiveRecursively(false);
		}
		
		labelScore.text = addScore + "PTS";
		
	}
	
	/// <summary>
	/// The multiplier grows by 0.1 per hit, from X1.1 at 2 up to a cap of X1.5 at 6 or more. Below
	/// 2 it is empty.
	/// </summary>
	string GetStreak(int num)
	{
		if(num >= 6)
		{
			return "(X1.5)";
		}else if(num >= 5)
		{
			return "(X1.4)";
		}else if(num >= 4)
		{
			return "(X1.3)";
		}else if(num >= 3)
		{
			return "(X1.2)";
		}else if(num >= 2)
		{
			return "(X1.1)";
		}else
		{
			return string.Empty;
		}
	}
}
