/*
 * Shows and grants end-of-match or level-up rewards across three reward slots. OnEnter builds
 * rewardData from the stored matchResult and draws each entry with UpdateReward(reward, slot).
 * With no matchResult it shows the current level's reward through UpdateLevelUp and the
 * parameterless UpdateReward. ContinueAction grants the rewardData entries, logs and clears the
 * finished season or cup, clears matchResult and saves, then picks the next menu.
 */
using UnityEngine;

public class RewardMenu : ShellMenu
{
	public UILabel labelName;

	public RewardItem[] rewardArry;

	public GameObject bg;

	/// <summary>
	/// Built in OnEnter and read by ContinueAction, so the rewards granted are the ones drawn.
	/// </summary>
	private RewardData[] rewardData;

	public UILabel labelReward;

	public GameObject bat;

	/// <summary>
	/// Single level-up reward, filled by UpdateLevelUp and drawn by the parameterless UpdateReward.
	/// </summary>
	private RewardData data;

	public override void OnEnter()
	{
		base.OnEnter();
		this.bg.SetActiveRecursively(true);
		MatchResultData matchResult = AppManager.instance.StoreManager.myTeamData.matchResult;
		if (matchResult != null)
		{
			// The bat preview and unlock text belong to the level-up path, so match rewards hide
			// them.
			this.bat.SetActiveRecursively(false);
			this.labelReward.gameObject.SetActiveRecursively(false);
			if ((int)matchResult.type == 0)
			{
				this.labelName.text = "Regular Reward";
				this.rewardData = new RewardData[2];
				this.rewardData[0] = AppManager.instance.GetRegularSeasonMoney(matchResult.winNum, matchResult.isShort);
				this.rewardData[1] = AppManager.instance.GetRegularSeasonAuto(matchResult.winNum, matchResult.isShort);
			}
			else if ((int)matchResult.type == 1)
			{
				this.labelName.text = "Playoffs Reward";
				// A short playoff gives the gem reward plus one playoff reward; a full one calls
				// GetPlayoffsReward a second time.
				if (matchResult.isShort)
				{
					this.rewardData = new RewardData[2];
					this.rewardData[0] = AppManager.instance.GetPlayoffsGem(matchResult.rank, matchResult.isShort);
					this.rewardData[1] = AppManager.instance.GetPlayoffsReward();
				}
				else
				{
					this.rewardData = new RewardData[3];
					this.rewardData[0] = AppManager.instance.GetPlayoffsGem(matchResult.rank, matchResult.isShort);
					this.rewardData[1] = AppManager.instance.GetPlayoffsReward();
					this.rewardData[2] = AppManager.instance.GetPlayoffsReward();
				}
			}
			else
			{
				// Any type other than 0 or 1 is treated as a cup and shows the saved cupReward.
				this.labelName.text = "Cup Reward";
				this.rewardData = new RewardData[1];
				this.rewardData[0] = AppManager.instance.StoreManager.myTeamData.cupReward;
			}
			// One reward sits alone in slot 1, two use slots 0 and 1, three use all slots; unused
			// side slots and their count labels are hidden.
			if (this.rewardData.Length == 1)
			{
				this.UpdateReward(this.rewardData[0], 1);
				this.rewardArry[0].labelNum.gameObject.SetActiveRecursively(false);
				this.rewardArry[2].labelNum.gameObject.SetActiveRecursively(false);
				this.rewardArry[0].SetFalse();
				this.rewardArry[2].SetFalse();
			}
			else if (this.rewardData.Length == 2)
			{
				this.UpdateReward(this.rewardData[0], 0);
				this.UpdateReward(this.rewardData[1], 1);
				this.rewardArry[2].labelNum.gameObject.SetActiveRecursively(false);
				this.rewardArry[2].SetFalse();
			}
			else
			{
				this.UpdateReward(this.rewardData[0], 0);
				this.UpdateReward(this.rewardData[1], 1);
				this.UpdateReward(this.rewardData[2], 2);
			}
		}
		else
		{
			this.UpdateLevelUp();
		}
	}

