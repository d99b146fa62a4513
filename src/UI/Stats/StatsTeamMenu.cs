/*
 * Fills one vertical table with a team stats sheet. Each section is a title row followed by label
 * and value rows. The sections appear in a fixed order: overall, season, cup and quick records,
 * then batting and pitching totals. Each label is a stat abbreviation and each value is the
 * matching formatted team stat. Refresh rebuilds the whole list at the top scroll position, and it
 * runs from Init; OnEnter only resets the scroll.
 */
using UnityEngine;

public class StatsTeamMenu : ShellMenu {
	public GameObject		titlePrefab;
	public GameObject		dataPrefab;
	public UIVTable			table;
	
	/// <summary>
	/// Creates one row pairing a label with a value. The row is filled before it is added to the
	/// table, and its position is set after.
	/// </summary>
	private void AddStatsTeamItem(string s1, string s2) { 
		
		GameObject item = (GameObject) Object.Instantiate(dataPrefab);
		
		if( item != null ) {
			item.GetComponent<StatsTeamItem>( ).Set( s1, s2 );
			
			table.AddItem( item, null );
			
			item.transform.localPosition = new Vector3( 32f, 91f, 0f );
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}	
		
	}
	
	/// <summary>
	/// Unlike AddStatsTeamItem, the title is added to the table before its text is set.
	/// </summary>
	private void AddHeader( string title )
	{
		GameObject item = (GameObject) Object.Instantiate( titlePrefab );
		if( item != null ) {
			
			table.AddItem( item, null );
			item.GetComponent<RankTitle>( ).Set( title );
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}	
	}
	
	public override void Init() {
			
		base.Init();
		
		Refresh();
	}

	public override void OnEnter() {

		base.OnEnter();
	
		table.SetScrollY(0);
	}
	
	public override void Refresh() {
		
		base.Refresh();
		
		table.SetScrollY(0);
		
		// Clearing first keeps repeated refreshes from stacking duplicate rows.
		table.Clear();
		
		int n;
		
		MyStatsData	statsData = AppManager.instance.StoreManager.myTeamData.statsData;
		
		AddHeader( "OVERALL" );
		ETeamStats[] overall_stats = new ETeamStats[]{	ETeamStats.GamesPlayed, 
														ETeamStats.Wins, 
														ETeamStats.Losses, 
														ETeamStats.PCT, };
		n = overall_stats.Length;
		
		for(int i = 0; i < n; ++i) {
			
			string s1 = BaseballStatFormat.GetStatAbbreviation(overall_stats[i]);
			// The overall section passes 0 where the later record sections pass an ESeasonMode
			// value.
			string s2 = BaseballStatFormat.GetFormattedTeamStat(0, overall_stats[i], statsData);
			
			AddStatsTeamItem(s1, s2);
		}
		
		AddHeader( "SEASON" );
		ETeamStats[] season_stats = new ETeamStats[]{	ETeamStats.Wins, 
														ETeamStats.Losses, 
														ETeamStats.PCT, 
														ETeamStats.Champions, };
		n = season_stats.Length;
		
		for(int i = 0; i < n; ++i) {
			
			string s1 = BaseballStatFormat.GetStatAbbreviation(season_stats[i]);
			string s2 = BaseballStatFormat.GetFormattedTeamStat(ESeasonMode.Season, season_stats[i], statsData);
			
			AddStatsTeamItem(s1, s2);
		}		
		
		// The cup section lists Champions like the season section; the quick section leaves it
		// out.
		AddHeader( "CUP" );
		ETeamStats[] cup_stats = new ETeamStats[]{	ETeamStats.Wins, 
													ETeamStats.Losses, 
													ETeamStats.PCT, 
													ETeamStats.Champions, };
		n = cup_stats.Length;
		
		for(int i = 0; i < n; ++i) {
			
			string s1 = BaseballStatFormat.GetStatAbbreviation(cup_stats[i]);
			string s2 = BaseballStatFormat.GetFormattedTeamStat(ESeasonMode.Cup, cup_stats[i], statsData);
			
			AddStatsTeamItem(s1, s2);
		}
		
		AddHeader( "QUICK" );
		ETeamStats[] quick_stats = new ETeamStats[]{	ETeamStats.Wins, 
														ETeamStats.Losses, 
														ETeamStats.PCT, };
		n = quick_stats.Length;
		
		for(int i = 0; i < n; ++i) {
			
			string s1 = BaseballStatFormat.GetStatAbbreviation(quick_stats[i]);
			string s2 = BaseballStatFormat.GetFormattedTeamStat(ESeasonMode.Quick, quick_stats[i], statsData);
			
			AddStatsTeamItem(s1, s2);
		}		
		
		AddHeader( "BATTING" );
		EStats[] battingStats = new EStats[]{	EStats.GamesPlayed, 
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
												EStats.OnBasePlusSlugging, 
		};
		n = battingStats.Length;
		
		for(int i = 0; i < n; ++i) {
			
			string s1 = BaseballStatFormat.GetStatAbbreviation(battingStats[i]);
			// Batting and pitching use the overload that reads statsData.team and takes no mode
			// argument.
			string s2 = BaseballStatFormat.GetFormattedTeamStat(battingStats[i], statsData.team);
			
			AddStatsTeamItem(s1, s2);
		}	
		
		AddHeader( "PITCHING" );
		// Same stat list and order as the pitching columns in StatsPitcherMenu.
		EStats[] pitchingStats = new EStats[]{	EStats.GamesPlayed, 
												EStats.InningsPitched, 
												EStats.Wins, 
												EStats.Losses, 
												EStats.CompleteGames, 
												EStats.Shutouts, 
												EStats.Saves, 
												EStats.PitchingHitsAllowed, 
												EStats.EarnedRuns, 
												EStats.PitchingStrikeoutsPer9Innings, 
												EStats.EarnedRunAverage, 
												EStats.Whip, 
		};
		n = pitchingStats.Length;
		
		for(int i = 0; i < n; ++i) {
			
			string s1 = BaseballStatFormat.GetStatAbbreviation(pitchingStats[i]);
			string s2 = BaseballStatFormat.GetFormattedTeamStat(pitchingStats[i], statsData.team);
			
			AddStatsTeamItem(s1, s2);
		}	
		
	}
}
