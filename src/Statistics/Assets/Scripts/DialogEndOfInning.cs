/*
 * Shows the end-of-inning scoreboard with team names, scores and logos, and lets the player
 * continue manually or by auto-play. Each button runs its callback and then closes the dialog.
 */
using UnityEngine;
using System;

public class DialogEndOfInning : UIDialog
{
	public UILabel inning;
	public UILabel visitName;
	public UILabel homeName;
	public UILabel visitScore;
	public UILabel homeScore;
	
	public UITexture visitLogo;
	public UITexture homeLogo;

	Action AutoPlayaction =null;
	Action Playaction =null;
	
	/// <summary>
	/// Unlike PlayAction, this plays no click sound and leaves the feature view shown.
	/// </summary>
	public void AutoPlayAction()
	{
		if(AutoPlayaction != null)
		{
			AutoPlayaction();
		}
		Close();
	}
	
	public void PlayAction()
	{
		if(Playaction != null)
		{
			Playaction();
		}
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        Platform.HideFeatureView();
		Close();
	}
	public void Setup(string inning,string visitName,string homeName,string visitScore,string homeScore, int visit, int home, bool isAuto, Action autoAction, Action playAction)
	{
        Platform.ShowFeatureView();
		// The full-screen view is shown at every bottom-half break, but at a top-half break only
		// when gameTime exceeds 60. gameTime is then reset to 0 here.
		if(AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Bottom)
		{
			Platform.ShowFullScreenSmall();
		}
		else
		{
			if(GameplayManager.Instance.gameTime > 60)
			{
				Platform.ShowFullScreenSmall();
			}
		}
		GameplayManager.Instance.gameTime = 0f;
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BgmTransfer);
		AutoPlayaction = autoAction;
		Playaction = playAction;
		if(this.inning != null)
		{
			this.inning.text = inning;
		}
		if(this.visitName != null)
		{
			this.visitName.text = visitName;
		}
		if(this.visitScore != null)
		{
			this.visitScore.text = visitScore;
		}
		if(this.homeName != null)
		{
			this.homeName.text = homeName;
		}
		if(this.homeScore != null)
		{
			this.homeScore.text = homeScore;
		}
		if(visitLogo != null)
		{
			// Logo textures are loaded by team number, so 3 loads Logo/logo3.
			visitLogo.mainTexture = Resources.Load("Logo/logo"+visit.ToString()) as Texture;
		}
		if(homeLogo != null)
		{
			homeLogo.mainTexture = Resources.Load("Logo/logo"+home.ToString()) as Texture;
		}
	}
}
