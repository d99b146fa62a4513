/*
 * Pause menu with settings, home and resume buttons. Setup stores the callbacks and shows the
 * feature view.
 */
using UnityEngine;
using System;

public class DialogPause : UIDialog {
	
	Action settingAction = null;
	Action homeAction = null;
	Action resumeAction = null;
	
	/// <summary>
	/// Unlike home and resume, this does not call Close or play a sound itself.
	/// </summary>
	public void SettingAction()
	{
		if(settingAction != null)
		{
			settingAction();
		}
	}
	
	public void HomeAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(homeAction != null)
		{
			homeAction();
		}
        Platform.HideFeatureView();
		Close();
	}
	
	public void ResumeAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(resumeAction != null)
		{
			resumeAction();
		}
        Platform.HideFeatureView();
		Close();
	}
	
	public void Setup(Action settingAction,Action homeAction,Action resumeAction)
	{
		// During tutorials the feature view is shown only when the tutorial firstPlay flag is set.
		// Otherwise it is always shown.
		if (AppManager.instance.isTutorials)
		{
			if (AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay)
            	Platform.ShowFeatureView();
		}
		else
            Platform.ShowFeatureView();
		this.settingAction	=	settingAction;
		this.homeAction		=	homeAction;
		this.resumeAction	=	resumeAction;
	}
}
