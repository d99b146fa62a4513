/*
 * Holds one game's state and answers game-level questions from its Scoreboard: which team pitches
 * or hits in the current half-inning, whether a base is occupied, whether the game has ended and
 * whether the local user won. At game end UpdateEndOfGamePlayerStatsForGivenGame credits each
 * team's recorded pitchers, then checks that team's starter for a complete game and a shutout.
 * User checks compare team UserName values with GlobeData.UserName.
 */
using System.Collections.Generic;

public class FreeAgentData
{
	public long nextUpdated;
	public List<int> PlayerIds=new List<int>();
}

public class GameData
{
	public string ID;					    // Unique id of this game
	public EMatchType Matchup;			    // What type of game this is
	public EMatchInnings MatchInnings;      // How many innings to play.
	
	public ScoreboardData Scoreboard;	    // Overall Game Scoreboard
	public TeamData VisitingTeam;		    // Information about visitors
	public TeamData HomeTeam;			    // Information about home team
	
	public EPlayStyle PlayStyle;


	/// <summary>
	/// Bases are numbered 1 to 3, and -1 in a Scoreboard slot means the base is empty; any other
	/// base number, such as 0 or 4, returns false.
	/// </summary>
	public bool ManOnBase(int ibase)
	{
		if (ibase == 1)
		{
			return Scoreboard.PlayerOnFirst != -1;
		}
		if (ibase == 2)
		{
			return Scoreboard.PlayerOnSecond != -1;
		}
		if (ibase == 3)
		{
			return Scoreboard.PlayerOnThird != -1;
		}
		return false;
	}


    /// <summary>
    /// The visitors hit in the top half, so the home team pitches then; every other half returns
    /// the visitors, mirroring HittingTeam.
    /// </summary>
    public TeamData PitchingTeam
    {
        get
        {
            if (this.Scoreboard.InningHalf != EInningHalf.Top)
            {
                return this.VisitingTeam;
            }
            return this.HomeTeam;
        }
    }

    public TeamData HittingTeam
    {
        get
        {
            if (this.Scoreboard.InningHalf == EInningHalf.Top)
            {
                return this.VisitingTeam;
            }
            return this.HomeTeam;
        }
    }	
	
	public bool isChange;
	public bool beginOfGame;
	