	/// <summary>
	/// Looks up type, id and num for levelNum. Type 0 is an item whose category is id / 10000 (4004
	/// bat, 4001 and 4002 items); types 1 and 2 are unlocks shown as text only; types 3 and 4
	/// become reward types 3 and 2. Item and amount rewards are drawn in slot 1.
	/// </summary>
	public void UpdateLevelUp()
	{
		this.labelName.text = "Level Up Reward";
		MyLevelDataAndDailyTask levelDataAndDailyTask = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		LevelDataList levelDataList = AppManager.instance.StorageManager.LevelDataList;
		int type = levelDataList.GetType(levelDataAndDailyTask.levelNum);
		int id = levelDataList.GetId(levelDataAndDailyTask.levelNum);
		int num = levelDataList.GetNum(levelDataAndDailyTask.levelNum);
		this.data = new RewardData();
		if (type == 0)
		{
			// Example: id 40040012 gives category 4004 and bat id 12 from its last two digits.
			int num2 = id / 10000;
			int num3 = id % 100;
			if (num2 == 4004)
			{
				this.data.type = -1;
				this.data.id = num3;
				this.data.num = 1;
			}
			else if (num2 == 4001)
			{
				this.data.type = 0;
				this.data.id = id;
				this.data.num = num;
			}
			else if (num2 == 4002)
			{
				this.data.type = 1;
				this.data.id = id;
				this.data.num = num;
			}
			this.labelReward.gameObject.SetActiveRecursively(false);
			this.UpdateReward();
		}
		else if (type == 1)
		{
			if (id == 0)
			{
				this.labelReward.text = "Unlock Season";
			}
			else if (id == 1)
			{
				this.labelReward.text = "Unlock DailyTask";
			}
			else if (id == 2)
			{
				this.labelReward.text = "Unlock Cup";
			}
			else if (id == 3)
			{
				this.labelReward.text = "Unlock Batter Challenge";
			}
			else
			{
				this.labelReward.text = "Unlock Field";
			}
			// Unlocks have no item, so the bat and all three slots are hidden and only
			// labelReward's text is set.
			this.SetRewardFalse();
		}
		else if (type == 2)
		{
			this.labelReward.text = "Unlock Coach Lv." + id;
			this.SetRewardFalse();
		}
		else if (type == 3)
		{
			this.data.type = 3;
			this.data.num = num;
			this.labelReward.gameObject.SetActiveRecursively(false);
			this.UpdateReward();
		}
		else if (type == 4)
		{
			this.data.type = 2;
			this.data.num = num;
			this.labelReward.gameObject.SetActiveRecursively(false);
			this.UpdateReward();
		}
	}

