/*
 * Welcome dialog for a new season: shows the user name and season number seasonYears + 1, and its
 * two buttons store a short or long SeasonType on ShellManager before calling SeasonPressed;
 * OnExit hides the background.
 */
using UnityEngine;

public class NewSeasonMenu : ShellMenu
{
	public UILabel labelName;
	public UILabel labelWelcome;
	public UILabel labelInfo;

	public GameObject bg;

	// when New season start,show the dailog
	public override void OnEnter()
	{
		base.OnEnter();

		labelName.text = GlobeData.UserName;
		int curYear = AppManager.instance.StoreManager.myTeamData.seasonYears + 1;
		labelWelcome.text = "Welcome to " + curYear + " Season!";
	}

	public override void OnExit()
	{
		base.OnExit();
		bg.SetActiveRecursively( false );
	}

	public void ShortSeason()
	{
		ShellManager.instance.seasonType = SeasonType.SHORT;
		ShellManager.instance.SeasonPressed();
	}

	public void LongSeason()
	{
		ShellManager.instance.seasonType = SeasonType.LONG;
		ShellManager.instance.SeasonPressed();
	}
}