	/// <summary>
	/// The innings limit is 9 unless MatchInnings is one, three or six. From the last scheduled
	/// inning on, the home team wins as soon as it leads in a bottom half, or after three outs in a
	/// top half; the visitors win only after three outs in a bottom half they still lead. A tie
	/// never ends the game. Example: six innings, inning 6 bottom, visitors 4, home 3, 3 outs gives
	/// true.
	/// </summary>
	public bool IsGameNowOver()
	{		
		int cntInnings = 9;
		
        if (this.MatchInnings == EMatchInnings.one)
		{
			cntInnings = 1;
		}
		else if (this.MatchInnings == EMatchInnings.three)
		{
			cntInnings = 3;
		}
		else if (this.MatchInnings == EMatchInnings.six)
		{
			cntInnings = 6;
		}

		if (this.Scoreboard.Inning >= cntInnings)
		{
			if (this.Scoreboard.HomeTeamScore > this.Scoreboard.VisitingTeamScore)
			{
				if ((this.Scoreboard.InningHalf == EInningHalf.Top) && (this.Scoreboard.Outs >= 3))
				{
					return true;
				}
				if (this.Scoreboard.InningHalf == EInningHalf.Bottom)
				{
					return true;
				}
			}
			else if ((this.Scoreboard.VisitingTeamScore > this.Scoreboard.HomeTeamScore) && (this.Scoreboard.InningHalf == EInningHalf.Bottom) && (this.Scoreboard.Outs >= 3))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Visitors are processed first, then the home team; -1 means no pitcher was recorded for that
	/// role. A save also adds to the team total, while wins and losses go to the player only.
	/// </summary>
	public void UpdateEndOfGamePlayerStatsForGivenGame()
	{
		TeamData TeamDatum = this.VisitingTeam;
		DictionaryOfStats playerStats = TeamDatum.PlayerStats;
		if (TeamDatum.PotentialWinningPitcher != -1)
		{
			playerStats.AddTo(TeamDatum.PotentialWinningPitcher, EStats.Wins, 1);
		}
		if (TeamDatum.PotentialLosingPitcher != -1)
		{
			playerStats.AddTo(TeamDatum.PotentialLosingPitcher, EStats.Losses, 1);
		}
		if (TeamDatum.PotentialSavePitcher != -1)
		{
			playerStats.AddTo(TeamDatum.PotentialSavePitcher, EStats.Saves, 1);
			TeamDatum.TeamStats.AddTo(EStats.Saves, 1);
		}
		this.AwardCompleteGameQualityStartAndShutoutsStatsToTeamAndPlayer(TeamDatum, playerStats, false);
		TeamDatum = this.HomeTeam;
		playerStats = TeamDatum.PlayerStats;
		if (TeamDatum.PotentialWinningPitcher != -1)
		{
			playerStats.AddTo(TeamDatum.PotentialWinningPitcher, EStats.Wins, 1);
		}
		if (TeamDatum.PotentialLosingPitcher != -1)
		{
			playerStats.AddTo(TeamDatum.PotentialLosingPitcher, EStats.Losses, 1);
		}
		if (TeamDatum.PotentialSavePitcher != -1)
		{
			playerStats.AddTo(TeamDatum.PotentialSavePitcher, EStats.Saves, 1);
			TeamDatum.TeamStats.AddTo(EStats.Saves, 1);
		}
		this.AwardCompleteGameQualityStartAndShutoutsStatsToTeamAndPlayer(TeamDatum, playerStats, true);
	}

	/// <summary>
	/// Only the first player with a started game is examined, because of the break. A complete game
	/// needs at least 24 team outs, all pitched by that starter. bHomeTeam picks which opponent
	/// score must be zero; the starter gets a shutout only when his CompleteGames value is exactly
	/// 1, the team whenever 24 or more outs were pitched.
	/// </summary>
	private void AwardCompleteGameQualityStartAndShutoutsStatsToTeamAndPlayer(TeamData teamData, DictionaryOfStats playerStats, bool bHomeTeam)
	{
		int teamOutsPitched = 0;
		foreach (string index in playerStats.Items.Keys)
		{
			if (playerStats.Get(index, EStats.GamesStarted) > 0)
			{
				int playerOutsPitched = playerStats.Get(index, EStats.OutsPitched);
				teamOutsPitched = teamData.TeamStats.Get(EStats.OutsPitched);
				if (playerOutsPitched >= teamOutsPitched && teamOutsPitched >= 24)
				{
					playerStats.AddTo(index, EStats.CompleteGames, 1);
					teamData.TeamStats.AddTo(EStats.CompleteGames, 1);
				}
				bool isShutout = false;
				if (bHomeTeam)
				{
					if (this.Scoreboard.VisitingTeamScore == 0)
					{
						isShutout = true;
					}
				}
				else if (this.Scoreboard.HomeTeamScore == 0)
				{
					isShutout = true;
				}
				if (isShutout)
				{
					if (playerStats.Get(index, EStats.CompleteGames) == 1)
					{
						playerStats.AddTo(index, EStats.Shutouts, 1);
					}
					if (teamOutsPitched >= 24)
					{
						teamData.TeamStats.AddTo(EStats.Shutouts, 1);
					}
				}
				break;
			}
		}
	}

	public bool IsCurrentUserVisitingTeam()
	{
		return (GlobeData.UserName == this.VisitingTeam.UserName);
	}
	public bool IsCurrentHomeTeamHitting()
	{
		if (this.HittingTeam.UserName == this.HomeTeam.UserName)
		{
			return true;
		}
		return false;		
	}
	
	/// <summary>
	/// For a home user this is true only when home leads; for any other user it is true whenever
	/// home does not lead, including a tie.
	/// </summary>
	public bool IsPlayerWin()
	{	
		if (HomeTeam.UserName == GlobeData.UserName)
		{
			if (Scoreboard.HomeTeamScore > Scoreboard.VisitingTeamScore)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (Scoreboard.HomeTeamScore > Scoreboard.VisitingTeamScore)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
