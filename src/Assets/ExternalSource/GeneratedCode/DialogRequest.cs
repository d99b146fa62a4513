/*
 * A yes/no confirmation dialog. Setup stores the request type and both callbacks and fills the
 * title and message by type. The Yes and No handlers run the stored callback, play a click and
 * close. Skip requests hide the feature view in Setup and restore it on answer, except that a Yes
 * clears ShellManager.nextHide instead of showing the view when that flag is set.
 */
using System;

public class DialogRequest : UIDialog
{
	
	public UILabel labelName;
	
	public UILabel labelInfo;
	
	private System.Action _YesAction;
	
	private RequestType type;
	
	private System.Action _NoAction;
	
	public void YesAction()
	{
		if (this._YesAction != null)
		{
			this._YesAction();
		}
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if (this.type == RequestType.Skip)
		{
			// The flag is read after the yes callback has run. It is reset here, so it affects
			// only one Skip.
			if (ShellManager.instance.nextHide)
			{
				ShellManager.instance.nextHide = false;
			}
			else
			{
				Platform.ShowFeatureView();
			}
		}
		this.Close();
	}
	
	public void NoAction()
	{
		if (this.type == RequestType.Skip)
		{
			Platform.ShowFeatureView();
		}
		if (this._NoAction != null)
		{
			this._NoAction();
		}
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		this.Close();
	}
	
	public void Setup(RequestType type, System.Action yes, System.Action no)
	{
		this.type = type;
		this._YesAction = yes;
		this._NoAction = no;
		if (type != RequestType.Rate)
		{
			switch (type)
			{
			case RequestType.Restart:
				this.labelName.text = "Restart Quick Match";
				this.labelInfo.text = "Give up current game wont recieve any rewards. Are you sure to do that?";
				break;
			case RequestType.Skip:
				this.labelName.text = "Skip Condition";
				this.labelInfo.text = "Would you cost " + GlobeData.SkipGem + " chips to skip this condition?";
				Platform.HideFeatureView();
				break;
			case RequestType.Rate:
				this.labelName.text = "Rate";
				this.labelInfo.text = "Would you like to rate us 5 stars on the Google Play?";
				break;
			case RequestType.Inactive:
			{
				this.labelName.text = "Trade";
				// Counts both inactive lists, so 2 batters and 3 pitchers give "trade all 5".
				int num = AppManager.instance.StoreManager.myTeamData.inactiveBatter.Count + AppManager.instance.StoreManager.myTeamData.inactivePitcher.Count;
				this.labelInfo.text = "Would you like to trade all " + num + " of your inactives for pick?";
				break;
			}
			case RequestType.ResetSeason:
				this.labelName.text = "Reset Season?";
				this.labelInfo.text = "Are you sure to reset the current season? If do that, you will lose the progress of the season.";
				break;
			}
		}
	}
}
