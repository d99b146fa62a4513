/*
 * Asks whether an advancing runner should take an extra base, showing the play result, runner name
 * and speed. It runs the go or stay callback before closing.
 */
using UnityEngine;
using System;

public class DialogGoExtraBase : UIDialog
{
	Action goAction = null;
	Action stayAction = null;
	
	public UILabel resultInfo;
	public UILabel runnerInfo;
	public UILabel playerName;
	public UILabel speed;
	public UILabel buttonGo;
	public UILabel buttonStay;
	public GameObject go;
	public GameObject stay;
	
	public void GoAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(goAction != null)
		{
			goAction();
		}
		Close();
	}
	
	public void StayAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(stayAction != null)
		{
			stayAction();
		}
		Close();
	}
	
	public void Setup(Action goAction,Action stayAction,string result, int baseNum,string name,int speed)
	{
		this.goAction	=	goAction;
		this.stayAction	=	stayAction;
		if(resultInfo != null)
		{
			resultInfo.text = result;
		}
		if(playerName != null)
		{
			playerName.text = name;
		}
		if(this.speed != null)
		{
			this.speed.text = "SPEED: "+speed;
		}
		if(runnerInfo != null)
		{
			// A fly out gets fixed text whatever baseNum is. Otherwise only a baseNum of 2 or 3
			// sets the text, and any other value leaves it unchanged.
			if(result == "Fly out!")
			{
				runnerInfo.text = "Advanced Runner at 3rd base.";
			}else
			{
				if(baseNum == 2)
				{
					runnerInfo.text = "Advanced Runner is running to 2nd base.";
				}else if(baseNum == 3){
					runnerInfo.text = "Advanced Runner is running to 3rd base.";
				}
			}
		}
		
		// A baseNum of 2 means the runner heads for third or holds at second. Any other value is
		// treated as third base, where the runner goes home or stays.
		if(buttonGo != null)
		{
			if(baseNum == 2)
			{
				buttonGo.text = "GO TO 3RD!";
			}else
			{
				buttonGo.text = "GO HOME!";
			}
		}
		
		if(buttonStay != null)
		{
			if(baseNum == 2)
			{
				buttonStay.text = "STAY AT 2ND!";
			}else
			{
				buttonStay.text = "STAY AT 3RD!";
			}
		}
	}
}