	private void SetRewardFalse()
	{
		this.bat.SetActiveRecursively(false);
		for (int i = 0; i < 3; i++)
		{
			this.rewardArry[i].SetFalse();
			this.rewardArry[i].labelNum.gameObject.SetActiveRecursively(false);
		}
	}

	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
	}

	public void ContinueAction()
	{
		if (ShellManager.instance.ProposeClick(null))
		{
			MatchResultData matchResult = AppManager.instance.StoreManager.myTeamData.matchResult;
			if (matchResult != null)
			{
				// Grants every entry built in OnEnter for this match result.
				for (int i = 0; i < this.rewardData.Length; i++)
				{
					AppManager.instance.StorageManager.GetReward(this.rewardData[i]);
				}
				if ((int)matchResult.type == 1)
				{
					if (AppManager.instance.StoreManager.myTeamData.seasonData != null)
					{
						Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonFinish, AppManager.instance.StoreManager.myTeamData.seasonDiffNum);
						// Logs 4 - rank as the season result, then drops seasonData.
						Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonResult, 4 - matchResult.rank);
						AppManager.instance.StoreManager.myTeamData.seasonData = null;
					}
				}
				else if ((int)matchResult.type == 2)
				{
					if (AppManager.instance.StoreManager.myTeamData.cupData != null)
					{
						// Marks the cup won and clears cupData and cupReward.
						AppManager.instance.StoreManager.myTeamData.SetCupReslut(true);
						Platform.FlurryLogEvent(Flurry.Cup, FlurryType.CupResult, 5 - matchResult.rank);
						AppManager.instance.StoreManager.myTeamData.cupData = null;
						AppManager.instance.StoreManager.myTeamData.cupReward = null;
					}
				}
				else
				{
					// A regular season that missed the playoffs logs result 4; every regular
					// season logs its rank.
					if (!matchResult.isFinal)
					{
						Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonResult, 4);
					}
					Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonRank, matchResult.rank);
				}
				AppManager.instance.StoreManager.myTeamData.matchResult = null;
				AppManager.instance.StoreManager.Save();
				// Level-up comes first; a regular season that reached the playoffs returns to
				// season play, and everything else goes to SetKick.
				if (AppManager.instance.ShouldLevelUp())
				{
					ShellManager.instance.SetLevelUp();
				}
				else if ((int)matchResult.type == 0 && matchResult.isFinal)
				{
					ShellManager.instance.SetSeason();
				}
				else
				{
					ShellManager.instance.SetKick();
				}
			}
			else
			{
				// With no match result this screen showed a level-up reward, so it continues to
				// the level-up flow.
				ShellManager.instance.SetLevelUp();
			}
		}
	}

	/// <summary>
	/// Picks one of nine icons in slot id: type 0 uses the id's last digit minus 1 (1 gives 0),
	/// type 1 adds 3 (last digit 2 gives 4), type 2 uses 8 and any other type 7. The other icons
	/// are hidden and the label reads "X" plus num.
	/// </summary>
	private void UpdateReward(RewardData reward, int id)
	{
		int num;
		if (reward.type == 0)
		{
			num = reward.id % 10 - 1;
		}
		else if (reward.type == 1)
		{
			num = reward.id % 10 - 1 + 3;
		}
		else if (reward.type == 2)
		{
			num = 8;
		}
		else
		{
			num = 7;
		}
		for (int i = 0; i < 9; i++)
		{
			if (i != num)
			{
				this.rewardArry[id].obj[i].SetActiveRecursively(false);
			}
		}
		this.rewardArry[id].obj[num].SetActiveRecursively(true);
		this.rewardArry[id].labelNum.text = "X" + reward.num;
	}

	private void UpdateReward()
	{
		RewardData rewardData = this.data;
		// A bat uses its art id to load the texture from Resources path "Bat/bat" + artId; item
		// icons in all three slots are hidden and only slot 1's count label is left as it was.
		if (this.data.type == -1)
		{
			this.rewardArry[1].labelNum.text = "X" + rewardData.num;
			int artId = AppManager.instance.StorageManager.BatDataList.GetArtId(this.data.id);
			this.bat.GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Bat/bat" + artId);
			for (int i = 0; i < 3; i++)
			{
				this.rewardArry[i].SetFalse();
			}
			this.rewardArry[0].labelNum.gameObject.SetActiveRecursively(false);
			this.rewardArry[2].labelNum.gameObject.SetActiveRecursively(false);
			return;
		}
		int num;
		if (rewardData.type == 0)
		{
			num = rewardData.id % 10 - 1;
		}
		else if (rewardData.type == 1)
		{
			num = rewardData.id % 10 - 1 + 3;
		}
		else if (rewardData.type == 2)
		{
			num = 8;
		}
		else
		{
			num = 7;
		}
		for (int j = 0; j < 9; j++)
		{
			if (j != num)
			{
				this.rewardArry[1].obj[j].SetActiveRecursively(false);
			}
		}
		this.rewardArry[1].obj[num].SetActiveRecursively(true);
		this.rewardArry[1].labelNum.text = "X" + rewardData.num;
		// Item rewards hide the bat and both side slots, leaving the one reward in slot 1.
		this.bat.SetActiveRecursively(false);
		this.rewardArry[0].labelNum.gameObject.SetActiveRecursively(false);
		this.rewardArry[2].labelNum.gameObject.SetActiveRecursively(false);
		this.rewardArry[0].SetFalse();
		this.rewardArry[2].SetFalse();
	}
}
