/*
 * Shows the season screen for the user's team: the next game with both teams' logos, ranks and
 * records, the manager level and its task markers, and either a regular-season or a playoff panel.
 * OnEnter loads and saves the stored season data if none is held yet, then fills every label
 * through UpdateItem, which also sets scheduleNum. The left and right handlers then step
 * scheduleNum through the regular-season schedule and redraw only the opponent side. A
 * first-season tutorial callback is added on enter when that tutorial has not been played, and all
 * bring-in callbacks are cleared on exit.
 */
using System;
using UnityEngine;

public class SeasonMenu : ShellMenu
{
	public UILabel labelDate;

	public UILabel labelGameNum;

	public UITexture myTexture;

	public UITexture aiTexture;

	public UILabel userRank;

	public UILabel userRecord;

	public UILabel opponentRank;

	public UILabel opponentRecord;

	public UILabel opponentName;

	public UILabel labelType;

	public UILabel labelLevel;

	public UILabel labelTeamName;

	public GameObject regularObj;

	public GameObject playoffsObj;

	public UILabel playoffsRecord;

	public UILabel playoffsRound;

	/// <summary>
	/// Task markers; UpdateTeamManager indexes elements 0 to 2, so the array needs at least three
	/// entries.
	/// </summary>
	public GameObject[] levelTask;

	public GameObject buttonRank;

	/// <summary>
	/// Game number shown in the schedule browser. UpdateItem sets it to the current gameNum only on
	/// the regular-season path, and the arrow handlers move it between 1 and the season length.
	/// </summary>
	private int scheduleNum;

	public GameObject maxLevel;

	public GameObject yellowObj0;

	public GameObject yellowObj1;

	public override void Init()
	{
		base.Init();
	}

	public override void OnEnter()
	{
		base.OnEnter();
		MonoInstance<TutorialsManager>.instance.SetFirstSeasonKick();
		// UpdateItem reads seasonData without a null check, so it must be loaded and saved here
		// before UpdateItem runs.
		if (AppManager.instance.StoreManager.myTeamData.seasonData == null)
		{
			AppManager.instance.StoreManager.myTeamData.seasonData = AppManager.instance.StorageManager.GetMySeasonData(AppManager.instance.StoreManager.myTeamData.seasonDiffNum, ShellManager.instance.seasonType);
			AppManager.instance.StoreManager.Save();
		}
		this.UpdateItem();
		this.UpdateTutorials();
	}

	public override void Refresh()
	{
		base.Refresh();
		this.UpdateTeamManager();
	}

	public override void OnExit()
	{
		base.OnExit();
		MonoInstance<TutorialsManager>.instance.bg.SetActiveRecursively(false);
		for (int i = 0; i < 2; i++)
		{
			MonoInstance<TutorialsManager>.instance.firstSeason[i].SetActiveRecursively(false);
		}
		// Setting the delegate to null drops every handler, including the tutorial's SetSeason
		// added in UpdateTutorials, so it cannot fire after the menu has closed.
		this.mainController.OnBringInComplete = null;
	}

