/*
 * Shows one player's card. Setup looks the player up by id and fills the handedness, three
 * ratings, name, position, photo, stars and background. It then adds a grid of twelve season
 * stats. Batters and pitchers get different rating labels and stat lists, and only pitchers keep
 * the pitch-type line. Each stat becomes an instance of dataPrefab that AddStatsTeamItem places
 * under parent.
 */
using System;

public class DialogPlayerInfo : UIDialog
{
	
	public UILabel label1;
	
	public UILabel labelNum1;
	
	public UILabel label2;
	
	public UILabel labelNum2;
	
	public UILabel label3;
	
	public UILabel labelNum3;
	
	public UILabel label4;
	
	public UILabel labelNum4;
	
	public UILabel playerName;
	
	public UITexture playerImg;
	
	public UILabel labelPosition;
	
	public UISprite[] stars;
	
	public UnityEngine.GameObject dataPrefab;
	
	public UnityEngine.Transform parent;
	
	public UILabel pitchType;
	
	public UISprite[] playerBg;
	
	/// <summary>
	/// Lays items out three per row, 150 units apart across and 50 units down per row: x = 150 *
	/// (num % 3) and y = -50 * (num / 3). So num 7 lands at (150, -100), and twelve items fill four
	/// rows.
	/// </summary>
	private void AddStatsTeamItem(string s1, string s2, int num)
	{
		int num2 = 150;
		int num3 = -50;
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.dataPrefab);
		if (gameObject != null)
		{
			gameObject.GetComponent<StatsTeamItem>().Set(s1, s2);
			// The parent is set before the local position and scale, so those values are relative
			// to parent.
			gameObject.transform.parent = this.parent;
			gameObject.transform.localPosition = new UnityEngine.Vector3((float)(num2 * (num % 3)), (float)(num3 * (num / 3)), 0f);
			gameObject.transform.localScale = UnityEngine.Vector3.one;
		}
	}
	
	public void Setup(int playerID)
	{
		PlayerData playerByID = AppManager.instance.StorageManager.GetPlayerByID(playerID);
		if (playerByID.Handedness == EHandedness.Left)
		{
			this.labelNum1.text = "L";
		}
		else
		{
			this.labelNum1.text = "R";
		}
		if (playerByID.IsBatter())
		{
			this.label1.text = "BAT";
			this.label2.text = "PWR";
			this.label3.text = "HIT";
			this.label4.text = "SPD";
			this.labelNum2.text = playerByID.PowerRating.ToString();
			this.labelNum3.text = playerByID.HittingRating.ToString();
			this.labelNum4.text = playerByID.SpeedRating.ToString();
			this.pitchType.gameObject.SetActiveRecursively(false);
		}
		else
		{
			this.label1.text = "Pitch";
			this.label2.text = "ARM";
			this.label3.text = "CTL";
			this.label4.text = "STF";
			this.labelNum2.text = playerByID.ArmRating.ToString();
			this.labelNum3.text = playerByID.ControlRating.ToString();
			this.labelNum4.text = playerByID.StuffRating.ToString();
			// Joins the pitch names with commas and no spaces, so two pitch types give "A,B". Each
			// PitchTypes value is cast to int to index TrajectoryManager.pitchData.
			string text = string.Empty;
			for (int i = 0; i < playerByID.PitchTypes.Length; i++)
			{
				if (i != 0)
				{
					text += ',';
				}
				text += TrajectoryManager.pitchData[(int)playerByID.PitchTypes[i]].name;
			}
			this.pitchType.text = text;
		}
		this.playerName.text = playerByID.PlayerName;
		this.labelPosition.text = Utils.Abbr(playerByID.PlayerPosition);
		// The photo is loaded from a Resources path built by putting the Photo field under
		// "Player/".
		this.playerImg.mainTexture = (UnityEngine.Texture)UnityEngine.Resources.Load("Player/" + playerByID.Photo);
		Utils.SetStar(this.stars, playerByID.OverallRating);
		Utils.SetPlayerBg(this.playerBg, playerByID.OverallRating);
		// The batter list and the pitcher list each have twelve entries. The loop index doubles as
		// the grid slot, and every call to Setup instantiates a fresh set of stat items.
		DictionaryOfStats playerStats = AppManager.instance.StoreManager.myTeamData.statsData.playerStats;
		if (playerByID.IsBatter())
		{
			EStats[] array = new EStats[]
			{
				EStats.GamesPlayed,
				EStats.AtBats,
				EStats.Runs,
				EStats.Hits,
				EStats.HomeRuns,
				EStats.RBIs,
				EStats.StolenBases,
				EStats.TotalBases,
				EStats.BattingAverage,
				EStats.OnBasePercentage,
				EStats.SluggingPercentage,
				EStats.OnBasePlusSlugging
			};
			for (int i = 0; i < array.Length; i++)
			{
				string statAbbreviation = BaseballStatFormat.GetStatAbbreviation(array[i]);
				string formattedPlayerStat = BaseballStatFormat.GetFormattedPlayerStat(playerID, array[i], playerStats);
				this.AddStatsTeamItem(statAbbreviation, formattedPlayerStat, i);
			}
		}
		else
		{
			EStats[] array2 = new EStats[] { EStats.GamesPlayed, EStats.InningsPitched, EStats.Wins, EStats.Losses, EStats.CompleteGames, EStats.Shutouts, EStats.Saves, EStats.PitchingHitsAllowed, EStats.EarnedRuns, EStats.PitchingStrikeoutsPer9Innings, EStats.EarnedRunAverage, EStats.Whip };
			for (int j = 0; j < array2.Length; j++)
			{
				string statAbbreviation2 = BaseballStatFormat.GetStatAbbreviation(array2[j]);
				string formattedPlayerStat2 = BaseballStatFormat.GetFormattedPlayerStat(playerID, array2[j], playerStats);
				this.AddStatsTeamItem(statAbbreviation2, formattedPlayerStat2, j);
			}
		}
	}
}
