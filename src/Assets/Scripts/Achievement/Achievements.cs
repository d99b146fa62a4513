/*
 * Works out which medal tier the user's team has reached for each stored achievement, and raises
 * the saved tier when it goes up. The end-of-game method walks the achievement list by index and
 * asks GetUpdatedLevelForUserAchievement for a tier. It writes that tier into the shared lockNum
 * array on the team data held by the store manager, and logs an analytics event for each rise. The
 * tier method reads career totals and per-player stats from that same team data. For per-game
 * achievements it also reads the box-score stats of whichever side the user played in the given
 * game.
 */
using UnityEngine;

// This class is for updating the user-achievement data.
public class Achievements
{
	//-----------------------------------
	// Constructor
	//-----------------------------------
	
	public Achievements () { }

	//-----------------------------------
	// Methods
	//-----------------------------------

	// This function will figure out what the user's level should be for the given user-achievement.
	// I get some of the info from the GameData object so keep that in mind.
	private static EUserAchievementLevel GetUpdatedLevelForUserAchievement(Achievement achievement, 
	                                                                       GameData gameData,
	                                                                       bool bUserIsHomeTeam,
	                                                                       bool bGameInProgress = false)
	{
		// gameStats and activeTeam stay null when no game is given; any case below that reads
		// gameStats then depends on the caller not sending that achievement type without a game.
		Stats gameStats = null;
		TeamData activeTeam = null;
		EUserAchievementLevel returnLevel = EUserAchievementLevel.None;

		// Career totals and per-player career stats both come from the stored team data, not from
		// the game passed in.
		MyTeamData myTeamData = AppManager.instance.StoreManager.myTeamData;
		
		Stats careerStats = myTeamData.statsData.team;
		DictionaryOfStats allPlayerCareerStats = myTeamData.statsData.playerStats;
		
		// Set boxscore stat handle and team handle.
		if (gameData != null)
		{
			// The user's side picks both the stat block and the team that is handed to the
			// per-player lookups below.
			if (bUserIsHomeTeam == true)
			{
				gameStats = gameData.HomeTeam.TeamStats;
				activeTeam = gameData.HomeTeam;
			}
			else
			{
				gameStats = gameData.VisitingTeam.TeamStats;
				activeTeam = gameData.VisitingTeam;
			}
		}
		
		int iStatToConsider = 0;	// Represents the user-achievement number for a given Achievement.
		
		// Each case loads one count into iStatToConsider, and the tier thresholds are compared
		// against it after the switch.
		switch (achievement.Type)
		{
		
		// Wins are read from slot 1 of allGame and games played from slot 0; neither needs a game,
		// which is why the end-of-game caller still evaluates these two when gameData is null.
		case EAchievements.TotalUserWins:
			iStatToConsider = myTeamData.statsData.allGame[1];
			break;
			
		case EAchievements.TotalUserGamesPlayed:
			iStatToConsider = myTeamData.statsData.allGame[0];
			break;
			
		// Career-total cases add the current game's figure only when bGameInProgress is set; the
		// end-of-game caller leaves it at its default of false, so there only the stored career
		// total counts.
		case EAchievements.TotalUserTeamRunsScored:
			iStatToConsider = careerStats.Get(EStats.Runs);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.Runs);
			}
			break;
			
		case EAchievements.TotalUserTeamPitchingShutouts:
			iStatToConsider = careerStats.Get(EStats.Shutouts);
			break;
			