	private void UpdateTutorials()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstSeasonPlay)
		{
			MonoInstance<TutorialsManager>.instance.id = 0;
			// The callback is combined rather than assigned, so each OnEnter adds another
			// SetSeason until OnExit clears the delegate.
			this.mainController.OnBringInComplete = (Action<ControlStateController>)Delegate.Combine(this.mainController.OnBringInComplete, new Action<ControlStateController>(MonoInstance<TutorialsManager>.instance.SetSeason));
		}
	}

	private void UpdateTeamManager()
	{
		MyLevelDataAndDailyTask levelDataAndDailyTask = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		int levelNum = levelDataAndDailyTask.levelNum;
		if (levelNum == GlobeData.MaxLevel)
		{
			this.labelLevel.text = "lv." + levelNum;
			this.yellowObj0.SetActiveRecursively(false);
			this.yellowObj1.SetActiveRecursively(false);
			this.maxLevel.SetActiveRecursively(true);
		}
		else
		{
			this.maxLevel.SetActiveRecursively(false);
			int taskNum = levelDataAndDailyTask.GetTaskNum();
			this.labelLevel.text = "lv." + levelNum;
			// Shows the first taskNum markers and hides the rest; for example, taskNum 2 lights
			// levelTask[0] and [1] and hides [2]. Any taskNum of 3 or more shows all three.
			for (int i = 0; i < 3; i++)
			{
				if (i < taskNum)
				{
					this.levelTask[i].SetActiveRecursively(true);
				}
				else
				{
					this.levelTask[i].SetActiveRecursively(false);
				}
			}
		}
	}

	private void UpdateItem()
	{
		MySeasonData seasonData = AppManager.instance.StoreManager.myTeamData.seasonData;
		this.labelTeamName.text = GlobeData.UserName;
		this.UpdateTeamManager();
		// A finalNum of 0 means regular season; 1 and above is the playoff round.
		if (seasonData.finalNum == 0)
		{
			this.playoffsObj.SetActiveRecursively(false);
			this.labelType.text = AppManager.instance.StoreManager.myTeamData.seasonYears + " Regular Season";
			this.labelDate.text = seasonData.GetDateMonth(seasonData.gameNum) + " - " + seasonData.GetDateDay(seasonData.gameNum);
			this.labelGameNum.text = Utils.GetGameNum(seasonData.gameNum);
			int num = 0;
			// victory is indexed with the user at 0 and opponents from 1, while rosterData holds
			// opponents only, hence teamNum - 1 for roster lookups.
			int teamNum = seasonData.GetTeamNum(seasonData.gameNum);
			int artId = 0;
			int artId2 = seasonData.rosterData[teamNum - 1].ArtId;
			this.myTexture.mainTexture = (Texture)Resources.Load("Logo/logo" + artId);
			this.aiTexture.mainTexture = (Texture)Resources.Load("Logo/logo" + artId2);
			this.scheduleNum = seasonData.gameNum;
			int n = seasonData.victory[num];
			// gameNum is the upcoming game, so gameNum - 1 games have been played; with gameNum 5
			// and 3 wins the record reads 3-1.
			int num2 = seasonData.gameNum - n - 1;
			this.userRank.text = seasonData.GetRank(num).ToString();
			this.userRecord.text = n + "-" + num2;
			n = seasonData.victory[teamNum];
			num2 = seasonData.gameNum - n - 1;
			this.opponentRank.text = seasonData.GetRank(teamNum).ToString();
			this.opponentRecord.text = n + "-" + num2;
			this.opponentName.text = seasonData.rosterData[teamNum - 1].Name;
		}
		else
		{
			this.regularObj.SetActiveRecursively(false);
			this.buttonRank.SetActiveRecursively(false);
			int num3;
			if ((int)seasonData.type == 0)
			{
				num3 = GlobeData.FinalGameNum[seasonData.finalNum];
			}
			else
			{
				num3 = GlobeData.FinalShortGameNum[seasonData.finalNum];
			}
			// The table value is the number of wins needed, so the series length is num3 * 2 - 1;
			// a value of 4 gives BO7. Any round other than 1 or 2 is labelled Third Round.
			if (seasonData.finalNum == 1)
			{
				this.playoffsRound.text = "First Round(BO" + (num3 * 2 - 1) + ")";
			}
			else if (seasonData.finalNum == 2)
			{
				this.playoffsRound.text = "Second Round(BO" + (num3 * 2 - 1) + ")";
			}
			else
			{
				this.playoffsRound.text = "Third Round(BO" + (num3 * 2 - 1) + ")";
			}
			this.playoffsRecord.text = seasonData.finalVictory[seasonData.finalNum] + "-" + seasonData.finalLose[seasonData.finalNum];
			this.labelType.text = AppManager.instance.StoreManager.myTeamData.seasonYears + " Playoffs";
			this.labelDate.text = seasonData.GetDateMonth(seasonData.gameNum) + " - " + seasonData.GetDateDay(seasonData.gameNum);
			this.labelGameNum.text = Utils.GetGameNum(seasonData.gameNum);
			int num = 0;
			int finalTeamNum = seasonData.GetFinalTeamNum();
			int artId = 0;
			int artId2 = seasonData.rosterData[finalTeamNum - 1].ArtId;
			this.myTexture.mainTexture = (Texture)Resources.Load("Logo/logo" + artId);
			this.aiTexture.mainTexture = (Texture)Resources.Load("Logo/logo" + artId2);
			int num4 = seasonData.victory[num];
			// In the playoffs, losses are the full regular season (30 games for type 0, otherwise
			// 8) minus wins; for example, a short season with 5 wins shows 5-3.
			int num5 = (((int)seasonData.type == 0) ? 30 : 8) - num4;
			this.userRank.text = seasonData.GetRank(num).ToString();
			this.userRecord.text = num4 + "-" + num5;
			num4 = seasonData.victory[finalTeamNum];
			num5 = (((int)seasonData.type == 0) ? 30 : 8) - num4;
			this.opponentRank.text = seasonData.GetRank(finalTeamNum).ToString();
			this.opponentRecord.text = num4 + "-" + num5;
			this.opponentName.text = seasonData.rosterData[finalTeamNum - 1].Name;
		}
	}

	public void OnLeftClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		MySeasonData seasonData = AppManager.instance.StoreManager.myTeamData.seasonData;
		// Browsing works only in the regular season and stops at game 1. Only the opponent side,
		// date and game number are redrawn; the user's record stays as it is.
		if (this.scheduleNum == 1)
		{
			return;
		}
		if (seasonData.finalNum != 0)
		{
			return;
		}
		this.scheduleNum--;
		int teamNum = seasonData.GetTeamNum(this.scheduleNum);
		int num = seasonData.victory[teamNum];
		// The opponent's record still uses the current gameNum, not scheduleNum, so it shows their
		// standing to date whichever scheduled game is displayed.
		int num2 = seasonData.gameNum - num - 1;
		this.opponentRank.text = seasonData.GetRank(teamNum).ToString();
		this.opponentRecord.text = num + "-" + num2;
		this.aiTexture.mainTexture = (Texture)Resources.Load("Logo/logo" + seasonData.rosterData[teamNum - 1].ArtId);
		this.labelDate.text = seasonData.GetDateMonth(this.scheduleNum) + " - " + seasonData.GetDateDay(this.scheduleNum);
		this.labelGameNum.text = Utils.GetGameNum(this.scheduleNum);
		this.opponentName.text = seasonData.rosterData[teamNum - 1].Name;
	}

	public void OnRightClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		MySeasonData seasonData = AppManager.instance.StoreManager.myTeamData.seasonData;
		if (seasonData.finalNum != 0)
		{
			return;
		}
		// Upper bounds are 30 games for type 0 and 8 for SHORT; past these the click does nothing.
		if ((int)seasonData.type == 0 && this.scheduleNum == 30)
		{
			return;
		}
		if (seasonData.type == SeasonType.SHORT && this.scheduleNum == 8)
		{
			return;
		}
		this.scheduleNum++;
		int teamNum = seasonData.GetTeamNum(this.scheduleNum);
		int num = seasonData.victory[teamNum];
		int num2 = seasonData.gameNum - num - 1;
		this.opponentRank.text = seasonData.GetRank(teamNum).ToString();
		this.opponentRecord.text = num + "-" + num2;
		this.aiTexture.mainTexture = (Texture)Resources.Load("Logo/logo" + seasonData.rosterData[teamNum - 1].ArtId);
		this.labelDate.text = seasonData.GetDateMonth(this.scheduleNum) + " - " + seasonData.GetDateDay(this.scheduleNum);
		this.labelGameNum.text = Utils.GetGameNum(this.scheduleNum);
		this.opponentName.text = seasonData.rosterData[teamNum - 1].Name;
	}

	public void OnRankClick()
	{
		ShellManager.instance.ShowDialogSeasonRank();
	}
}
