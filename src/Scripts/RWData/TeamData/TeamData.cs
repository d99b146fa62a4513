/// <summary>
/// Holds one side's in-game state: pitcher, batting order, roster, substitutions, stats and the
/// candidates for the winning, losing and save decisions. GetPitcherVitality clamps the current
/// pitcher's vitality at zero and rescales it by the player's position, found through
/// StorageManager.
/// </summary>
public class TeamData : RWData
{
	public string UserName
	{
		get;
		set;
	}
	
	public int Pitcher
	{
		get;
		set;
	}

	public int CurrentPitcherVitality
	{
		get;
		set;
	}


	public int pitchesNum
	{
		get;
		set;
	}
	
	public int NextBatterSlot
	{
		get;
		set;
	}
	
	public int[] BattingOrder
	{
		get;
		set;
	}

	public RosterData RosterData
	{
		get;
		set;
	}

	public int[] UsedPitchers
	{
		get;
		set;
	}

	public int[] UsedSubs
	{
		get;
		set;
	}
	
	public Stats TeamStats = new Stats();

	public DictionaryOfStats PlayerStats = new DictionaryOfStats();

	public int hitNum;
	public int errorNum;

	public int GetPitcherVitality()
	{
		int pitcherVitality = CurrentPitcherVitality;
		if (pitcherVitality < 0)
		{
			pitcherVitality = 0;
		}
		PlayerData pitcherPlayer = AppManager.instance.StorageManager.GetPlayerByID(this.Pitcher);
		if (pitcherPlayer.PlayerPosition == EPlayerPosition.Starter)
		{
			// Example: 80 gives 25 for a starter (80 / 16 × 5) and 50 otherwise (80 / 8 × 5).
			pitcherVitality = (int)((double)pitcherVitality / 16 * 5);
		}
		else
		{
			pitcherVitality = (int)((double)pitcherVitality / 8 * 5);
		}
		return pitcherVitality;
	}

	public int PotentialWinningPitcher;
	public int PotentialLosingPitcher;
	public int PotentialSavePitcher;
	public int CurrentPitcherInningsPitched;


}