		// Sacrifices count flies and bunts together, e.g. 4 sacrifice flies plus 3 sacrifice bunts
		// gives 7.
		case EAchievements.TotalUserTeamSacrifices:
			iStatToConsider = careerStats.Get(EStats.SacrificeFlies) + 
				careerStats.Get(EStats.SacrificeBunts);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.SacrificeFlies)
					+ gameStats.Get(EStats.SacrificeBunts);
			}
			break;
			
		case EAchievements.TotalUserTeamHitByPitches:
			iStatToConsider = careerStats.Get(EStats.HitByPitches);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.HitByPitches);
			}
			break;
			
		// Single-game cases read only the box score, so they need gameStats and therefore a
		// non-null game.
		case EAchievements.TotalTeamHitsInAGame:
			iStatToConsider = gameStats.Get(EStats.Hits);
			break;
			
		case EAchievements.TotalTeamHRsInAGame:
			iStatToConsider = gameStats.Get(EStats.HomeRuns);
			break;
			
		case EAchievements.TotalTeamRunsInAGame:
			iStatToConsider = gameStats.Get(EStats.Runs);
			break;
			
		case EAchievements.TotalTeamDoublesInAGame:
			iStatToConsider = gameStats.Get(EStats.Doubles);
			break;
			
		case EAchievements.TotalTeamSBsInAGame:
			iStatToConsider = gameStats.Get(EStats.StolenBases);
			break;
			
		// Per-player cases take the highest career value of the stat across players; the active
		// team is passed only while a game is in progress, otherwise null.
		case EAchievements.CareerHitsByAPlayer:
			
			if (bGameInProgress == false)
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.Hits,
				                                                                      allPlayerCareerStats,
				                                                                      null);
			} 
			else 
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.Hits,
				                                                                      allPlayerCareerStats,
				                                                                      activeTeam);
			}
			
			break;
			
		case EAchievements.CareerHRsByAPlayer:
			
			if (bGameInProgress == false)
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.HomeRuns,
				                                                                      allPlayerCareerStats,
				                                                                      null);
			} 
			else 
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.HomeRuns,
				                                                                      allPlayerCareerStats,
				                                                                      activeTeam);
			}
			
			break;
			
		case EAchievements.CareerStolenBasesByAPlayer:
			
			if (bGameInProgress == false)
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.StolenBases,
				                                                                      allPlayerCareerStats,
				                                                                      null);
			} 
			else 
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.StolenBases,
				                                                                      allPlayerCareerStats,
				                                                                      activeTeam);
			}
			
			break;
			
		case EAchievements.CareerRBIsByAPlayer:
			
			if (bGameInProgress == false)
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.RBIs,
				                                                                      allPlayerCareerStats,
				                                                                      null);
			} 
			else 
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.RBIs,
				                                                                      allPlayerCareerStats,
				                                                                      activeTeam);
			}
			
			break;
			
		case EAchievements.CareerPitchingStrikeoutsByAPlayer:
			
			if (bGameInProgress == false)
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.PitchingStrikeouts,
				                                                                      allPlayerCareerStats,
				                                                                      null);
			} 
			else 
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.PitchingStrikeouts,
				                                                                      allPlayerCareerStats,
				                                                                      activeTeam);
			}
			
			break;
			
		case EAchievements.TotalUserTeamHits:
			iStatToConsider = careerStats.Get(EStats.Hits);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.Hits);
			
			}
			break;
			
		case EAchievements.TotalUserTeamHomeRuns:
			iStatToConsider = careerStats.Get(EStats.HomeRuns);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.HomeRuns);
			}
			break;
			
		case EAchievements.TotalUserTeamStolenBases:
			iStatToConsider = careerStats.Get(EStats.StolenBases);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.StolenBases);
			}
			break;
			
		case EAchievements.TotalUserTeamPitchingStrikeouts:
			iStatToConsider = careerStats.Get(EStats.PitchingStrikeouts);
			if (bGameInProgress == true)
			{
				iStatToConsider += gameStats.Get(EStats.PitchingStrikeouts);
			}
			break;
			
		case EAchievements.CareerDoublesByAPlayer:
			
			if (bGameInProgress == false)
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.Doubles,
				                                                                      allPlayerCareerStats,
				                                                                      null);
			} 
			else 
			{
				iStatToConsider = BaseballStatFormat.GetHighestCareerStatForAnyPlayer(EStats.Doubles,
				                                                                      allPlayerCareerStats,
				                                                                      activeTeam);
			}
			
			break;
			
		// Any type not listed above reaches here with iStatToConsider still 0, so 0 / 3 is 0 and 0
		// % 3 is 0, leaving 0 for the tier checks.
		default:
			iStatToConsider = iStatToConsider / 3;
			if (iStatToConsider % 3 != 0)
			{
				iStatToConsider = iStatToConsider + 1;
			}
			break;
		}

		// Figure out the level we are at.
		if (iStatToConsider >= achievement.iNeededForGold)
		{
			return EUserAchievementLevel.Gold;
		}
		// Tiers are tested from highest to lowest so the best one reached is returned, e.g. with
		// bronze 10, silver 50 and gold 100, a count of 60 fails gold and returns Silver here,
		// while a count of 5 falls through to None.
		if (iStatToConsider >= achievement.iNeededForSilver)
		{
			return EUserAchievementLevel.Silver;
		}
		if (iStatToConsider >= achievement.iNeededForBronze)
		{
			returnLevel = EUserAchievementLevel.Bronze;
		}
		
		return returnLevel;
	}
	
	// Call this function to update the given game's user-achievement data at the end of the game.
	public static void UpdateUserAchievementDataAtEndOfGame(GameData gameData, bool bUserIsHomeTeam)
	{
		// The achievement count is the stored list's length, and the loop index serves both as the
		// id for GetById and as the slot in lockNum, so the two must line up.
		int achievementNum = AppManager.instance.StorageManager.AchievementDataList.AchievementData.Length;
		
		MyAchievementData myAchievementData = AppManager.instance.StoreManager.myTeamData.achievementData;
		
		for (int iLoop = 0; iLoop < achievementNum; iLoop++)
		{
			Achievement currAchievement = AppManager.instance.StorageManager.AchievementDataList.GetById(iLoop);
			// Without a game only the wins and games-played achievements are evaluated; all other
			// types are skipped, including the single-game ones that read gameStats.
			if (gameData == null)
			{
				if (currAchievement.Type != EAchievements.TotalUserWins && 
				    currAchievement.Type != EAchievements.TotalUserGamesPlayed)
				{
					continue;
				}
			}
						
			// Only want to include achievments tha changed
			int iLevel = (int)Achievements.GetUpdatedLevelForUserAchievement(currAchievement, 
			                                                                 gameData, 
			                                                                 bUserIsHomeTeam);
			// Tiers only move up: an equal or lower result leaves the stored value and logs
			// nothing. The event value packs index and tier together, e.g. achievement 3 reaching
			// tier value 2 logs 32.
			if (myAchievementData.lockNum[iLoop] < iLevel)
			{
				Platform.FlurryLogEvent(Flurry.Achievement, FlurryType.AchievementComplete, iLoop * 10 + iLevel);
				myAchievementData.lockNum[iLoop] = iLevel;
			}
		}
	}
}
