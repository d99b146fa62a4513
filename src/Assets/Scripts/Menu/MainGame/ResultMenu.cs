/*
 * Shows the end-of-competition screen for the stored match result and lets the player move on or
 * pay gems to replay. OnEnter reads matchResult.type (regular season 0, playoffs 1, cup 2, as its
 * titles show) and rank, switches between the champion, result and regular panels, and after a
 * knock-out calls ShowSeasonTryAgainButton or ShowCupTryAgainButton. Those helpers store the retry
 * price in costNum, which RetryAction charges later. ContinueAction sends a lost cup straight on
 * and every other result to the reward screen with matchResult still set.
 */
using UnityEngine;

public class ResultMenu : ShellMenu
{
	public UILabel labelTitle;

	public UILabel labelInfo;

	public GameObject champion;

	public GameObject result;

	public GameObject button;

	public GameObject regular;

	public UILabel chaResult;

	public UILabel chaType;

	public UILabel butNum;

	public UILabel resResult;

	public UILabel resType;

	public UILabel regRank;

	public UILabel regRecord;

	public GameObject bg;

	/// <summary>
	/// Gem price of the next retry, written by the try-again helpers during OnEnter and read by
	/// RetryAction.
	/// </summary>
	private int costNum;

	public override void OnEnter()
	{
		base.OnEnter();
		this.bg.SetActiveRecursively(true);
		MatchResultData matchResult = AppManager.instance.StoreManager.myTeamData.matchResult;
		// Hidden for every type; only the try-again helpers switch it back on, so the regular
		// season and champions never get a retry button.
		this.button.SetActiveRecursively(false);
		if ((int)matchResult.type == 0)
		{
			this.champion.SetActiveRecursively(false);
			this.button.SetActiveRecursively(false);
			this.result.SetActiveRecursively(false);
			this.regular.SetActiveRecursively(true);
			int seasonYears = AppManager.instance.StoreManager.myTeamData.seasonYears;
			this.labelTitle.text = "The end of " + seasonYears + " regular season";
			if (matchResult.isFinal)
			{
				this.labelInfo.text = "Congratulations, you successfully get into the playoffs!";
			}
			else
			{
				this.labelInfo.text = "Sorry, your journey to the end of this season. Play well in the new season.";
			}
			this.regRank.text = matchResult.rank.ToString();
			// Games in the season are 8 when isShort, else 30, and losses are games minus wins: 18
			// wins in a 30-game season shows "18 - 12".
			int num = (!matchResult.isShort) ? 30 : 8;
			this.regRecord.text = matchResult.winNum + " - " + (num - matchResult.winNum);
		}
		else if ((int)matchResult.type == 1)
		{
			this.champion.SetActiveRecursively(false);
			this.button.SetActiveRecursively(false);
			this.result.SetActiveRecursively(false);
			this.regular.SetActiveRecursively(false);
			int seasonYears2 = AppManager.instance.StoreManager.myTeamData.seasonYears;
			this.labelTitle.text = "The end of " + seasonYears2 + " playoffs";
			// Rank 1 and 2 are early exits, 3 is losing the final, and any other value shows the
			// champion panel.
			if (matchResult.rank == 1)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, but your journey to the end of this season.";
				this.resType.text = "Playoffs";
				this.resResult.text = "First Round";
				this.ShowSeasonTryAgainButton();
			}
			else if (matchResult.rank == 2)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, but your journey to the end of this season.";
				this.resType.text = "Playoffs";
				this.resResult.text = "Second Round";
				this.ShowSeasonTryAgainButton();
			}
			else if (matchResult.rank == 3)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, so close to the champion";
				this.resType.text = "Playoffs";
				this.resResult.text = "World Runner-up";
				this.ShowSeasonTryAgainButton();
			}
			else
			{
				this.chaResult.text = "World Champion!";
				this.champion.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, This is a day of celebration!";
			}
		}
		else if ((int)matchResult.type == 2)
		{
			this.champion.SetActiveRecursively(false);
			this.button.SetActiveRecursively(false);
			this.result.SetActiveRecursively(false);
			this.regular.SetActiveRecursively(false);
			this.labelTitle.text = "The end of Cup";
			// The cup has one more stage than the playoffs: ranks 1 to 4 are losses at successive
			// stages, and any other rank is the cup win, shown with chaType hidden.
			if (matchResult.rank == 1)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, but your journey to the end of this cup.";
				this.resType.text = "Cup";
				this.resResult.text = "First Round";
				this.ShowCupTryAgainButton();
			}
			else if (matchResult.rank == 2)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, but your journey to the end of this cup.";
				this.resType.text = "Cup";
				this.resResult.text = "Second Round";
				this.ShowCupTryAgainButton();
			}
			else if (matchResult.rank == 3)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, but your journey to the end of this cup.";
				this.resType.text = "Cup";
				this.resResult.text = "Third Round";
				this.ShowCupTryAgainButton();
			}
			else if (matchResult.rank == 4)
			{
				this.result.SetActiveRecursively(true);
				this.labelInfo.text = "Great competition, so close to the champion";
				this.resType.text = "Cup";
				this.resResult.text = "Cup Runner-up";
				this.ShowCupTryAgainButton();
			}
			else
			{
				this.chaResult.text = "Champion";
				this.champion.SetActiveRecursively(true);
				this.chaType.gameObject.SetActiveRecursively(false);
				this.labelInfo.text = "Great competition, This is a day of celebration!";
			}
		}
	}

	/// <summary>
	/// If gameNum differs from resetGameNum, no retry has been bought at this game and the price is
	/// resetGem[0]. Otherwise resetTime counts retries already bought here and indexes the price,
	/// until it reaches 3 and the button stays hidden. Example: one earlier retry gives resetTime 1
	/// and price resetGem[1].
	/// </summary>
	private void ShowSeasonTryAgainButton()
	{
		MySeasonData seasonData = AppManager.instance.StoreManager.myTeamData.seasonData;
		if (seasonData != null)
		{
			if (seasonData.gameNum != seasonData.resetGameNum)
			{
				this.costNum = GlobeData.resetGem[0];
				this.butNum.text = this.costNum.ToString();
				this.button.SetActiveRecursively(true);
			}
			else if (seasonData.resetTime < 3)
			{
				this.costNum = GlobeData.resetGem[seasonData.resetTime];
				this.butNum.text = this.costNum.ToString();
				this.button.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Same pricing as the season version, with cup roundNum compared against resetNum.
	/// </summary>
	private void ShowCupTryAgainButton()
	{
		MyCupData cupData = AppManager.instance.StoreManager.myTeamData.cupData;
		if (cupData != null)
		{
			if (cupData.roundNum != cupData.resetNum)
			{
				this.costNum = GlobeData.resetGem[0];
				this.butNum.text = this.costNum.ToString();
				this.button.SetActiveRecursively(true);
			}
			else if (cupData.resetTime < 3)
			{
				this.costNum = GlobeData.resetGem[cupData.resetTime];
				this.butNum.text = this.costNum.ToString();
				this.button.SetActiveRecursively(true);
			}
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
			// A cup with any rank but 5 skips the reward screen: cup state and the result are
			// cleared, the cup is marked lost and 5 - rank is logged (rank 1 logs 4). Other
			// results, including rank 5, go to SetReward.
			if ((int)matchResult.type == 2 && matchResult.rank != 5)
			{
				AppManager.instance.StoreManager.myTeamData.cupData = null;
				AppManager.instance.StoreManager.myTeamData.matchResult = null;
				AppManager.instance.StoreManager.myTeamData.SetCupReslut(false);
				Platform.FlurryLogEvent(Flurry.Cup, FlurryType.CupResult, 5 - matchResult.rank);
				if (AppManager.instance.ShouldLevelUp())
				{
					ShellManager.instance.SetLevelUp();
				}
				else
				{
					ShellManager.instance.SetKick();
				}
			}
			else
			{
				ShellManager.instance.SetReward();
			}
		}
	}

	public void RetryAction()
	{
		// Kept in a local because matchResult is set to null before the menu switch below reads
		// the type.
		int type = (int)AppManager.instance.StoreManager.myTeamData.matchResult.type;
		if (ShellManager.instance.ProposeClick(null))
		{
			// Without enough gems only the hard-currency purchase dialog opens; nothing is charged
			// or reset.
			if (AppManager.instance.StoreManager.myTeamData.gem >= this.costNum)
			{
				AppManager.instance.StoreManager.myTeamData.gem -= this.costNum;
				if (type == 1)
				{
					MySeasonData seasonData = AppManager.instance.StoreManager.myTeamData.seasonData;
					if (seasonData != null)
					{
						// Mirrors ShowSeasonTryAgainButton: a repeat at the same game raises
						// resetTime, while a first retry records the game and starts the count at
						// 1, so the next price shown is resetGem[1].
						if (seasonData.resetGameNum == seasonData.gameNum)
						{
							seasonData.resetTime++;
						}
						else
						{
							seasonData.resetGameNum = seasonData.gameNum;
							seasonData.resetTime = 1;
						}
						// Takes one loss off finalLose at finalNum and steps gameNum back by one.
						seasonData.finalLose[seasonData.finalNum]--;
						seasonData.gameNum--;
					}
				}
				else if (type == 2)
				{
					MyCupData cupData = AppManager.instance.StoreManager.myTeamData.cupData;
					if (cupData.resetNum == cupData.roundNum)
					{
						cupData.resetTime++;
					}
					else
					{
						cupData.resetNum = cupData.roundNum;
						cupData.resetTime = 1;
					}
				}
				ShellManager.instance.topMenu.Refresh();
				// The result is cleared and the store saved before switching menus, so the charged
				// gems and reset counters are saved together.
				AppManager.instance.StoreManager.myTeamData.matchResult = null;
				AppManager.instance.StoreManager.Save();
				if (type == 1)
				{
					ShellManager.instance.SetSeason();
				}
				else if (type == 2)
				{
					ShellManager.instance.SetCup();
				}
			}
			else
			{
				ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
			}
		}
	}
}
