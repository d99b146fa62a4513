/*
 * Resolves each at-bat of the baseball game. It rolls what kind of at-bat to expect, grades bat
 * contact, chooses an EHitResult, shapes the ball's flight from that result, and applies the
 * outcome to the scoreboard, pitcher fatigue and stats. The shared hitResult field carries the
 * outcome from DetermineHitResult, DetermineBuntResult, the steal, pickoff and extra-base rolls
 * and the Force methods through to DetermineHitBallPhysicsFromHitResultThenLaunchBall, the banner
 * text and UpdateGameStatusAtEndOfPlay. ComputeAndSetAtBatExpectedStyle stores atBatExpectedStyle
 * and, through the strikeout roll, the cached contact chances that DetermineHitResult scales
 * later, so it has to run for the current matchup first. DetrmineContactType likewise sets
 * contactType and the pull and side flags that DetermineHitResult reads. The fielder arrays are
 * filled by InitAngleAndDistanceFromHomeToFielder and read by every launch helper when it picks a
 * fielder and checks whether he can reach the ball.
 */
using UnityEngine;

public class BaseballSim : MonoInstance<BaseballSim>
{
	public bool bAllowCameraToRotate = true;
	public bool bAllowCameraToPullBackFartherThanNormalOnWideRotate = true;
	private int testNum;

	/// <summary>
	/// Three-way result of the walk and strikeout rolls. Yes means the roll landed under the event
	/// chance, AlmostButNo means it landed between that chance and a wider near-miss threshold, and
	/// No covers everything else.
	/// </summary>
	public enum YesNoAlmostButNo
	{
		Yes,
		No,
		AlmostButNo
	}

	/// <summary>
	/// GetPitcherFatigueForTeamsCurrentPitcher casts the index of the first vitality-ratio
	/// threshold it passes straight to this enum. The members must therefore stay in this order
	/// starting at 0, with Dying as the fallback after the last threshold.
	/// </summary>
	public enum EPitcherFatigue
	{
		Strong = 0,
		Tiring,
		Fading,
		Exhausted,        
		Dying,
	}

	/// <summary>
	/// Walk chance at control 50 before upgrades. Each control point away from 50 moves it by the
	/// next constant in the opposite direction. With an average hitter, control 70 gives 0.078 - 20
	/// × 0.001 ≈ 0.058, and control 25 (dropped to 15 as a poor rating) gives 0.113.
	/// </summary>
	public const float WALK_PERCENTAGE_MEDIAN = 0.078f;
	public const float WALK_PERCENTAGE_CONTROL_RATING_POINT_OFFSET = 0.0009999999f;
	/// <summary>
	/// Added once per pitch-calling level; because it is negative, each level lowers the walk
	/// chance by 0.002.
	/// </summary>
	public const float WALK_CHANCE_DECREASE_PER_CATCHER_PITCH_CALLING = -0.002f;

	/// <summary>
	/// Strikeout share of non-hit outcomes at arm rating 50. Each arm point above 50 adds 0.004,
	/// and each pitch-calling level adds 0.008.
	/// </summary>
	public const float STRIKEOUT_PERCENTAGE_PER_OUT_MEDIAN = 0.270f;
	public const float STRIKEOUT_PERCENTAGE_PER_OUR_SPEED_RATING_POINT_OFFSET = 0.0039999997f;
	public const float STRIKEOUT_CHANCE_INCREASE_PER_CATCHER_PITCH_CALLING = 0.008f;

	/// <summary>
	/// Base average used for both the batter side and the pitcher side of
	/// ComputeHitChanceGivenPitcherBatter, which subtracts it once at the end so it is counted only
	/// once. Each hitting or stuff point away from 50 is worth 0.0016.
	/// </summary>
	public const float BATTING_AVERAGE_MEDIAN = 0.255f;
	public const float BATTING_AVERAGE_HITTING_RATING_POINT_OFFSET = 0.0016000001f;
	public const float BATTING_AVERAGE_HITTING_COACH_UPGRADE_INCREASE = 0.003f;	
	public const float BATTING_AVERAGE_PITCHING_COACH_UPGRADE_DECREASE = -0.003f;

	/// <summary>
	/// Handedness shifts. The batter-side four are added when a right or left hitter faces the
	/// opposite or the same hand. The pitcher-side four are added to the against-pitching average
	/// by the pitcher's hand and whether the batter matches it.
	/// </summary>
	public const float BATTING_AVERAGE_HANDEDNESS_ADVANTAGE_RIGHT_HANDED_HITTER = 0.02f;
	public const float BATTING_AVERAGE_HANDEDNESS_ADVANTAGE_LEFT_HANDED_HITTER = 0.01f;
	public const float BATTING_AVERAGE_HANDEDNESS_DISADVANTAGE_RIGHT_HANDED_HITTER = -0.01f;
	public const float BATTING_AVERAGE_HANDEDNESS_DISADVANTAGE_LEFT_HANDED_HITTER = -0.02f;
	public const float BATTING_AVERAGE_AGAINST_HANDEDNESS_ADVANTAGE_RIGHT_HANDED_PITCHER = -0.015f;
	public const float BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_RIGHT_HANDED_PITCHER = 0.015f;
	public const float BATTING_AVERAGE_AGAINST_HANDEDNESS_ADVANTAGE_LEFT_HANDED_PITCHER = -0.021f;
	public const float BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_LEFT_HANDED_PITCHER = 0.009f;	

	public const float WEAK_CONTACT_HIT_CHANCE_MODIFIER = 0.5f;
	public const float BATTER_BEATS_OUT_BUNT_MEDIAN_CHANCE = 0.000f;
	public const float BATTER_BEATS_OUT_BUNT_OFFSET_PER_GOOD_SPEED_RATING_POINT = 0.05f;

	/// <summary>
	/// Thresholds compared with the innings the user has played. Below BEGINNER_NUM walks and
	/// strikeouts are switched off. Below each higher threshold their odds are scaled down while
	/// good-contact hit odds are scaled up.
	/// </summary>
	public const int BEGINNER_NUM = 3;
	public const int ADVANCED_NUM = 6;
	public const int EXPERT_NUM = 9;

	/// <summary>
	/// Per-fielder start position, angle in degrees from +x, and distance from the origin, indexed
	/// 0-8 and filled by InitAngleAndDistanceFromHomeToFielder. The search helpers treat index 0 as
	/// the pitcher, 1 as the catcher, 2-5 as infielders and 6-8 as outfielders.
	/// </summary>
	private Vector3[] av3InitialLocationOfFielders = new Vector3[9]; 
	private float[] afAngleFromHomeToFielders = new float[9]; 
	private float[] afDistanceFromHomeToFielders = new float[9]; 

// PUBLIC MEMBERS

	public bool bBallHitToRightSide;
	/// <summary>
	/// bBallPulled and the right-side flag declared above are rewritten by every
	/// DetrmineContactType call. DetermineHitResult reads them when weighting extra-base hits,
	/// singles and ground-out types.
	/// </summary>
	public bool bBallPulled;
	/// <summary>
	/// Set true by the popout and bunt-popout physics helpers; nothing here sets it back to false.
	/// </summary>
	public bool bBallPopOut;

	/// <summary>
	/// Throw accuracy value, passed through Utils.GetHitBallOffset into the ThrowBall-style
	/// contact, swing and hit chances.
	/// </summary>
	public float fThrowOffset;
	
	public enum EAtBatExpectedStyle
	{
		Walk,
		Strikeout,
		AlmostWalk,
		AlmostStrikeout,
		Normal
	};

	/// <summary>
	/// Contact grades produced by DetrmineContactType. None and FoulTip mean the ball is not put in
	/// play. WeakPopFly and WeakGrounder fix the fly-or-grounder choice in DetermineHitResult.
	/// </summary>
	public enum EContactType
	{
		GoodContact = 0,
		WeakContact = 1,
		WeakPopFly = 2,
		WeakGrounder = 3,
		FoulTip = 4,
		None = 5,
	};

	/// <summary>
	/// Second line of the result banner. UpdateGameStatusAtEndOfPlay chooses it and
	/// DetermineHitResultStringToShow appends it; it is cleared to None at the start of each
	/// end-of-play update.
	/// </summary>
	public enum ESpecialPostPlayInfoToShow
	{
		None = 0,
		GrandSlam,
		ThreeRunsScore,
		TwoRunsScore,
		OneRunScores,
		OneRunScoresOnSacFly,
		RunnerToSecond,
		RunnerToThird,
		AllRunnersAdvance,
		BasesLoaded,
		DoublePlay,
		DoublePlayButRunComesHome,
		FieldersChoiceOutAtSecond,
		FieldersChoiceOutAtSecondButRunComesHome,
		SafeOnSteal,
		OutOnSteal,
	};

	/// <summary>
	/// The numeric values are neither contiguous nor ordered by meaning. The code only compares and
	/// switches on member names, and None (-1) marks that no outcome has been chosen yet.
	/// </summary>
	public enum EHitResult
	{
		HomeRun = 0,
		Double = 4,
		Single = 7,
		ErrorOneBaseOnFlyBall = 21,
		ErrorOneBaseOnGrounderField = 23,

		Popout = 9,
		Lineout = 11,
		FlyOutRunnerOnThirdTags = 14,
		FlyOut = 15,		
		GroundOutPossibleDP = 17,
		GroundOutPossibleFieldersChoice = 18,
		GroundOutRunnersAdvance = 19,

		Foul = 27,
		FoulBunt = 33,

		None = -1,		

		// Special result used internally by the sim for a runner at 1st or 2nd if the batter ends up putting it in play
		// Only used by non Hit Ball game styles and only used internal to BaseballSim's decision making. 
		// Never seen by the user.
		SafeGoingForExtraBase = 28,
		OutGoingForExtraBase = 29,

		Strikeout = 26,
		Walk = 25,
		BuntPopout = 32,
		SafeOnSteal = 30,
		OutOnSteal = 31,
		SingleOnBunt = 34,
		InfieldSingle = 35,
		SacrificeBuntRunnersAdvance = 36,
		InfieldInGrounderLeadRunnerOut = 38,
		SafeOnPickoff = 39,
		OutOnPickoff = 40,
		WildPitch = 41,
		PassedBall = 42,
		HitByPitch = 43,
		InfieldSingleInHole = 44,
	};

	// PRIVATE MEMBERS

	private float fCurrentOutChanceIfContact;
	/// <summary>
	/// Cached by ComputeIfANonWalkAtBatShouldBeAStrikeout: the out chance on contact and the hit
	/// chance given the ball is in play. DetermineHitResult scales the hit chance, so both keep the
	/// last computed matchup until that roll runs again.
	/// </summary>
	private float fCurrentHitChanceIfContact;

	public EContactType contactType = EContactType.GoodContact; 	// {Pitcher vs. Batter} on initial combat before type of contact is decided in the rounds of rock paper scissors
	/// <summary>
	/// Launch angle in degrees after every adjustment, with 0 along +x and 90 along +z.
	/// DoLaunchBall builds the flight from this field, and the landing-override and extra-base
	/// checks read it after launch.
	/// </summary>
	public float fFinalHitAngleUsed = 0.0f;

	/// <summary>
	/// Outcome of the current play, shared by every decision, physics, display and scoreboard
	/// method. Reset and ResetHitResult set it to None.
	/// </summary>
	public EHitResult hitResult;

	public TargetBox targetBox; // The target box where the batter hit the ball when swinging, if he did

	/// <summary>
	/// Expected shape of the at-bat, written by ComputeAndSetAtBatExpectedStyle. A Strikeout value
	/// makes DetermineHitResult turn any contact into an out, and Walk enables the hit-by-pitch
	/// roll.
	/// </summary>
	public EAtBatExpectedStyle atBatExpectedStyle;

	public ESpecialPostPlayInfoToShow specialPostPlayInfoToShow;

	/// <summary>
	/// Copy of hitResult taken just before DetermineIfRunnerMakesExtraBaseSafely overwrites it, so
	/// the stats update can still tell that the extra base followed a fly out.
	/// </summary>
	private EHitResult hitResultBeforeRunnerMostRecentlyTriedForExtraBase;
	/// <summary>
	/// Planar hit angle that DoLaunchBall derives from the actual end point, folded back into a
	/// full circle from the signs of x and z.
	/// </summary>
	public float fCameraRelativeHitAngle;

	// Nested Class
	private class LaunchBallParams
	{
		/// <summary>
		/// Working set passed through the physics helpers. Each helper rewrites angle, height,
		/// distance and flight time, and DoLaunchBall divides distance by fTime to get the ball's
		/// speed.
		/// </summary>
		public Vector3 v3BallStartPos;

		public EHitResult hitResultToUse;
		public float fHitAngle;
		public float fHeight;
		public float fDistance;
		public float fTime;
	}
	
	/// <summary>
	/// Rolls once to decide whether the at-bat is a walk. Control is reduced for fatigue, stretched
	/// at both ends, then shifted by the batter's hitting rating, and each point under 50 adds
	/// 0.001 to the 0.078 base. A second threshold built from that chance marks the near-walk band.
	/// Example: control 40 against a 50 hitter gives 0.088, and the band doubles to 0.176, so rolls
	/// from 0.088 to 0.176 return AlmostButNo.
	/// </summary>
	public YesNoAlmostButNo ComputeIfAtBatShouldBeAWalk(PlayerData pitcher, PlayerData batter, int iUserInningsPlayed)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		float fBaseChance = WALK_PERCENTAGE_MEDIAN;
	
		int iControlRating = pitcher.ControlRating;
		iControlRating = GetModifiedControlRatingDueToCurrentPitcherFatigue( iControlRating );
		// Control above 90 counts double past 90, so 95 becomes 100.
		if ( iControlRating > 90 ) 
		{
			iControlRating += (iControlRating - 90);
		}
		// Ratings from 1 to 29 lose a further 10; a rating of 0 is left alone.
		if (iControlRating < 30 && iControlRating > 0)
		{
			iControlRating -= 10;
		}

		int iHittingRating = batter.HittingRating;
		// HitBall style adds the equipped bat's hit bonus to the batter.
		if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.HitBall )
		{
			iHittingRating += GetBatHit();
		}

		// Hitters rated 60 or more cut effective control by 20, which raises the walk chance by
		// 0.02. Weaker hitters raise effective control: 21-39 by 10, 11-20 by 20, 10 or less by
		// 30. Hitters rated 40-59 leave it unchanged.
		if ( iHittingRating >= 60 )
		{
			iControlRating -= 20;
		}
		else if ( iHittingRating < 40 )
		{
			if ( iHittingRating > 20 )
			{
				iControlRating += 10;
			} 
			else if ( iHittingRating > 10 )
			{
				iControlRating += 20;
			} 
			else
			{
				iControlRating += 30;
			} 
		}

		// Control above 50 gives a negative offset; control 80 subtracts 0.03 for a 0.048 chance.
		// Very high effective control can push the chance below 0, which means the roll can never
		// be under it.
		float fControlRatingOffset = (50 - iControlRating) * WALK_PERCENTAGE_CONTROL_RATING_POINT_OFFSET;
		fBaseChance += fControlRatingOffset;

		TeamData teamData;
		// In the top half the home team is fielding, so in both halves the pitch-calling upgrade
		// comes from the defensive side.
		if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
		{
			teamData = gameData.HomeTeam;
		}
		else
		{
			teamData = gameData.VisitingTeam;
		}

		int iUpgradeLevel = teamData.RosterData.GetUpgradeLevel(EUpgradeCategory.PitchCalling);
		if ( iUpgradeLevel > 0 )
		{
			fBaseChance += iUpgradeLevel * WALK_CHANCE_DECREASE_PER_CATCHER_PITCH_CALLING;
		}

		float fWalkRand = UnityEngine.Random.Range(0.0f, 1.0f);
		// fWalkAndWildPitchRand is a threshold, not a roll. Above 50 control it shrinks to half (a
		// quarter above 70), which falls below the walk chance and leaves no near-walk band. Below
		// 50 it doubles, and for control 1-29 it grows to three times the walk chance.
		float fWalkAndWildPitchRand = fBaseChance * 1.0f;
		if ( iControlRating > 50 )
		{
			fWalkAndWildPitchRand *= 0.5f;
			if ( iControlRating > 70 )
			{
				fWalkAndWildPitchRand *= 0.5f;
			}
		}
		else if ( iControlRating < 50 )
		{
			fWalkAndWildPitchRand += fWalkAndWildPitchRand;
			if (iControlRating < 30 && iControlRating > 0)
			{
				fWalkAndWildPitchRand += fWalkAndWildPitchRand * 0.5f;
			}
		}

		// For new players: under 3 innings played there are no walks or near-walks, and under 6
		// both thresholds are cut to a third.
		if ( iUserInningsPlayed < BEGINNER_NUM )
		{
			fBaseChance = 0.0f;		
			fWalkAndWildPitchRand = 0.0f;		
		}
		else if ( iUserInningsPlayed < ADVANCED_NUM )
		{
			fBaseChance *= 0.33f;	
			fWalkAndWildPitchRand *= 0.33f;	
		}

		// One roll serves both checks. Below the walk chance is a walk; between it and the
		// threshold is a near-walk.
		if ( fWalkRand < fBaseChance )
		{
			return YesNoAlmostButNo.Yes;
		}
		else if ( fWalkRand < fWalkAndWildPitchRand )
		{
			return YesNoAlmostButNo.AlmostButNo;
		}
		else
		{
			return YesNoAlmostButNo.No;
		}
	}

	/// <summary>
	/// Returns the hit bonus of the bat equipped in the user's store data, looked up by its id in
	/// the stored bat table. GetBatPower below does the same for power.
	/// </summary>
	public int GetBatHit()
	{
		int id = AppManager.instance.StoreManager.myTeamData.bat;
		return AppManager.instance.StorageManager.BatDataList.GetHit(id);
	}

	public int GetBatPower()
	{
		int id = AppManager.instance.StoreManager.myTeamData.bat;
		return AppManager.instance.StorageManager.BatDataList.GetPower(id);
	}

	/// <summary>
	/// Returns the matchup's batting average as a batter-side average plus a pitcher-side average
	/// minus one median. The hitting-minus-fatigued-stuff edge is first reshaped by the score
	/// margin and added to hitting. Example: hitting 60 against stuff 50 in a tie, right batter vs
	/// left pitcher, no upgrades. The edge of 10 grows to 12, and hitting 72 gives 0.255 + 22 ×
	/// 0.0016 + 0.02 = 0.3102. The pitcher side is 0.255 + 0.009 = 0.264, and the result is 0.3192.
	/// </summary>
	public float ComputeHitChanceGivenPitcherBatter(PlayerData pitcher, PlayerData batter)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		TeamData battingTeam;
		TeamData fieldingTeam;
		if ( (int)gameData.Scoreboard.InningHalf == (int)(EInningHalf.Top) )
		{
			battingTeam = gameData.VisitingTeam;
			fieldingTeam = gameData.HomeTeam;
		}
		else
		{
			battingTeam = gameData.HomeTeam;
			fieldingTeam = gameData.VisitingTeam;
		}
	
		int iHittingRating = batter.HittingRating;
		if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.HitBall )
		{
			iHittingRating += GetBatHit();
		}

		int iStuffRating = pitcher.StuffRating;
		iStuffRating = GetModifiedStuffRatingDueToCurrentPitcherFatigue( iStuffRating );

		// Positive when the batter's hitting exceeds the pitcher's stuff after fatigue.
		int iPowerBeforeScoreMargin = iHittingRating - iStuffRating;

		// Run difference from the batting team's side: positive when leading, negative when
		// trailing.
		int iPowerPoints;
		if ( (int) gameData.Scoreboard.InningHalf == (int)EInningHalf.Top ) 
		{
			iPowerPoints = gameData.Scoreboard.VisitingTeamScore - gameData.Scoreboard.HomeTeamScore;
		}
		else
		{
			iPowerPoints = gameData.Scoreboard.HomeTeamScore - gameData.Scoreboard.VisitingTeamScore;
		}

		// A better hitter whose team leads by at most 1 or trails by up to 3 gets the edge raised
		// by a quarter. This uses integer division, so 10 becomes 12 and 3 stays 3.
		if ( iPowerBeforeScoreMargin > 0 && iPowerPoints < 2 && iPowerPoints > -4 )
		{
			iPowerBeforeScoreMargin += iPowerBeforeScoreMargin / 4;
		}
		else if (iPowerPoints < 4 && iPowerPoints > -4 )
		{
			// Remaining close-game cases, including leads of 2 or 3. An edge over 30 is cut to 10.
			// A worse hitter (edge below -30, or any negative edge with hitting above 3) gets -10,
			// relaxed to 0 when hitting is over 30 and the deficit is at most 30.
			if ( iPowerBeforeScoreMargin > 30 )
			{
				iPowerBeforeScoreMargin = 10;
			}
			else if ( iPowerBeforeScoreMargin < -30 || (iPowerBeforeScoreMargin < 0 && iHittingRating > 3) )
			{
				iPowerBeforeScoreMargin = -10;
				if ( iHittingRating > 30 && iStuffRating <= iHittingRating + 30 )
				{
					iPowerBeforeScoreMargin = 0;
				}
			}
			else if ( iHittingRating + iPowerBeforeScoreMargin - iStuffRating > 30 )
			{
				iPowerBeforeScoreMargin = 30 + iStuffRating - iHittingRating;
			}
			else if ( iHittingRating + iPowerBeforeScoreMargin - iStuffRating < -30 )
			{
				iPowerBeforeScoreMargin = -30 + iStuffRating - iHittingRating;		
			}
		}
		else
		{
			// Any lead or deficit of 4 or more runs removes the adjustment.
			iPowerBeforeScoreMargin = 0;
		}

		// The adjusted edge stacks onto the raw hitting rating, so a 10-point edge can raise
		// hitting by up to 12, and a -10 edge lowers it by 10.
		iHittingRating += iPowerBeforeScoreMargin;

		// Each hitting point over 50 adds 0.0016; hitting 80 gives 0.255 + 0.048 = 0.303.
		float fBattingAverage =  BATTING_AVERAGE_MEDIAN + (iHittingRating - 50) * BATTING_AVERAGE_HITTING_RATING_POINT_OFFSET;

		// Opposite-hand matchups add 0.02 for right-handed hitters and 0.01 for left-handed
		// hitters; same-hand matchups subtract 0.01 and 0.02. A batter marked Both gets no shift
		// here.
		if ( batter.Handedness == EHandedness.Right )
		{
			if ( pitcher.Handedness == EHandedness.Left )
			{
				fBattingAverage += BATTING_AVERAGE_HANDEDNESS_ADVANTAGE_RIGHT_HANDED_HITTER;
			}
			else
			{
				fBattingAverage += BATTING_AVERAGE_HANDEDNESS_DISADVANTAGE_RIGHT_HANDED_HITTER;
			}
		}
		else if ( batter.Handedness == EHandedness.Left )
		{
			if ( pitcher.Handedness == EHandedness.Right )
			{
				fBattingAverage += BATTING_AVERAGE_HANDEDNESS_ADVANTAGE_LEFT_HANDED_HITTER;
			}
			else
			{
				fBattingAverage += BATTING_AVERAGE_HANDEDNESS_DISADVANTAGE_LEFT_HANDED_HITTER;
			}
		}

		// Each hitting-coach level of the batting team adds 0.003.
		int iUpgradeLevel = battingTeam.RosterData.GetUpgradeLevel(EUpgradeCategory.HittingCoach);
		if ( iUpgradeLevel > 0 )
		{
			fBattingAverage += BATTING_AVERAGE_HITTING_COACH_UPGRADE_INCREASE * iUpgradeLevel;
		}

		// The pitcher side mirrors the batter side, so stuff 70 lowers it by 0.032 to 0.223.
		float fBattingAverageAgainstPitching = BATTING_AVERAGE_MEDIAN + (50 - iStuffRating) * BATTING_AVERAGE_HITTING_RATING_POINT_OFFSET;

		// Same-hand matchups lower this average (by 0.015 for right-handers, 0.021 for
		// left-handers), and opposite-hand ones raise it (by 0.015 and 0.009).
		if ( pitcher.Handedness == EHandedness.Right )
		{
			if ( batter.Handedness == EHandedness.Right )
			{
				fBattingAverageAgainstPitching += BATTING_AVERAGE_AGAINST_HANDEDNESS_ADVANTAGE_RIGHT_HANDED_PITCHER;
			}
			else
			{
				fBattingAverageAgainstPitching += BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_RIGHT_HANDED_PITCHER;
			}
		}
		else if ( pitcher.Handedness == EHandedness.Left )
		{
			if ( batter.Handedness == EHandedness.Left )
			{
				fBattingAverageAgainstPitching += BATTING_AVERAGE_AGAINST_HANDEDNESS_ADVANTAGE_LEFT_HANDED_PITCHER;
			}
			else
			{
				fBattingAverageAgainstPitching += BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_LEFT_HANDED_PITCHER;
			}
		}

		// Each pitching-coach level of the fielding team subtracts 0.003.
		iUpgradeLevel = fieldingTeam.RosterData.GetUpgradeLevel(EUpgradeCategory.PitchingCoach);
		if ( iUpgradeLevel > 0 )
		{
			fBattingAverageAgainstPitching += BATTING_AVERAGE_PITCHING_COACH_UPGRADE_DECREASE * iUpgradeLevel;
		}

		// Subtracting one median leaves a single base plus both sides' offsets. Nothing clamps the
		// result, so strong matchups can exceed 0.5 and weak ones can fall toward or below 0.
		return fBattingAverage + fBattingAverageAgainstPitching - BATTING_AVERAGE_MEDIAN;
	}
	
	/// <summary>
	/// Rolls the strikeout check for an at-bat that was not a walk. On every call it also caches
	/// the out-on-contact and hit-given-contact chances that DetermineHitResult scales, so it must
	/// run for the current matchup before contact is resolved. Returns Yes for a strikeout,
	/// AlmostButNo for a roll in the near-strikeout band, and No otherwise.
	/// </summary>
	public YesNoAlmostButNo ComputeIfANonWalkAtBatShouldBeAStrikeout(PlayerData pitcher, PlayerData batter, int iUserInningsPlayed)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		// Despite its name this holds the chance of no hit, 1 minus the batting average; a .320
		// matchup gives 0.68.
		float fHitChance = 1f - ComputeHitChanceGivenPitcherBatter ( pitcher, batter );

		float fStrikeoutChance = STRIKEOUT_PERCENTAGE_PER_OUT_MEDIAN;

		int iArmRating = pitcher.ArmRating;
		iArmRating = GetModifiedArmRatingDueToCurrentPitcherFatigue (iArmRating);
		// Arm above 90 counts double beyond 90.
		if ( iArmRating > 90 )
		{
			iArmRating += (iArmRating - 90);
		}

		// Each arm point above 50 adds 0.004; arm 70 adds 0.08 on top of the 0.27 base.
		float fArmRatingOffset = (iArmRating - 50) * STRIKEOUT_PERCENTAGE_PER_OUR_SPEED_RATING_POINT_OFFSET;

		TeamData teamData;
		// Pitch calling comes from the fielding team and adds 0.008 per level to the strikeout
		// rate.
		if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
		{
			teamData = gameData.HomeTeam;
		}
		else
		{
			teamData = gameData.VisitingTeam;
		}

		int iUpgradeLevel = teamData.RosterData.GetUpgradeLevel(EUpgradeCategory.PitchCalling);
		if ( iUpgradeLevel > 0 )
		{
			fArmRatingOffset += iUpgradeLevel * STRIKEOUT_CHANCE_INCREASE_PER_CATCHER_PITCH_CALLING;
		}

		fStrikeoutChance += fArmRatingOffset;

		// The strikeout chance is the non-hit share times the strikeout rate, and the rest of the
		// non-hit share is outs on contact. Example: 0.68 × 0.35 = 0.238 strikeouts and 0.442 outs
		// on contact.
		float fNotHitChance = fHitChance * fStrikeoutChance;
		fCurrentOutChanceIfContact = fHitChance - fNotHitChance;

		// Reverse and divide the two figures below to get proper hit chances if this is a non-walk at-bat
		float fNonHitChance = 1.0f - fHitChance;
		// With the .320 example this is 0.32 / (0.32 + 0.442) ≈ 0.42, the hit chance once the ball
		// is in play.
		fCurrentHitChanceIfContact = fNonHitChance / ( fNonHitChance + fCurrentOutChanceIfContact );

		float fOutRand = UnityEngine.Random.Range ( 0.0f, 1.0f );
		// Near-strikeout threshold: a third of the strikeout chance, plus a quarter for arm above
		// 60 and another quarter above 80. Arm under 40 halves it, and arm under 10 takes a
		// further quarter off.
		float fWildPitchRand = fNotHitChance * 0.33f;
		
		if ( iArmRating > 60 )
		{
			fWildPitchRand += ( fNotHitChance * 0.25f );
			if ( iArmRating > 80 )
			{
				fWildPitchRand += ( fNotHitChance * 0.25f );
			}
		}
		else if ( iArmRating < 40 )
		{
			fWildPitchRand *= 0.5f;
			if ( iArmRating < 10 )
			{
				fWildPitchRand *= 0.75f;
			}
		}

		// Under 3 user innings strikeouts are off. Under 6 they drop to a quarter and under 9 to
		// half, and in both of those tiers the near-strikeout threshold is zero.
		if ( iUserInningsPlayed < BEGINNER_NUM )
		{
			fNotHitChance = 0.0f;
			fWildPitchRand = 0.0f;			
		}
		else if ( iUserInningsPlayed < ADVANCED_NUM )
		{
			fNotHitChance *= 0.25f;
			fWildPitchRand = 0.0f;	
		}
		else if ( iUserInningsPlayed < EXPERT_NUM )
		{
			fNotHitChance *= 0.5f;	
			fWildPitchRand = 0.0f;	
		}

		// One roll is checked against both thresholds, strikeout first.
		if ( fOutRand < fNotHitChance ) 
		{
			return YesNoAlmostButNo.Yes;
		}
		else if ( fOutRand < fWildPitchRand )
		{
			return YesNoAlmostButNo.AlmostButNo;
		}
		else
		{
			return YesNoAlmostButNo.No;
		}
	}

	/// <summary>
	/// Combines the two rolls into atBatExpectedStyle with priority walk, strikeout, near-walk,
	/// near-strikeout, normal. When the walk roll returns Yes the strikeout roll is never made, so
	/// the cached contact chances keep their previous values. Ends by clearing hitResult to None
	/// for the new at-bat.
	/// </summary>
	public void ComputeAndSetAtBatExpectedStyle(PlayerData pitcher, PlayerData batter, int iUserInningsPlayed)
	{	
		YesNoAlmostButNo pitchWantsAWalk = ComputeIfAtBatShouldBeAWalk(pitcher, batter, iUserInningsPlayed);
		if ( pitchWantsAWalk == YesNoAlmostButNo.Yes )
		{
			atBatExpectedStyle = EAtBatExpectedStyle.Walk;
		}
		else
		{
			YesNoAlmostButNo pitchWantsAStrikeout = ComputeIfANonWalkAtBatShouldBeAStrikeout(pitcher, batter, iUserInningsPlayed);
			if ( pitchWantsAStrikeout == YesNoAlmostButNo.Yes )
			{
				atBatExpectedStyle = EAtBatExpectedStyle.Strikeout;
			}
			else if ( pitchWantsAWalk == YesNoAlmostButNo.AlmostButNo )
			{
				atBatExpectedStyle = EAtBatExpectedStyle.AlmostWalk;
			}
			else if ( pitchWantsAStrikeout == YesNoAlmostButNo.AlmostButNo )
			{
				atBatExpectedStyle = EAtBatExpectedStyle.AlmostStrikeout;
			}
			else
			{
				atBatExpectedStyle = EAtBatExpectedStyle.Normal;
			}
		}

		Debug.Log(atBatExpectedStyle);

		ResetHitResult();
	}

	/// <summary>
	/// Adjusts a pitch type's table speed by arm rating on a scale centred on 5, weighted by pitch
	/// style. Ratings above 9 are capped; lower ones are not floored. Example: a fastball at arm 9
	/// adds 4 × 1.75 × 0.9 = 6.3; at arm 2 it subtracts 4.725.
	/// </summary>
	public float CalculatePitchSpeedForPitchTypeAndArmRating( EPitchType pitchType, int iArmRating )
	{
		if ( iArmRating > 9 ) 
		{
			iArmRating = 9;
		}
		int iArmRatingDifferenceFromMedian = iArmRating - 5;
		// pitchType is cast to an index into TrajectoryManager.pitchData, so its enum order must
		// match that table.
		TrajectoryManager.PitchData pitchData = TrajectoryManager.pitchData[ (int)pitchType ];
		float fBaseSpeed = pitchData.speed;

		float fReactionTimeAdjustment;
		if ( (int)pitchData.pitchStyle == (int)EPitchStyle.Fastball )
		{
			fReactionTimeAdjustment = 1.75f;
		}
		else if ( pitchData.pitchStyle == EPitchStyle.FastMovement )
		{
			fReactionTimeAdjustment = 1.50f;
		}
		else if ( pitchData.pitchStyle == EPitchStyle.SlowMovement )
		{
			fReactionTimeAdjustment = 1.00f;
		}
		else
		{
			fReactionTimeAdjustment = 0.5f;
		}

		float fFinalModifiedPitchSpeed = fBaseSpeed + iArmRatingDifferenceFromMedian * fReactionTimeAdjustment * 0.9f;		
		return fFinalModifiedPitchSpeed;
	}

	/// <summary>
	/// Grades the swing from where it met the target box and returns true only when the ball is put
	/// in play. Each coordinate falls into one of three open bands: isLeft 0.5-1.1, isCenter
	/// 1.1-2.9, isRight 2.9-3.5. It also rewrites bBallPulled and bBallHitToRightSide from the hit
	/// angle, and DetermineHitResult reads all three results.
	/// </summary>
	public bool DetrmineContactType(float horizontalTarget, float verticalTarget, float fHitAngle, PlayerData pitcherData, PlayerData batterData)
	{
		contactType = EContactType.None;

		// Going by the code, this is true for right-handed batters and for switch hitters facing a
		// left-handed pitcher. It decides which horizontal band counts as the left side and which
		// side of 45 degrees counts as pulled.
		bool bIsLeftHandedHit = batterData.Handedness == EHandedness.Right || ( batterData.Handedness == EHandedness.Both && pitcherData.Handedness == EHandedness.Left );
		
		// With the flag set, angles above 45 are pulled; without it, angles below 45 are. Exactly
		// 45 is never pulled.
		if ( fHitAngle > 45 && bIsLeftHandedHit )
		{
			bBallPulled = true;
		}
		else if ( fHitAngle < 45 && !bIsLeftHandedHit )
		{		
			bBallPulled = true;
		}
		else
		{
			bBallPulled = false;
		}
		// Independent of handedness, any angle under 40 sets the right-side flag, which later
		// decides whether a triple band survives.
		if ( fHitAngle < 40.0f ) {
			bBallHitToRightSide = true;
		} else {
			bBallHitToRightSide = false;			
		}

		bool bBallHitToLeft = false;
		bool bBallHitToRight = false;
		// A horizontal value on a band edge (1.1 or 2.9) or outside 0.5-3.5 leaves both side flags
		// false and fails isCenter, so contactType stays None. A vertical value in that situation
		// does the same.
		if ( isLeft( horizontalTarget ) ) 
		{
			if ( bIsLeftHandedHit ) 
			{
				bBallHitToLeft = true;
			}
			else 
			{
				bBallHitToRight = true;
			}
		} else if ( isRight( horizontalTarget ) )
		{
			if ( bIsLeftHandedHit ) 
			{
				bBallHitToRight = true;
			}
			else 
			{
				bBallHitToLeft = true;
			}
		}

		// Middle-height contact. Dead centre is good. A side hit is good only when the pull flag
		// agrees with the side: the left band with a pulled angle is good, while the right band
		// with a pulled angle is weak.
		if ( isCenter( verticalTarget ) )
		{
			if ( isCenter( horizontalTarget ) ) 
			{
				contactType = EContactType.GoodContact;
			} 
			else if ( bBallHitToLeft ) 
			{
				if ( bBallPulled ) 
				{
					contactType = EContactType.GoodContact;
				} 
				else 
				{
					contactType = EContactType.WeakContact;
				}
			} 
			else if ( bBallHitToRight )
			{
				if ( bBallPulled ) 
				{
					contactType = EContactType.WeakContact;
				} 
				else 
				{
					contactType = EContactType.GoodContact;
				}
			}
		}
		else if ( isRight( verticalTarget ) )
		{
			// Contact in the vertical isRight band: centred is a weak pop fly, and off to either
			// side is a foul tip.
			if ( isCenter( horizontalTarget ) ) 
			{
				contactType = EContactType.WeakPopFly;
			}
			else if ( bBallHitToLeft || bBallHitToRight )
			{
				contactType = EContactType.FoulTip;
			}
		}
		else if ( isLeft( verticalTarget ) )
		{
			// Contact in the vertical isLeft band: centred is a weak grounder, and off to either
			// side is a foul tip.
			if ( isCenter( horizontalTarget ) ) 
			{
				contactType = EContactType.WeakGrounder; 
			}
			else if ( bBallHitToLeft || bBallHitToRight )
			{
				contactType = EContactType.FoulTip;
			}
		}

		if ( contactType == EContactType.None || contactType == EContactType.FoulTip ) 
		{
			return false; 	// Contact wasn't good enough, no hit
		}
		else
		{
			return true;
		}
	}	

	/// <summary>
	/// The three band tests use open intervals, so 1.1 and 2.9 themselves belong to no band.
	/// </summary>
	bool isLeft( float x )
	{
		if ( x > 0.5f && x < 1.1f )
		{
			return true;
		}
		return false;
	}

	bool isCenter( float x )
	{
		if ( x > 1.1f && x < 2.9f )
		{
			return true;
		}
		return false;
	}

	bool isRight( float x )
	{
		if ( x > 2.9f && x < 3.5f )
		{
			return true;
		}
		return false;
	}	

	/// <summary>
	/// Allows an infield single in the hole only with a straightaway infield, nobody on base, and
	/// speed over 30. The angle must be strictly between 62 and 82, widened to 57-87 for speed over
	/// 60. Example: speed 65 at 85 degrees qualifies; speed 50 at 85 does not.
	/// </summary>
	public bool IsCurrentHitAngleAndBatterEligibleForAnInfieldHitInHole(PlayerData batterData, float fHitAngle)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		bool bRetVal = false;
		int iSpeedRating = batterData.SpeedRating;

		if ( MonoInstance<FieldingManager>.instance.defenseTypeInfield != FieldingManager.DefenseType.Straightaway )
		{
			return false;
		}

		if ( gameData.ManOnBase(1) || gameData.ManOnBase(2) || gameData.ManOnBase(3) )
		{
			return false;
		}

		if ( iSpeedRating > 30 )
		{
			if ( iSpeedRating > 60 )
			{
				if ( fHitAngle > 62.0f - 5 && fHitAngle < 82.0f + 5 )
				{
					return true;
				}
			}

			if ( fHitAngle > 62.0f && fHitAngle < 82.0f )
			{
				bRetVal = true;
			}
		}
		
		return bRetVal;
	}

	/// <summary>
	/// Allows an infield single unless the infield is drawn in or a runner is on second or third; a
	/// runner on first alone is allowed. Speed must be over 70, or over 50 when the batter bats
	/// left or the pitcher throws right. The angle must be strictly between 60 and 89.
	/// </summary>
	public bool IsCurrentHitAngleAndBatterEligibleForAnInfieldHit(PlayerData pitcherData, PlayerData batterData, float fHitAngle)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		bool bRetVal = false;
		int iSpeedRating = batterData.SpeedRating;

		if ( MonoInstance<FieldingManager>.instance.defenseTypeInfield == FieldingManager.DefenseType.InfieldIn )
		{
			return false;
		}
		
		if ( gameData.ManOnBase(2) || gameData.ManOnBase(3) )
		{
			return false;
		}

		// Despite the name, this is true when the batter is left-handed or the pitcher is
		// right-handed.
		bool bBatterRightHandedAndFacingLeftHandedPitcher = batterData.Handedness == EHandedness.Left || pitcherData.Handedness == EHandedness.Right;

		if ( iSpeedRating > 70 || (iSpeedRating > 50 && bBatterRightHandedAndFacingLeftHandedPitcher) )
		{
			if ( fHitAngle > 60.0f && fHitAngle < 89.0f )
			{
				bRetVal = true;
			}
		}
		
		return bRetVal;
	}	

	/// <summary>
	/// Stretches power at both ends: 61-70 gain 20, 71-80 gain 30, 81-90 gain 40, and over 90 gain
	/// 50. Then values of 30 or less lose 10, 20 or less lose 20, and 10 or less lose 30. Boosted
	/// values are already over 80, so only inputs of 30 or less are cut. Examples: 85 → 125, 25 →
	/// 15, 5 → -25.
	/// </summary>
	public int GetPowerRatingInHitResult(int powerRating)
	{
		if ( powerRating > 90 )
		{
			powerRating += 50;
		}
		else if ( powerRating > 80 )
		{
			powerRating += 40;
		}
		else if ( powerRating > 70 )
		{
			powerRating += 30;
		}
		else if ( powerRating > 60 )
		{
			powerRating += 20;
		}

		if ( powerRating <= 10 )
		{
			powerRating -= 30;
		}
		else if ( powerRating <= 20 )
		{
			powerRating -= 20;
		}
		else if ( powerRating <= 30 )
		{
			powerRating -= 10;
		}

		return powerRating;
	}

	/// <summary>
	/// Looks up the batter in the batting team's next batting slot from stored player data and
	/// reports whether his speed is under 60.
	/// </summary>
	public bool DoesCurrentBatterHaveAverageOrWorseSpeed()
	{
		GameData gameData = AppManager.instance.ActiveGame;

		int iSpeedRating;
		PlayerData batterData;

		if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
		{
			int iBatterSlot = gameData.VisitingTeam.NextBatterSlot;
			batterData = AppManager.instance.StorageManager.BatterDataList.getByID( gameData.VisitingTeam.BattingOrder[ iBatterSlot ] );
		}
		else
		{
			int iBatterSlot = gameData.HomeTeam.NextBatterSlot;
			batterData = AppManager.instance.StorageManager.BatterDataList.getByID( gameData.HomeTeam.BattingOrder[ iBatterSlot ] );
		}

		iSpeedRating = batterData.SpeedRating;

		if ( iSpeedRating < 60 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Picks the final EHitResult for a ball put in play and stores it in hitResult. Tutorials
	/// force scripted results, bunts go to DetermineBuntResult, and an expected strikeout style
	/// turns any contact into an out. Otherwise one roll against a hit chance scaled from the
	/// cached fCurrentHitChanceIfContact splits hits from outs. Hits then split into home run,
	/// double and singles, and outs into errors, ground outs and fly outs. Later passes reshape the
	/// result for empty bases, a drawn-in infield, runners in scoring position and a running steal.
	/// </summary>
	public void DetermineHitResult(PlayerData pitcherData, PlayerData batterData, float fHitAngle, int iUserInningsPlayed)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		// HitBall-style tutorials script the first pitch as a double and the second as a fly out;
		// any other pitch count leaves hitResult unchanged. Other tutorial styles always fly out.
		if ( AppManager.instance.isTutorials )
		{
			if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.HitBall)
			{
				if ( gameData.PitchingTeam.pitchesNum == 1)
					hitResult = EHitResult.Double;
				else if ( gameData.PitchingTeam.pitchesNum == 2)
					hitResult = EHitResult.FlyOut;
			} else {
				hitResult = EHitResult.FlyOut;
			}
			return;
		}

		// Bunts are resolved entirely by DetermineBuntResult with fouls allowed and skip every
		// adjustment below.
		if ( GameplayManager.Instance.IsBunting )
		{
			DetermineBuntResult(pitcherData, batterData, true);
		}
		else
		{
			// An expected strikeout that was still put in play. Good contact is 6% lineout, 44%
			// tag-up fly out, 30% fielder's-choice grounder and 20% runners-advance grounder. Weak
			// grounders advance runners, and any other contact pops out.
			if( atBatExpectedStyle == EAtBatExpectedStyle.Strikeout )	// Pitcher wants a strikeout
			{
				if ( contactType == EContactType.GoodContact )
				{
					float fRand = UnityEngine.Random.Range (0.0f, 1.0f);
					if ( fRand < 0.06f ) // Small chance ball is hit hard anyway
					{
						hitResult = EHitResult.Lineout;
					}
					else if ( fRand < 0.50f ) 
					{
						hitResult = EHitResult.FlyOutRunnerOnThirdTags;
					} 
					else if ( fRand < 0.80f ) 
					{
						hitResult = EHitResult.GroundOutPossibleFieldersChoice;
					}
					else
					{
						hitResult = EHitResult.GroundOutRunnersAdvance;
					}
				} 
				else if ( contactType == EContactType.WeakGrounder )
				{
					hitResult = EHitResult.GroundOutRunnersAdvance;
				}
				else 
				{
					hitResult = EHitResult.Popout;
				}
			}
			else // Normal Style
			{
				float fHitChance;
				// Good contact keeps 80% of the cached hit chance when pulled and 120% otherwise;
				// weaker contact keeps half.
				if ( contactType == EContactType.GoodContact )
				{
					if ( bBallPulled )
					{
						fHitChance = fCurrentHitChanceIfContact * 0.8f;

					}
					else
					{
						fHitChance = fCurrentHitChanceIfContact * 1.2f;
					}

					// New players get extra hit odds on good contact with the bases empty (2.5×,
					// 1.95×, 1.25× by tier) or with a runner on first only (1.75×, 1.5×, 1.25×).
					// Example: cached 0.42, not pulled, bases empty, 4 innings played gives 0.42 ×
					// 1.2 × 1.95 ≈ 0.98.
					if ( !gameData.ManOnBase(1) && !gameData.ManOnBase(2) && !gameData.ManOnBase(3) ) // Bases empty
					{
						if ( iUserInningsPlayed < BEGINNER_NUM ) 
						{
							fHitChance *= 2.5f;
						}
						else if ( iUserInningsPlayed < ADVANCED_NUM ) 
						{
							fHitChance *= 1.95f;
						}
						else if ( iUserInningsPlayed < EXPERT_NUM ) 
						{
							fHitChance *= 1.25f;
						}
					}
					else if ( gameData.ManOnBase(1) && !gameData.ManOnBase(2) && !gameData.ManOnBase(3) ) 
					{
						if ( iUserInningsPlayed < BEGINNER_NUM ) 
						{
							fHitChance *= 1.75f;
						}
						else if ( iUserInningsPlayed < ADVANCED_NUM ) 
						{
							fHitChance *= 1.5f;
						}
						else if ( iUserInningsPlayed < EXPERT_NUM ) 
						{
							fHitChance *= 1.25f;
						}
					}

				}
				else // not good contact
				{
					fHitChance = fCurrentHitChanceIfContact *.50f;
				}

				// ThrowBall style: three balls add 0.1 whether or not there are two strikes, and
				// two strikes with fewer than three balls subtract 0.05. Throw accuracy and the
				// current pitch type's bonus are then added, and the total is capped at 0.95.
				if( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.ThrowBall )
				{
					if(AppManager.instance.ActiveGame.Scoreboard.Balls == 3 && AppManager.instance.ActiveGame.Scoreboard.Strikes == 2)
					{
						fHitChance += 0.1f;
					} else if (AppManager.instance.ActiveGame.Scoreboard.Balls == 3)
					{
						fHitChance += 0.1f;
					} else if (AppManager.instance.ActiveGame.Scoreboard.Strikes == 2)
					{
						fHitChance += -0.05f;
					}

					fHitChance += Utils.GetHitBallOffset(fThrowOffset);
					
					fHitChance += AppManager.instance.StorageManager.PitchTypeDataList.GetHitGood((int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch);

					fHitChance = Mathf.Min(0.95f,fHitChance);
				}

				// This roll splits hits from outs. The variable is reused later as a fresh roll
				// inside the out branches.
				float fFinalRandomizer = UnityEngine.Random.Range ( 0.0f, 1.0f );

				// Raw power plus the bat bonus in HitBall style, stretched by
				// GetPowerRatingInHitResult.
				int iPowerRatingForHitresults = batterData.PowerRating;
				if ( GameplayManager.Instance.gameStyle == EGameStyle.HitBall )
				{
					iPowerRatingForHitresults += GetBatPower();
				}

				iPowerRatingForHitresults = GetPowerRatingInHitResult(iPowerRatingForHitresults);

				// Stuff is fatigue-reduced, as in the chance formulas.
				int iStuffRating = GetModifiedStuffRatingDueToCurrentPitcherFatigue( pitcherData.StuffRating );
				if ( fFinalRandomizer < fHitChance ) 
				{
					// GOOD HIT, can be an Error or Single, Double, Home Run
					TeamData teamData;
					// teamData is the batting team; its Trainer level raises home run and double
					// odds below.
					if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
					{
						teamData = gameData.VisitingTeam;
					}
					else
					{
						teamData = gameData.HomeTeam;
					}
							
					// Power edge over stuff, re-centred on 50. Weak raw power (not the stretched
					// value) caps it: 31-39 at 50, 21-30 at 20, and 20 or less at 0. That holds
					// the home run base to at most 0.11, 0.05 and 0.01.
					int iModifiedPowerRatingForJustThisHitResultCalc = 50 + ( iPowerRatingForHitresults - iStuffRating );
					
					if ( batterData.PowerRating < 40 ) 
					{
						if ( batterData.PowerRating > 30 ) 
						{
							if ( iModifiedPowerRatingForJustThisHitResultCalc > 50 )
							{
								iModifiedPowerRatingForJustThisHitResultCalc = 50;
							}
						}
						else if ( batterData.PowerRating > 20 ) 
						{
							if ( iModifiedPowerRatingForJustThisHitResultCalc > 20 )
							{
								iModifiedPowerRatingForJustThisHitResultCalc = 20;
							}
						}
						else 
						{
							if ( iModifiedPowerRatingForJustThisHitResultCalc > 0 )
							{
								iModifiedPowerRatingForJustThisHitResultCalc = 0;
							}
						}
					}			
				
					// Example: stretched power 125 against stuff 50 gives an offset of 75, so the
					// home run base is 0.11 + 75 × 0.002 = 0.26.
					float fModifiedPowerRatingForJustThisHitResultCalc = (float)( iModifiedPowerRatingForJustThisHitResultCalc - 50 );

					int iBonusCoachPowerRating = iPowerRatingForHitresults;		// Power has bonus coaches too

					// The double term uses the same power-minus-stuff edge without the weak-power
					// cap, at 0.001 per point: 0.18 + 0.075 = 0.255 in that example.
					int iModifiedStuffRatingForJustThisHitResultCalc_HOMERUN = 50 + ( iBonusCoachPowerRating - iStuffRating );
					float fModifiedStuffRatingForJustThisHitResultCalc = (float)( iModifiedStuffRatingForJustThisHitResultCalc_HOMERUN - 50 );

					// Speed above 60 counts triple past 60: speed 80 becomes 120, an offset of 70.
					int iModifiedSpeedRatingForJustThisHitResultCalc_HomerunAndDouble = batterData.SpeedRating;
					if ( batterData.SpeedRating > 60 )
					{
						iModifiedSpeedRatingForJustThisHitResultCalc_HomerunAndDouble = batterData.SpeedRating + ( batterData.SpeedRating - 60 ) * 2;
					}
					float fModifiedSpeedRatingForJustThisHitResultCalc_HomerunAndDouble = (float)( iModifiedSpeedRatingForJustThisHitResultCalc_HomerunAndDouble - 50 );
					
					float fHomeRunChance = 0.11f + fModifiedPowerRatingForJustThisHitResultCalc * 0.0020f;
					float fDoubleChance = 0.18f + fModifiedStuffRatingForJustThisHitResultCalc * 0.0010f;
					

					// Triple band: 0.015 plus 0.000125 per adjusted speed point over 50, so speed
					// 80 adds about 0.009.
					float fTripleChance = BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_RIGHT_HANDED_PITCHER + fModifiedSpeedRatingForJustThisHitResultCalc_HomerunAndDouble * 0.000125f;
					// Each Trainer level adds 0.003 to the home run base and 0.0015 to the double
					// base.
					int iUpgradeLevel = teamData.RosterData.GetUpgradeLevel(EUpgradeCategory.Trainer);
					if ( iUpgradeLevel > 0 )
					{
						fHomeRunChance += iUpgradeLevel * BATTING_AVERAGE_HITTING_COACH_UPGRADE_INCREASE;
						fDoubleChance += iUpgradeLevel * 0.0015f;
					}

					// Good contact rolls for a long ball with chance (power - 60) / 50, so power
					// 80 gives 0.4 and power 60 or less never does. A pulled ball or a long ball
					// multiplies home runs by 2.25 and doubles by 2; otherwise home runs drop to a
					// sixth and doubles to a third. The triple band is multiplied by 2.8 for
					// angles under 40 and zeroed otherwise. Weak contact zeroes all three.
					if ( contactType == EContactType.GoodContact )
					{
						float fChanceOfLongBallIfNotPoorlyHitOpposite = ( batterData.PowerRating - 60 ) / 50.0f;
						bool bLongBall = UnityEngine.Random.Range(0.0f, 1.0f) < fChanceOfLongBallIfNotPoorlyHitOpposite;

						if ( bBallPulled || bLongBall )
						{
							fHomeRunChance *= 2.25f;
						
							fDoubleChance *= 2.0f;

							if ( bBallHitToRightSide )
							{
								fTripleChance *= 2.8f;
							}
							else 
							{
								fTripleChance = 0.0f;
							}				
						}
						else
						{
							fHomeRunChance *= ( 1.0f / 6.0f );
							
							fDoubleChance *= ( 1.0f / 3.0f );

							if ( bBallHitToRightSide )
							{
								fTripleChance *= 2.8f;
							}
							else 
							{
								fTripleChance = 0.0f;
							}
						}
					}
					else
					{
						fHomeRunChance = 0.0f;
						fTripleChance = 0.0f;
						fDoubleChance = 0.0f;
					}

					// x chooses among the stacked bands; the second roll is kept separate for
					// choosing the kind of single.
					float x = UnityEngine.Random.Range(0.0f, 1.0f);

					float fFinalIfNonHomeRunOrOutRand = UnityEngine.Random.Range(0.0f, 1.0f);

					// Negative chances are clamped to 0 so the cumulative thresholds below never
					// step backwards.
					if ( fHomeRunChance < 0.0f ) 
					{
						fHomeRunChance = 0.0f;
					}
					if ( fTripleChance < 0.0f )
					{
						fTripleChance = 0.0f;
					}
					if ( fDoubleChance < 0.0f )
					{
						fDoubleChance = 0.0f;
					}
					// Cumulative bands. With home run 0.26, triple band 0.05 and double 0.25, x
					// below 0.26 is a home run and below 0.56 is a double; anything above falls to
					// the singles.
					if ( x < fHomeRunChance ) 
					{
						hitResult = EHitResult.HomeRun;
						if ( iPowerRatingForHitresults < 40 || ( iPowerRatingForHitresults < 60 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.33f ) )
						{
							hitResult = EHitResult.HomeRun;
						}
					}
					else if ( x < fHomeRunChance + fTripleChance )
					{
						hitResult = EHitResult.Double;
					}
					else if ( x < fHomeRunChance + fTripleChance + fDoubleChance )
					{
						hitResult = EHitResult.Double;
					}
					else
					{
						// Pulled good contact always becomes a single of some kind; the
						// in-the-hole version needs a roll of 0.9 or more, not two outs, and
						// eligibility. Unpulled good contact is a plain single on rolls below 0.75
						// or with two outs. Otherwise it is a 40% infield single if eligible, then
						// an in-the-hole single if eligible.
						if ( contactType == EContactType.GoodContact ) 
						{
							if ( bBallPulled ) 
							{
								if ( fFinalIfNonHomeRunOrOutRand < 0.50f )
								{
									hitResult = EHitResult.Single;
								}
								else if ( fFinalIfNonHomeRunOrOutRand < 0.90f || gameData.Scoreboard.Outs == 2 )
								{
									hitResult = EHitResult.Single;
								}
								else if ( IsCurrentHitAngleAndBatterEligibleForAnInfieldHitInHole( batterData, fHitAngle ) )
								{
									hitResult = EHitResult.InfieldSingleInHole;
								} 
								else 
								{
									hitResult = EHitResult.Single;
								} 
							}
							else 
							{
								if ( fFinalIfNonHomeRunOrOutRand < 0.75f || gameData.Scoreboard.Outs == 2 )
								{
									hitResult = EHitResult.Single;
								}
								else if ( IsCurrentHitAngleAndBatterEligibleForAnInfieldHit ( pitcherData, batterData, fHitAngle ) && UnityEngine.Random.Range(0.0f, 1.0f) < 0.40f ) 
								{
									hitResult = EHitResult.InfieldSingle;
								}
								else if ( IsCurrentHitAngleAndBatterEligibleForAnInfieldHitInHole( batterData, fHitAngle ) )
								{
									hitResult = EHitResult.InfieldSingleInHole;
								} 
								else 
								{
									hitResult = EHitResult.Single;
								} 
							}
						}
						else 
						{
							// Weak-contact hits. Two outs with a runner on first or second, or any
							// runner on second, give a plain single. Otherwise it is an infield
							// single or in-the-hole single by eligibility, then a plain single.
							if ( gameData.Scoreboard.Outs == 2 && ( gameData.ManOnBase(1) || gameData.ManOnBase(2) ) )
							{
								hitResult = EHitResult.Single;
							}
							else if ( gameData.ManOnBase(2) )
							{
								hitResult = EHitResult.Single;
							} 
							else if ( IsCurrentHitAngleAndBatterEligibleForAnInfieldHit( pitcherData, batterData, fHitAngle ) ) 
							{
								hitResult = EHitResult.InfieldSingle;
							} 
							else if ( IsCurrentHitAngleAndBatterEligibleForAnInfieldHitInHole( batterData, fHitAngle ) )
							{
								hitResult = EHitResult.InfieldSingleInHole;
							}
							else 
							{
								hitResult = EHitResult.Single;
							} 
						}
					}
				} 
				else 
				{		
					// GOOD PITCH
					float fNonHitRand = UnityEngine.Random.Range(0.0f, 1.0f);

					// fNonHitRand below 0.571 means a grounder, otherwise a fly. Weak grounders
					// are forced to 0 and weak pop flies to 1, so their type is fixed.
					if (contactType == EContactType.WeakGrounder) 
					{
						fNonHitRand = 0.0f; 
					} 
					else if (contactType == EContactType.WeakPopFly) 
					{
						fNonHitRand = 1.0f;
					}

					// 20% of outs pass through the error check. Inside it the error roll spans
					// 0-0.075, and an error needs it below 0.0224, about 30% of the time, so
					// roughly 6% of outs become errors before upgrades. Angles under 5 or over 85
					// set the roll to 1, so no error is possible.
					float fErrorRand_ErrorOneBasePart = UnityEngine.Random.Range(0.0f, 1.0f);
					if ( fErrorRand_ErrorOneBasePart < 0.20f ) 
					{
						// ERROR HIT
						TeamData bonusCoachTeamData;
						float fErrorRand = UnityEngine.Random.Range(0.0f, 0.075f);

						if ( fHitAngle < 5.0f || fHitAngle > 85.0f ) 
						{
							fErrorRand = 1.0f; // This is an automatic out, cannot have error on these
						}

						float fErrorRand_InfieldPart = fErrorRand;
						float fErrorRand_OutfieldPart = fErrorRand;

						if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
						{
							bonusCoachTeamData = gameData.HomeTeam;
						}
						else
						{
							bonusCoachTeamData = gameData.VisitingTeam;
						}

						// The fielding team's hands upgrades add 0.00175 per level to the roll,
						// which makes the 0.0224 cut harder to reach; 8 levels add 0.014.
						int iInfieldErrorBonusLevel = bonusCoachTeamData.RosterData.GetUpgradeLevel(EUpgradeCategory.InfieldHands);
						int iOutfieldErrorBonusLevel = bonusCoachTeamData.RosterData.GetUpgradeLevel(EUpgradeCategory.OutfieldHands);

						if ( iInfieldErrorBonusLevel > 0 )
						{
							fErrorRand_InfieldPart += iInfieldErrorBonusLevel * 0.0035f * 0.5f;						
						}

						if ( iOutfieldErrorBonusLevel > 0 )
						{
							fErrorRand_OutfieldPart += iOutfieldErrorBonusLevel * 0.0035f * 0.5f;						
						}

						// Grounders test the infield roll and flies test the outfield roll.
						if ( fNonHitRand < 0.571f ) {
							// Ground Ball
							if ( fErrorRand_InfieldPart < 0.0224f ) 
							{ 
								hitResult = EHitResult.ErrorOneBaseOnGrounderField;
							} 
							else 
							{
								// Non-error grounder. With fewer than two outs and the infield not
								// drawn in, a runner on first adds 0.08 to the roll and runners
								// only on second or third add 0.30, pushing toward
								// runners-advance. Then below 0.30 is a double-play chance, below
								// 0.55 a fielder's choice, and otherwise runners advance. Weak
								// contact always advances runners.
								fFinalRandomizer = UnityEngine.Random.Range(0.0f,1.0f);
								if ( contactType == EContactType.GoodContact )
								{
									if ( gameData.Scoreboard.Outs < 2 && MonoInstance<FieldingManager>.instance.defenseTypeInfield != FieldingManager.DefenseType.InfieldIn )
									{
										if ( gameData.ManOnBase(1) ) 
										{
											fFinalRandomizer += 0.08f;
										} 
										else if ( gameData.ManOnBase(2) || gameData.ManOnBase(3) ) 
										{
											fFinalRandomizer += 0.30f;
										}
									}

									if ( fFinalRandomizer < 0.30f )
									{
										hitResult = EHitResult.GroundOutPossibleDP;
									} 
									else if ( fFinalRandomizer < 0.55f )
									{
										hitResult = EHitResult.GroundOutPossibleFieldersChoice;
									}
									else
									{
										hitResult = EHitResult.GroundOutRunnersAdvance;
									}
								}
								else
								{
									hitResult = EHitResult.GroundOutRunnersAdvance;
								}
							}
						} 
						else 
						{
							// Fly errors use the outfield roll with the same 0.0224 cut. Otherwise
							// good contact is a 67% tag-up fly out and any other contact is a
							// plain fly out.
							if ( fErrorRand_OutfieldPart < 0.0224f ) 
							{ 
								hitResult = EHitResult.ErrorOneBaseOnFlyBall;
							} 
							else 
							{
								fFinalRandomizer = UnityEngine.Random.Range(0.0f,1.0f);
								if ( contactType == EContactType.GoodContact )
								{
									if ( fFinalRandomizer < 0.67f )
									{
										hitResult = EHitResult.FlyOutRunnerOnThirdTags;
									}
									else
									{
										hitResult = EHitResult.FlyOut;
									}
								}
								else
								{
									hitResult = EHitResult.FlyOut;
								}
							}			
						}
					}
					else // No error on a non-hit
					{
						// Out without an error check: a fresh roll shapes the out type.
						fFinalRandomizer = UnityEngine.Random.Range(0.0f, 1.0f);
						if ( fNonHitRand < 0.571f ) 
						{
							// Ground Out
							if ( contactType == EContactType.GoodContact )
							{
								// Good-contact ground outs by direction, given as double-play /
								// fielder's choice / runners-advance. Pulled and not to the right
								// side is 45/45/10. Pulled to the right side depends on the
								// runners. Unpulled to the right side is 10/10/80, and everything
								// else is 40/30/30.
								if ( bBallPulled && !bBallHitToRightSide )
								{
									if ( fFinalRandomizer < 0.45f )
									{
										hitResult = EHitResult.GroundOutPossibleDP;
									} else if ( fFinalRandomizer < 0.90f )
									{
										hitResult = EHitResult.GroundOutPossibleFieldersChoice;
									} else {
										hitResult = EHitResult.GroundOutRunnersAdvance;
									}
								} else if ( bBallPulled ) 
								{
									// Pulled to the right side: a runner on first gives 33/34/33,
									// runners only on second or third give 10/10/80, and bases
									// empty give 45/45/10.
									if ( gameData.ManOnBase(1) ) {
										if ( fFinalRandomizer < 0.33f ) 
										{
											hitResult = EHitResult.GroundOutPossibleDP;
										} 
										else if ( fFinalRandomizer < 0.67f ) 
										{
											hitResult = EHitResult.GroundOutPossibleFieldersChoice;
										}
										else
										{
											hitResult = EHitResult.GroundOutRunnersAdvance;
										}
									} else if ( gameData.ManOnBase(2) || gameData.ManOnBase(3) ) 
									{
										if ( fFinalRandomizer < 0.10f )
										{
											hitResult = EHitResult.GroundOutPossibleDP;
										} 
										else if ( fFinalRandomizer < 0.20f ) 
										{
											hitResult = EHitResult.GroundOutPossibleFieldersChoice;
										}
										else
										{
											hitResult = EHitResult.GroundOutRunnersAdvance;
										}
									}
									else
									{
										if ( fFinalRandomizer < 0.45f )
										{
											hitResult = EHitResult.GroundOutPossibleDP;
										} else if ( fFinalRandomizer < 0.90f )
										{
											hitResult = EHitResult.GroundOutPossibleFieldersChoice;
										} else {
											hitResult = EHitResult.GroundOutRunnersAdvance;
										}
									}
								} else if ( bBallHitToRightSide )
								{
									if ( fFinalRandomizer < 0.10f )
									{
										hitResult = EHitResult.GroundOutPossibleDP;
									} else if ( fFinalRandomizer < 0.20f )
									{
										hitResult = EHitResult.GroundOutPossibleFieldersChoice;
									} else {
										hitResult = EHitResult.GroundOutRunnersAdvance;
									}
								} else 
								{
									if ( fFinalRandomizer < 0.40f )
									{
										hitResult = EHitResult.GroundOutPossibleDP;
									} else if ( fFinalRandomizer < 0.70f )
									{
										hitResult = EHitResult.GroundOutPossibleFieldersChoice;
									} else {
										hitResult = EHitResult.GroundOutRunnersAdvance;
									}
								}		
								// With a runner on first and fewer than two outs, a 35% roll swaps
								// grounder types. A batter with speed under 60 turns a fielder's
								// choice into a double-play chance; a faster one turns a
								// double-play chance into a fielder's choice.
								if ( gameData.ManOnBase(1) && gameData.Scoreboard.Outs < 2)
								{
									bool bBatterHasAverageOrWorseSpeed = DoesCurrentBatterHaveAverageOrWorseSpeed();
									bool bGnarliestChance;
									if ( UnityEngine.Random.Range(0.0f, 1.0f) < 0.35f )
									{
										bGnarliestChance = true;
									}
									else
									{
										bGnarliestChance = false;
									}

									if ( hitResult == EHitResult.GroundOutPossibleFieldersChoice && bGnarliestChance && bBatterHasAverageOrWorseSpeed ) 
									{
										hitResult = EHitResult.GroundOutPossibleDP;
									} 
									else if ( hitResult == EHitResult.GroundOutPossibleDP && bGnarliestChance && !bBatterHasAverageOrWorseSpeed ) 
									{
										hitResult = EHitResult.GroundOutPossibleFieldersChoice;
									}
								}
							} 
							else
							{
								hitResult = EHitResult.GroundOutRunnersAdvance;
							}
						} else {
							// Fly Out
							if (contactType == EContactType.GoodContact)
							{
								// Good-contact flies. Pulled is 16% lineout, 54% tag-up and 30%
								// fly out. Unpulled is 2.5% lineout, 17.5% tag-up, 30% fly out,
								// 2.5% popout, and the remaining 47.5% a fly out with a further
								// check.
								if ( bBallPulled ) {					
									if ( fFinalRandomizer < 0.16f ) 
									{ 
										hitResult = EHitResult.Lineout;
									} 
									else if ( fFinalRandomizer < 0.70f ) 
									{
										hitResult = EHitResult.FlyOutRunnerOnThirdTags;
									} 
									else
									{
										hitResult = EHitResult.FlyOut;
									}
								} else {
									if ( fFinalRandomizer < 0.025f ) 
									{ 
										hitResult = EHitResult.Lineout;
									} 
									else if ( fFinalRandomizer < 0.200f ) 
									{
										hitResult = EHitResult.FlyOutRunnerOnThirdTags;
									} 
									else if ( fFinalRandomizer < 0.500f ) 
									{
										hitResult = EHitResult.FlyOut;
									} 
									else if ( fFinalRandomizer < 0.525f )
									{
										hitResult = EHitResult.Popout;
									}
									else 
									{
										hitResult = EHitResult.FlyOut;
										// With fewer than two outs and a runner on second or
										// third, a sub-roll turns 25% of these into tag-up fly
										// outs; the other outcomes stay FlyOut.
										if ( gameData.Scoreboard.Outs < 2 ) 
										{
											if ( gameData.ManOnBase(2) || gameData.ManOnBase(3) ) 
											{
												float fChance = UnityEngine.Random.Range(0.0f, 1.0f);
												if ( fChance < 0.25f ) {
													hitResult = EHitResult.FlyOutRunnerOnThirdTags;
												} else if ( fChance < 0.75f ) {
													hitResult = EHitResult.FlyOut;
												}
											}
										}
									}
								}
							}
							else 
							{
								// Weak-contact flies: weak pop flies always pop out, and others
								// pop out 75% of the time. The rest become fly outs with the same
								// 25% tag-up sub-roll.
								if ( fFinalRandomizer < 0.75f || contactType == EContactType.WeakPopFly) 
								{
									hitResult = EHitResult.Popout;
								} 
								else
								{
									hitResult = EHitResult.FlyOut;
									if ( gameData.Scoreboard.Outs < 2 ) 
									{
										if ( gameData.ManOnBase(2) || gameData.ManOnBase(3) ) 
										{
											float fChance = UnityEngine.Random.Range(0.0f, 1.0f);
											if ( fChance < 0.25f ) {
												hitResult = EHitResult.FlyOutRunnerOnThirdTags;
											} else if ( fChance < 0.75f ) {
												hitResult = EHitResult.FlyOut;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Bases-empty pass. The pitcher counts as performing always for hitting 90+ or hitting
			// 10 or less against stuff over 30. He counts on 80% of x for hitting over 80 or
			// hitting 20 or less against stuff 40+, and on 50% for hitting 70+ or hitting 30 or
			// less against stuff over 50. Ratings include the bat in HitBall style; stuff is the
			// raw rating, not fatigue-reduced.
			if ( !gameData.ManOnBase(1) && !gameData.ManOnBase(2) && !gameData.ManOnBase(3) )
			{
				int iHittingRating = batterData.HittingRating;
				int iPowerRating = batterData.PowerRating;
				if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.HitBall )
				{
					iHittingRating += GetBatHit();
					iPowerRating += GetBatPower();
				}

				int iStuffRating = pitcherData.StuffRating;

				float fFinalRandomizer = UnityEngine.Random.Range(0.0f, 1.0f);
				float x = UnityEngine.Random.Range(0.0f, 1.0f);

				bool bIsPitcherPerforming = false;
				if ( iHittingRating >= 90 || ( iHittingRating <= 10 && iStuffRating > 30 ) ) 
				{
					bIsPitcherPerforming = true;
				}
				else if ( ( iHittingRating > 80 || ( iHittingRating <= 20 && iStuffRating >= 40 ) ) && x < 0.80f ) 
				{
					bIsPitcherPerforming = true;
				}
				else if ( ( iHittingRating >= 70 || ( iHittingRating <= 30 && iStuffRating > 50 ) ) && x < 0.50f ) 
				{
					bIsPitcherPerforming = true;
				}

				// When performing: a hitter over 60 with good contact has runners-advance
				// grounders turned into double-play chances and popouts into lineouts. A hitter
				// under 40 has lineouts turned into popouts when power is under 4, and double-play
				// or fielder's-choice grounders turned into runners-advance.
				if ( iHittingRating > 60 && contactType == EContactType.GoodContact && bIsPitcherPerforming ) 
				{
					if ( hitResult == EHitResult.GroundOutRunnersAdvance ) 
					{
						hitResult = EHitResult.GroundOutPossibleDP;
					} 
					else if ( hitResult == EHitResult.Popout ) 
					{
						hitResult = EHitResult.Lineout;
					}
				}
				else if ( iHittingRating < 40 && bIsPitcherPerforming ) 
				{
					if ( hitResult == EHitResult.Lineout && iPowerRating < 4 ) 
					{
						hitResult = EHitResult.Popout;
					}

					if ( hitResult == EHitResult.GroundOutPossibleDP || hitResult == EHitResult.GroundOutPossibleFieldersChoice ) 
					{
						hitResult = EHitResult.GroundOutRunnersAdvance;
					}
				}
			}

			// Drawn-in infield: double-play and fielder's-choice grounders become runners-advance
			// 33% of the time and singles 67%.
			if ( MonoInstance<FieldingManager>.instance.defenseTypeInfield == FieldingManager.DefenseType.InfieldIn )
			{
				if ( hitResult == EHitResult.GroundOutPossibleDP || hitResult == EHitResult.GroundOutPossibleFieldersChoice ) 
				{
					if ( UnityEngine.Random.Range(0.0f, 1.0f) < 0.33f )
					{
						hitResult = EHitResult.GroundOutRunnersAdvance;
					} 
					else 
					{
						hitResult = EHitResult.Single;
					}
				}
				
				// Then, with fewer than two outs, any runners-advance grounder, including ones
				// just created, is rerolled. It becomes a lineout on 40%, a popout on 20%, and
				// otherwise a lead-runner-out grounder with a runner on third or a popout without
				// one.
				if ( gameData.Scoreboard.Outs < 2 && hitResult == EHitResult.GroundOutRunnersAdvance ) 
				{
					float fInfieldInRand = UnityEngine.Random.Range(0.0f, 1.0f);
					if ( fInfieldInRand < 0.40f ) {
						hitResult = EHitResult.Lineout;
					} else if ( fInfieldInRand < 0.60f ) {
						hitResult = EHitResult.Popout;
					} else if ( gameData.ManOnBase(3) ) {
						hitResult = EHitResult.InfieldInGrounderLeadRunnerOut;
					} else {
						hitResult = EHitResult.Popout;
					}
				}
			} 
			else if ( gameData.Scoreboard.Outs < 2 && !gameData.ManOnBase(1) )
			{
				// Normal infield, fewer than two outs and first base open. Grounders that would be
				// double-play or fielder's-choice become runners-advance in angle lanes that
				// depend on the runners: under 45 degrees with only second occupied, 15-75 with
				// only third, and 15-45 with both.
				if ( gameData.ManOnBase(2) && !gameData.ManOnBase(3) ) 
				{
					if ( fHitAngle < 45.0f ) 
					{
						if ( hitResult == EHitResult.GroundOutPossibleDP || hitResult == EHitResult.GroundOutPossibleFieldersChoice ) 
						{
							hitResult = EHitResult.GroundOutRunnersAdvance;
						}
					}
				} else if ( gameData.ManOnBase(3) && !gameData.ManOnBase(2) ) 
				{
					if ( fHitAngle > 15.0f && fHitAngle < 75.0f ) 
					{
						if ( hitResult == EHitResult.GroundOutPossibleDP || hitResult == EHitResult.GroundOutPossibleFieldersChoice ) 
						{
							hitResult = EHitResult.GroundOutRunnersAdvance;
							// With only third occupied, a ball between 40 and 50 degrees before
							// the 5th inning has a 0.015 chance to become a lead-runner-out
							// grounder instead.
							if ( fHitAngle > 40.0f && fHitAngle < 50.0f && gameData.Scoreboard.Inning < 5 && UnityEngine.Random.Range(0.0f, 1.0f) < BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_RIGHT_HANDED_PITCHER )
							{
								hitResult = EHitResult.InfieldInGrounderLeadRunnerOut;
							}
						}
					}
				} else if ( gameData.ManOnBase(2) && gameData.ManOnBase(3) ) 
				{
					if ( fHitAngle > 15.0f && fHitAngle < 45.0f ) 
					{
						if ( hitResult == EHitResult.GroundOutPossibleDP || hitResult == EHitResult.GroundOutPossibleFieldersChoice ) 
						{
							hitResult = EHitResult.GroundOutRunnersAdvance;
						}
					}
				}
			}

			// Tag-up fly outs become plain fly outs when the outfield defense type is InfieldIn.
			if ( MonoInstance<FieldingManager>.instance.defenseTypeOutfield == FieldingManager.DefenseType.InfieldIn )
			{
				if ( hitResult == EHitResult.FlyOutRunnerOnThirdTags )
				{
					hitResult = EHitResult.FlyOut;
				}
			}

			// A steal in progress collapses double-play and fielder's-choice grounders, as well as
			// Single and InfieldSingle, into runners-advance ground outs.
			if ( GameplayManager.Instance.IsStealing )
			{
				if ( hitResult == EHitResult.GroundOutPossibleDP || hitResult == EHitResult.GroundOutPossibleFieldersChoice )
				{
					hitResult = EHitResult.GroundOutRunnersAdvance;
				} 
				else if ( hitResult == EHitResult.InfieldSingle || hitResult == EHitResult.Single )
				{
					hitResult = EHitResult.GroundOutRunnersAdvance;
				}
				// Clears the steal flag so this pass is not applied again on the next call, sets
				// the hit-and-run flag, and returns the middle infielders from steal coverage.
				GameplayManager.Instance.isStealing = false;
				GameplayManager.Instance.isHitAndRun = true;
				MonoInstance<FieldingManager>.instance.StopMiddleInfieldersFromCoveringStealAndResetTheirInitialLocationData();	
			}
		}
	}
	
	/// <summary>
	/// Blends inverted power with speed, rounding the average up, then keeps it at least equal to
	/// speed and at least 10. Examples: power 70, speed 40 → (30 + 40 + 1) / 2 = 35, raised to 40;
	/// power 20, speed 60 → 70.
	/// </summary>
	public int GetBuntRatingFromPowerAndSpeed(int iPowerRating, int iSpeedRating)
	{
		int iBuntPowerRating = ( 100 - iPowerRating );
		int iBuntSpeedRating = iSpeedRating;

		int iFinalBuntRating = ( iBuntPowerRating + iBuntSpeedRating + 1 ) / 2;

		if ( iBuntSpeedRating > iFinalBuntRating )
		{
			iFinalBuntRating = iBuntSpeedRating;
		}

		if ( iFinalBuntRating < 10 )
		{
			iFinalBuntRating = 10;
		}
		return iFinalBuntRating;
	}

	/// <summary>
	/// Resolves a bunt. Weak pop-fly contact is an immediate bunt popout. Otherwise there is a foul
	/// roll, then a roll that keeps the bunt in play or pops it up, then a speed roll deciding
	/// between a bunt single and a sacrifice. Only speed and power feed the bunt rating.
	/// </summary>
	public void DetermineBuntResult(PlayerData pitcherData, PlayerData batterData, bool bFoulsAllowed)
	{
		if ( contactType == EContactType.WeakPopFly ) // Bunt popout
		{
			hitResult = EHitResult.BuntPopout;
		}
		else
		{
			// FOULS

			int iPowerRating = batterData.PowerRating;
			int iSpeedRating = batterData.SpeedRating;

			int iBuntRating = GetBuntRatingFromPowerAndSpeed(iPowerRating, iSpeedRating);
			
			float fFoulChance, fFoulRand;
			// Foul chance is 0.30 at bunt rating 50. It is 0.007 less per point above (rating 80 →
			// 0.09) and 0.01 more per point below (rating 30 → 0.50). With fouls disallowed it is
			// 0.
			if ( bFoulsAllowed )
			{
				if ( iBuntRating > 50 ) 
				{
					fFoulChance = 0.30f + ( iBuntRating - 50 ) * -0.007f;
				}
				else
				{
					fFoulChance = 0.30f + ( 50 - iBuntRating ) * BATTING_AVERAGE_HANDEDNESS_ADVANTAGE_LEFT_HANDED_HITTER;
				}
			}
			else
			{
				fFoulChance = 0.00f;
			}

			fFoulRand = UnityEngine.Random.Range(0.0f, 1.0f);
			if ( fFoulRand < fFoulChance ) 
			{
				hitResult = EHitResult.FoulBunt;
				return;
			}

			// ERRORS
			float fInfieldErrorChance;
			// Despite the name, a roll under this chance keeps the bunt in play as a single or
			// sacrifice, and anything else is a bunt popout. It is 0.70 at rating 50, 0.006 more
			// per point above (80 → 0.88) and 0.015 less per point below (30 → 0.40).
			if ( iBuntRating > 50 ) 
			{
				fInfieldErrorChance =  0.70f + ( iBuntRating - 50 ) * 0.006f;
			}
			else
			{
				fInfieldErrorChance = 0.70f + ( 50 - iBuntRating ) * BATTING_AVERAGE_AGAINST_HANDEDNESS_ADVANTAGE_RIGHT_HANDED_PITCHER;
			}

			// A drawn-in infield sets it to 0, so every non-foul bunt pops out.
			if ( MonoInstance<FieldingManager>.instance.defenseTypeInfield == FieldingManager.DefenseType.InfieldIn )
			{
				fInfieldErrorChance = 0.0f;
			}

			float fInfieldErrorRand = UnityEngine.Random.Range(0.0f, 1.0f);
			if ( fInfieldErrorRand < fInfieldErrorChance )
			{
				// 0.005 per speed point over 50: speed 90 beats the throw 20% of the time, and
				// speed 50 or less never does.
				float fChanceOfBeatingThrow = 0.00f + ( iSpeedRating - 50 ) * .005f;
				float fBeatsThrowRand = UnityEngine.Random.Range(0.0f, 1.0f);
				
				if ( fBeatsThrowRand < fChanceOfBeatingThrow ) 
				{
					hitResult = EHitResult.SingleOnBunt;
				} 
				else 
				{
					hitResult = EHitResult.SacrificeBuntRunnersAdvance;
				}
			} 
			else 
			{
				hitResult = EHitResult.BuntPopout;
			}
		}
	}
	
	/// <summary>
	/// Launches a fly-out-like ball whatever hitResult holds; the result is only copied into the
	/// params. The angle is jittered within ±8 degrees (shifted inward near the lines), with height
	/// 2, distance 60-70 and speed 80-90.
	/// </summary>
	public void DetermineChallenge(Vector3 v3BallStartPos, Vector3 v3HitDirection, float fHitAngle, out Vector3 spinRotationAxis, out float spinRotationSpeed)
	{
		LaunchBallParams launchParams = new LaunchBallParams();
		launchParams.v3BallStartPos = v3BallStartPos;
		launchParams.hitResultToUse = hitResult;

		float fMaximumAngleDeviationAllowed = 8;
		float fHitAngleMinimumDeviationAllowed = -fMaximumAngleDeviationAllowed;
		float fHitAngleMaximumDeviationAllowed = fMaximumAngleDeviationAllowed; 
		// Near the lines the jitter window moves inward. Angle -3 gives a window of -2 to 6, so
		// the final angle lies between -5 and 3; angle 93 gives -6 to 2, so 87 to 95.
		if ( fHitAngle < 0 && fHitAngle > fHitAngleMinimumDeviationAllowed )
		{
			fHitAngleMinimumDeviationAllowed = -fHitAngle - 5;
			fHitAngleMaximumDeviationAllowed = fHitAngleMinimumDeviationAllowed + fHitAngleMaximumDeviationAllowed;
		}
		else if ( fHitAngle > 90 && fHitAngle < 90 + fHitAngleMaximumDeviationAllowed )
		{
			fHitAngleMaximumDeviationAllowed = -( fHitAngle - 90 ) + 5;
			fHitAngleMinimumDeviationAllowed = fHitAngleMaximumDeviationAllowed + fHitAngleMinimumDeviationAllowed;
		}
		launchParams.fHitAngle = fHitAngle + UnityEngine.Random.Range(fHitAngleMinimumDeviationAllowed, fHitAngleMaximumDeviationAllowed);
		
		launchParams.fHeight = 2.00f;
		launchParams.fDistance = UnityEngine.Random.Range(60.0f, 70.0f);

		// The deviation variable is reused here as the ball speed.
		fMaximumAngleDeviationAllowed = UnityEngine.Random.Range(80.0f, 90.0f);
		launchParams.fTime = launchParams.fDistance / fMaximumAngleDeviationAllowed;
		
		// Launch Ball
		fFinalHitAngleUsed = launchParams.fHitAngle;
		DoLaunchBall(launchParams, out spinRotationAxis, out spinRotationSpeed);
	}

	/// <summary>
	/// Turns hitResult into a flight. It jitters the angle as in DetermineChallenge and maps error
	/// results onto the out they imitate. The per-result helper then sets height, distance, time,
	/// final angle and fielder duties, and the final angle is stored before launch. Results with no
	/// case keep the jittered angle and leave height, distance and time at their defaults.
	/// </summary>
	public void DetermineHitBallPhysicsFromHitResultThenLaunchBall( Vector3 v3BallStartPos, Vector3 v3HitDirection, float fHitAngle, out Vector3 spinRotationAxis, out float spinRotationSpeed )
	{
		LaunchBallParams launchParams = new LaunchBallParams();
		launchParams.v3BallStartPos = v3BallStartPos;
		launchParams.hitResultToUse = hitResult;

		// Now knowing the hit angle let's determine which fielder that translates into and determine its launch params
		float fMaximumAngleDeviationAllowed = 8;
		float fHitAngleMinimumDeviationAllowed = -fMaximumAngleDeviationAllowed;
		float fHitAngleMaximumDeviationAllowed = fMaximumAngleDeviationAllowed; 
		if ( fHitAngle < 0 && fHitAngle > fHitAngleMinimumDeviationAllowed )
		{
			fHitAngleMinimumDeviationAllowed = -fHitAngle - 5;
			fHitAngleMaximumDeviationAllowed = fHitAngleMinimumDeviationAllowed + fHitAngleMaximumDeviationAllowed;
		}
		else if ( fHitAngle > 90 && fHitAngle < 90 + fHitAngleMaximumDeviationAllowed )
		{
			fHitAngleMaximumDeviationAllowed = -( fHitAngle - 90 ) + 5;
			fHitAngleMinimumDeviationAllowed = fHitAngleMaximumDeviationAllowed + fHitAngleMinimumDeviationAllowed;
		}
		launchParams.fHitAngle = fHitAngle + UnityEngine.Random.Range(fHitAngleMinimumDeviationAllowed, fHitAngleMaximumDeviationAllowed);
		
		// Errors fly exactly like a fly out or a double-play grounder. Only launchParams changes,
		// so hitResult still records the error for scoring.
		if ( launchParams.hitResultToUse == EHitResult.ErrorOneBaseOnFlyBall ) 
		{
			launchParams.hitResultToUse = EHitResult.FlyOut;
		}
		else if ( launchParams.hitResultToUse == EHitResult.ErrorOneBaseOnGrounderField ) 
		{
			launchParams.hitResultToUse = EHitResult.GroundOutPossibleDP;
		}

		switch(launchParams.hitResultToUse)
		{
			case BaseballSim.EHitResult.FlyOut :
				DetermineHitBallPhysics_FlyOut( launchParams );
				break;
			case BaseballSim.EHitResult.FlyOutRunnerOnThirdTags :
				DetermineHitBallPhysics_FlyOutRunnerOnThirdTags( launchParams );
				break;
			case BaseballSim.EHitResult.Single :
				DetermineHitBallPhysics_Single( launchParams );
				break;
			case BaseballSim.EHitResult.GroundOutPossibleFieldersChoice :
				DetermineHitBallPhysics_GroundOutPossibleFieldersChoice( launchParams );
				break;
			case BaseballSim.EHitResult.GroundOutRunnersAdvance :
				DetermineHitBallPhysics_GroundOutRunnersAdvance( launchParams );
				break;
			case BaseballSim.EHitResult.GroundOutPossibleDP :
				DetermineHitBallPhysics_GroundOutPossibleDP( launchParams );
				break;
			case BaseballSim.EHitResult.Lineout :
				DetermineHitBallPhysics_Lineout( launchParams );
				break;
			case BaseballSim.EHitResult.BuntPopout :
				DetermineHitBallPhysics_BuntPopout( launchParams );
				// Short infield plays set the camera's bunt flag, and a foul bunt sets its freeze
				// flag instead. The lead-runner-out case sets the bunt flag only with a runner on
				// third.
				MonoInstance<CameraManager>.instance.bBunt = true;
				break;
			case BaseballSim.EHitResult.FoulBunt :
				DetermineHitBallPhysics_FoulBunt( launchParams );
				MonoInstance<CameraManager>.instance.bFreeze = true;
				break;
			case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:
				DetermineHitBallPhysics_SacrificeBuntRunnersAdvance( launchParams );
				MonoInstance<CameraManager>.instance.bBunt = true;
				break;
			case BaseballSim.EHitResult.Double:
				DetermineHitBallPhysics_TripleOrDouble( launchParams );
				break;
			case BaseballSim.EHitResult.HomeRun:
				DetermineHitBallPhysics_HomeRun( launchParams );
				break;
			case BaseballSim.EHitResult.InfieldInGrounderLeadRunnerOut:
			case BaseballSim.EHitResult.HitByPitch:
				DetermineHitBallPhysics_LeadRunnerOut( launchParams );
				if ( AppManager.instance.ActiveGame.ManOnBase(3) ) 
				{
					MonoInstance<CameraManager>.instance.bBunt = true;
				}
				break;
			case BaseballSim.EHitResult.Popout:
				DetermineHitBallPhysics_PopoutFoulout( launchParams );
				MonoInstance<CameraManager>.instance.bBunt = true;
				break;
			case BaseballSim.EHitResult.InfieldSingleInHole:
				DetermineHitBallPhysics_InfieldSingleInHole( launchParams );
				break;
			case BaseballSim.EHitResult.SingleOnBunt:
			case BaseballSim.EHitResult.InfieldSingle:
				DetermineHitBallPhysics_SingleOnBunt( launchParams );
				MonoInstance<CameraManager>.instance.bBunt = true;
				break;
			default:
				break;
		}
		// DoLaunchBall reads fFinalHitAngleUsed rather than launchParams.fHitAngle, so this must
		// be assigned before the call.
		fFinalHitAngleUsed = launchParams.fHitAngle;
		DoLaunchBall (launchParams, out spinRotationAxis, out spinRotationSpeed);
	}
	
	/// <summary>
	/// Double-play grounder: 12-13 units at 90 units per second, aimed within a degree of the
	/// nearest infielder (or the pitcher on a quarter of balls). It is then bent toward him if his
	/// rough run time says he would be late.
	/// </summary>
	void DetermineHitBallPhysics_GroundOutPossibleDP( LaunchBallParams launchParams )
	{
		GameData gameData = AppManager.instance.ActiveGame;

		launchParams.fHeight = 0.0f;

		float fMinSpeed = 12.00f;
		float fMaxSpeed = 13.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed, fMaxSpeed);
		float fBallSpeed = 90.0f;
		launchParams.fTime = launchParams.fDistance / fBallSpeed; 
		
		bool bFloatOverTheGround = UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f;
		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, bFloatOverTheGround, true, false);

		// With a runner on first and fewer than two outs, a ball headed to fielder 2 goes to
		// fielder 3 instead when fielder 2 stands under 10 degrees and the ball is not far foul.
		if ( iField == 2 && gameData.ManOnBase(1) && gameData.Scoreboard.Outs < 2 && launchParams.fHitAngle > 0 - 4.0f && afAngleFromHomeToFielders[iField] < 10.0f )
		{
			iField = 3; 
		}
		
		// Inside -4 to 94 degrees the angle is snapped to within 1 degree of the chosen fielder.
		if ( launchParams.fHitAngle > 0 - 4.0f && launchParams.fHitAngle < 90 + 4.0f)
		{
			// Aim the ball straight at the fielder so the double play is turned in the right direction
			float fAngleOffsetAllowed = 1.00f;
			float fAngleMinimumOffsetAllowed = afAngleFromHomeToFielders[iField] - fAngleOffsetAllowed;
			float fAngleMaximumOffsetAllowed = afAngleFromHomeToFielders[iField] + fAngleOffsetAllowed;
			float fAngleOffsetCurrentlyBeingUsed = UnityEngine.Random.Range(fAngleMinimumOffsetAllowed, fAngleMaximumOffsetAllowed);
			launchParams.fHitAngle = fAngleOffsetCurrentlyBeingUsed;
		}

		FieldingManager.SetFielderForGroundBall( iField );		
		FieldingManager.SetFielderDirectionForHardGrounder( av3InitialLocationOfFielders[ iField ] );

		// Direction convention used throughout: +x rotated by -angle about y, so 0 degrees points
		// along +x and 90 along +z.
		Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
		Vector3 estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
		
		// Reach check: if the fielder's time exceeds the ball's, the angle moves halfway toward
		// him and is checked again; if he is still late, the ball goes straight at him. Example:
		// ball at 30, fielder at 20 → 25.
		if ( launchParams.fHitAngle > 0 - 4.0f && launchParams.fHitAngle < 90 + 4.0f )
		{
			// Make sure the second time he still tries to make a play, in case he couldn't run fast enough to the position
			float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
			// Ball time is the intercept point's distance from the world origin divided by the
			// speed.
			float fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 
			
			if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder ) 
			{
				float ballAndFielderAngleDeviationDivided = ( launchParams.fHitAngle - afAngleFromHomeToFielders[ iField ] ) * 0.5f;
				launchParams.fHitAngle = launchParams.fHitAngle - ballAndFielderAngleDeviationDivided;
				
				directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
				estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
				fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot(iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true);
				fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 

				if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder )
				{
					// They're going to be too late, send the ball straight at the fielder instead
					launchParams.fHitAngle = afAngleFromHomeToFielders[ iField ];					
				}
			}
		}
	}

	/// <summary>
	/// Line drive at height 2, sent straight at the nearest infielder and landing within 0.5 of his
	/// distance at 90 units per second. If he needs longer, the flight time is stretched to his run
	/// time so the catch stays possible.
	/// </summary>
	void DetermineHitBallPhysics_Lineout( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 2.00f;
		int iField = FindNearestLegalFielderForHitAngle ( launchParams.fHitAngle, false, true, false );

		float fMinSpeed_ForLineOut = afDistanceFromHomeToFielders[ iField ] - 0.5f;
		float fMaxSpeed_ForLineOut = afDistanceFromHomeToFielders[ iField ] + 0.5f;
		launchParams.fHitAngle = afAngleFromHomeToFielders[ iField ];
		Vector3 lineOutTrajectory = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed_ForLineOut, fMaxSpeed_ForLineOut);
		Vector3 v3LineoutTarget = new Vector3(lineOutTrajectory.x * launchParams.fDistance, launchParams.fHeight, lineOutTrajectory.z * launchParams.fDistance);
		float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, v3LineoutTarget, true );
		float fBallSpeed = 90.00f;
		launchParams.fTime = launchParams.fDistance / fBallSpeed; 
		// The stretch applies only between -1 and 91 degrees.
		if ( ( launchParams.fHitAngle > 0 - 1.0f && launchParams.fHitAngle < 90 + 1.0f ) && fTimeNeededForFielderToReachSpot > launchParams.fTime ) 
		{
			launchParams.fTime = fTimeNeededForFielderToReachSpot;
		}
	}

	/// <summary>
	/// Pulls fly outs in from the lines: under 5 degrees becomes 10-14 and over 80 becomes 75-79,
	/// since the integer Random.Range excludes its maximum. The ball then carries 60-70 units at
	/// 80-90 per second.
	/// </summary>
	void DetermineHitBallPhysics_FlyOut( LaunchBallParams launchParams )
	{
		if ( launchParams.fHitAngle < 5 )
		{
			launchParams.fHitAngle = UnityEngine.Random.Range( 10, 15 );
		}
		if ( launchParams.fHitAngle > 80 )
		{
			launchParams.fHitAngle = UnityEngine.Random.Range( 75, 80 );
		}

		launchParams.fHeight = 2.00f;
		launchParams.fDistance = UnityEngine.Random.Range(60.0f, 70.0f);

		float fBallSpeed = UnityEngine.Random.Range(80.0f, 90.0f);
		launchParams.fTime = launchParams.fDistance / fBallSpeed;

	}
	
	/// <summary>
	/// Tag-up fly: same line clamp, then the ball lands up to 10 units short of 97.75% of the wall
	/// distance at that angle, so it carries deep without reaching the wall.
	/// </summary>
	void DetermineHitBallPhysics_FlyOutRunnerOnThirdTags( LaunchBallParams launchParams )
	{
		// Computes location of where wall is and lands the ball a little short of it

		if ( launchParams.fHitAngle < 5 )
		{
			launchParams.fHitAngle = UnityEngine.Random.Range( 10, 15 );
		}
		if ( launchParams.fHitAngle > 80 )
		{
			launchParams.fHitAngle = UnityEngine.Random.Range( 75, 80 );
		}

		Vector3 wallPosition = MonoInstance<FieldingManager>.instance.GetWallPosAndHeight(launchParams.fHitAngle);
		wallPosition.y = 0.0f;
		float fDistanceToTheWallOnTheOutfield = wallPosition.magnitude * 0.9775f;
		float fFlyBallMinDistanceFromTheWall = fDistanceToTheWallOnTheOutfield - 10.0f;
		
		launchParams.fHeight = 2.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fFlyBallMinDistanceFromTheWall, fDistanceToTheWallOnTheOutfield);
		float fBallSpeed = UnityEngine.Random.Range(80.0f, 90.0f);
		launchParams.fTime = launchParams.fDistance / fBallSpeed;
	}
	
	/// <summary>
	/// Slow roller between 42 and 48 degrees, 3-5 units at 30-40 per second, assigned to fielder 0.
	/// A hit by pitch reuses this helper with a 1-2 unit roll at 7 units per second.
	/// </summary>
	void DetermineHitBallPhysics_LeadRunnerOut( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;

		// We want this ball to head between 2nd and 3rd and slow
		float fMinHitAngle = 42.0f;
		float fMaxHitAngle = 48.0f;
		launchParams.fHitAngle = UnityEngine.Random.Range(fMinHitAngle, fMaxHitAngle);
		Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;

		float fMinDistanceRandom = 3.0f;
		float fMaxDistanceRandom = 5.0f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinDistanceRandom, fMaxDistanceRandom);
		float fBallSpeed = 1.0f;
		fBallSpeed = UnityEngine.Random.Range(30.0f, 40.0f);
		launchParams.fTime = launchParams.fDistance / fBallSpeed; 
		if ( hitResult == EHitResult.HitByPitch ) 
		{
			fMinDistanceRandom = 1.0f;
			fMaxDistanceRandom = 2.0f;
			launchParams.fDistance = UnityEngine.Random.Range(fMinDistanceRandom, fMaxDistanceRandom);
			launchParams.fTime = launchParams.fDistance / 7.0f;
		}

		int iField = 0;

		FieldingManager.SetFielderForGroundBall( iField );		
		FieldingManager.SetFielderDirectionForHardGrounder( av3InitialLocationOfFielders[ iField ] );

		Vector3 estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );

		float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
		float fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 
		// If fielder 0 would arrive late, the ball is aimed straight at him; distance and time are
		// unchanged.
		if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder ) 
		{
			// Cannot get there, send the ball straight at the fielder instead
			launchParams.fHitAngle = afAngleFromHomeToFielders[ iField ];
		}
		
		fBallSpeed = launchParams.fDistance / launchParams.fTime;
	}
	
	/// <summary>
	/// Runners-advance grounder: 8-9 units at 80 per second into a fixed lane. Angles between 0 and
	/// 20 first move up 20; then (0, 40) → 30, below 50 → 45, below 80 → 60, below 90 → 85. Zero
	/// and negative angles fall to the below-50 test and become 45, and 90 or more are untouched.
	/// Example: 12 → 32 → 30.
	/// </summary>
	void DetermineHitBallPhysics_GroundOutRunnersAdvance( LaunchBallParams launchParams )
	{
		if ( launchParams.fHitAngle < 20 && launchParams.fHitAngle > 0 ) 
		{
			launchParams.fHitAngle += 20; // Keep the pitcher from fielding the ball
		}
		if ( launchParams.fHitAngle > 0 && launchParams.fHitAngle < 40 )
		{
			launchParams.fHitAngle = 30; 
		}
		else if ( launchParams.fHitAngle < 50 ) 
		{
			launchParams.fHitAngle = 45; 
		}
		else if ( launchParams.fHitAngle < 80 ) 
		{
			launchParams.fHitAngle = 60; 
		}
		else if ( launchParams.fHitAngle < 90 ) 
		{
			launchParams.fHitAngle = 85; 
		}

		float fMinSpeed = 8.00f;
		float fMaxSpeed = 9.00f;
		launchParams.fHeight = 0.0f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed, fMaxSpeed);
		float fBallSpeed = 80.00f;
		launchParams.fTime = launchParams.fDistance / fBallSpeed; 
		
		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, false, true, false);
		FieldingManager.SetFielderForGroundBall( iField );
		
		// If the chosen fielder would be late, the ball is slowed so it reaches the intercept
		// exactly when he does; the angle is kept.
		if ( launchParams.fHitAngle > 0 && launchParams.fHitAngle < 90 )
		{
			Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
			Vector3 estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
			
			float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
			float fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 
			if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder ) 
			{
				// Cannot get there, slow the ball down so the fielder reaches it in time
				fBallSpeed = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fTimeNeededForFielderToReachSpot;
				launchParams.fTime = launchParams.fDistance / fBallSpeed; 
			}
		}
	}
				
	/// <summary>
	/// Single. Half are short grounders of 7-12 units at 140 per second that set
	/// bBallGoesInTheOutfield; the rest are 43-45 units at 80 per second. The nearest outfielder by
	/// angle chases with the usual slow-down rule, and the nearest infielder is set to fake a
	/// catch.
	/// </summary>
	void DetermineHitBallPhysics_Single( LaunchBallParams launchParams )
	{
		// -- location decision start
		Vector3 directionBallTraveling;
		float fBallSpeed;

		bool bBallGoesInTheOutfield = false;
		if ( UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f ) 
		{
			directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
			launchParams.fHeight = 0.0f;
			float fMinSpeed_BallSpeedFirstHalf = 7.00f;
			float fMaxSpeed_BallSpeedFirstHalf = 12.00f;
			launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed_BallSpeedFirstHalf, fMaxSpeed_BallSpeedFirstHalf);
			fBallSpeed = 140.00f;
			launchParams.fTime = launchParams.fDistance / fBallSpeed; 
			bBallGoesInTheOutfield = true;
		}
		else
		{
			directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
			launchParams.fHeight = 0.0f;
			float fMinSpeed_BallSpeedSecondHalf = 43.00f;
			float fMaxSpeed_BallSpeedSecondHalf = 45.00f;
			launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed_BallSpeedSecondHalf, fMaxSpeed_BallSpeedSecondHalf);
			fBallSpeed = 80.00f;
			launchParams.fTime = launchParams.fDistance / fBallSpeed; 
		}

		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, false, false, true);

		FieldingManager.SetFielderForGroundBall( iField );		
		FieldingManager.SetFielderDirectionForHardGrounder( av3InitialLocationOfFielders[ iField ] );
		FieldingManager.SetSingleTypeIsGrounder ( false );

		if ( launchParams.fHitAngle > 0 && launchParams.fHitAngle < 90 )
		{
			Vector3 estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
			
			float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
			float fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 
			if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder ) 
			{
				// Cannot get there, slow the ball down so the fielder reaches it in time
				fBallSpeed = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fTimeNeededForFielderToReachSpot;
				launchParams.fTime = launchParams.fDistance / fBallSpeed; 

			}
		}
		// -- location decision end

		// -- infielder feigning a catch decision start
		int iFakerField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, false, true, false);
		FieldingManager.SetFielderDirectionForInfielderFeigningCatch ( av3InitialLocationOfFielders[ iFakerField ] );

		Vector3 fakerTargetIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iFakerField ], FieldingManager.v3InfielderDirectionForFeigningCatch );
		// For the short kind, the angle is pushed at least 10 degrees away from the faking
		// infielder, or set to -5 or 95 when at or past the lines. Example: with the infielder at
		// 30, a ball at 35 → 40 and a ball at 25 → 20.
		if ( bBallGoesInTheOutfield ) 
		{
			if ( launchParams.fHitAngle > 0 && launchParams.fHitAngle < 90 )
			{
				if ( launchParams.fHitAngle > afAngleFromHomeToFielders[ iFakerField ] && launchParams.fHitAngle < afAngleFromHomeToFielders[ iFakerField ] + 10 )
				{
					launchParams.fHitAngle = afAngleFromHomeToFielders[ iFakerField ] + 10;
				}
				if ( launchParams.fHitAngle < afAngleFromHomeToFielders[ iFakerField ] && launchParams.fHitAngle > afAngleFromHomeToFielders[ iFakerField ] - 10 )
				{
					launchParams.fHitAngle = afAngleFromHomeToFielders[ iFakerField ] - 10;
				}
			}
			else if ( launchParams.fHitAngle <= 0 )
			{
				launchParams.fHitAngle = -5;
			}
			else if ( launchParams.fHitAngle >= 90 )
			{
				launchParams.fHitAngle = 95;
			}
		}

		// The feint is set up in both branches, with a fixed 1.0 value.
		FieldingManager.SetInfielderToFeignAtOutfieldSingle( iFakerField, 1.0f );
		// -- infielder feigning a catch decision end
	}
	
	/// <summary>
	/// Bunt popout: the offset form draws the final angle uniformly from 15 to 75 whatever the
	/// incoming angle. The ball carries 11-15 units at height 2 with a short 0.5-0.7 second flight.
	/// </summary>
	void DetermineHitBallPhysics_BuntPopout( LaunchBallParams launchParams )
	{
		bBallPopOut = true;
		launchParams.fHeight = 2.00f;
		float fMinHitAngle = 15.0f - launchParams.fHitAngle;
		float fMaxHitAngle = 75.0f - launchParams.fHitAngle;
		float fRandomizer = UnityEngine.Random.Range ( fMinHitAngle, fMaxHitAngle );
		launchParams.fHitAngle = launchParams.fHitAngle + fRandomizer;
		Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
		float fMinSpeed = 11.00f;
		float fMaxSpeed = 15.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed, fMaxSpeed);
		Vector3 v3BuntPopoutTargetLocation = new Vector3(directionBallTraveling.x * launchParams.fDistance, launchParams.fHeight, directionBallTraveling.z * launchParams.fDistance);
		int iField = FindNearestLegalFielderForHitTarget(v3BuntPopoutTargetLocation, true, true, true, false);
		float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, v3BuntPopoutTargetLocation, false );
		float fTimeForAutoParallaxForOthers = 1.00f;
		if ( fTimeNeededForFielderToReachSpot > fTimeForAutoParallaxForOthers ) 
		{
			fTimeForAutoParallaxForOthers = fTimeNeededForFielderToReachSpot;
		}

		float fPopTimePlayerNeedsToReactOrFieldTheCatch = 1.2f;
		if ( fTimeNeededForFielderToReachSpot > fPopTimePlayerNeedsToReactOrFieldTheCatch ) 
		{
			fPopTimePlayerNeedsToReactOrFieldTheCatch = fTimeNeededForFielderToReachSpot;
		}
		launchParams.fTime = UnityEngine.Random.Range(0.5f, 0.7f); // Pop ups should be shorter than normal fly outs because they're being bunted

	}

	/// <summary>
	/// Foul bunt: incoming angles above 45 go to 100-120 degrees and others to -30 to -10,
	/// travelling 8-15 units at a random 10-38 units per second.
	/// </summary>
	void DetermineHitBallPhysics_FoulBunt( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;
		float fMinHitAngle = 0.0f;
		float fMaxHitAngle = 0.0f;
		
		if ( launchParams.fHitAngle > 45 ) 
		{
			fMinHitAngle = 120.0f;
			fMaxHitAngle = 100.0f;
		} 
		else 
		{
			fMinHitAngle = -30.0f;
			fMaxHitAngle = -10.0f;
		}
		launchParams.fHitAngle = UnityEngine.Random.Range(fMinHitAngle, fMaxHitAngle);

		float fDistanceMinimum = 8.0f;
		float fDistanceMaximum = 15.0f;
		launchParams.fDistance = UnityEngine.Random.Range(fDistanceMinimum, fDistanceMaximum); // Foul near the homeplate area
		launchParams.fTime = launchParams.fDistance / UnityEngine.Random.Range(10.0f, 38.0f); 
	}

	/// <summary>
	/// Sacrifice bunt: lands at 55-68 degrees for incoming angles above 45, else 22-35. It rolls
	/// 2-5 units at 22-28 per second toward fielder 0 and is slowed if fielder 0 needs longer.
	/// </summary>
	void DetermineHitBallPhysics_SacrificeBuntRunnersAdvance( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;
		float fMinHitAngle = 0.0f;
		float fMaxHitAngle = 0.0f;
		
		if ( launchParams.fHitAngle > 45 ) 
		{
			fMinHitAngle = 55.00f - launchParams.fHitAngle;
			fMaxHitAngle = 68.00f - launchParams.fHitAngle;
		} 
		else 
		{
			fMinHitAngle = 22.00f - launchParams.fHitAngle;
			fMaxHitAngle = 35.00f - launchParams.fHitAngle;
		}
		float fRandomizer = UnityEngine.Random.Range( fMinHitAngle, fMaxHitAngle );
		launchParams.fHitAngle = launchParams.fHitAngle + fRandomizer;
		Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;

		float fMinimumDistanceForBall = 2.00f;
		float fMaximumDistanceForBall = 5.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinimumDistanceForBall, fMaximumDistanceForBall);
		float fBallGetThereTime = UnityEngine.Random.Range(22.00f, 28.00f);
		launchParams.fTime = launchParams.fDistance / fBallGetThereTime; 

		int iField = 0;

		FieldingManager.SetFielderForGroundBall( iField );		
		FieldingManager.SetFielderDirectionForHardGrounder ( av3InitialLocationOfFielders[ iField ] );

		Vector3 estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
		
		float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
		float fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallGetThereTime; 
		if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder ) 
		{
			// Cannot get there, slow the ball down because it takes the pitcher longer to get there
			fBallGetThereTime = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fTimeNeededForFielderToReachSpot;
			launchParams.fTime = launchParams.fDistance / fBallGetThereTime; 
		}

		fBallGetThereTime = launchParams.fDistance / launchParams.fTime;
	}

	/// <summary>
	/// Extra-base hit: a 72-75 unit grounder at 95-120 per second. Fair angles snap into four gap
	/// lanes, each storing a yaw in FieldingManager.angleDouble, and then the nearest outfielder
	/// and a second outfielder pursue it.
	/// </summary>
	void DetermineHitBallPhysics_TripleOrDouble( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;

		launchParams.fDistance = UnityEngine.Random.Range(72.0f, 75.0f);
		
		float fBallGetToSpotTimeSpeed = UnityEngine.Random.Range(95.0f, 120.0f);
		launchParams.fTime = launchParams.fDistance / fBallGetToSpotTimeSpeed; 
		
		if ( launchParams.fHitAngle > 0 && launchParams.fHitAngle < 90 )
		{
			if ( launchParams.fHitAngle < 30 )
			{
				launchParams.fHitAngle = 12; 
				FieldingManager.angleDouble = Quaternion.Euler ( 0.0f, 40.0f, 0.0f );
			}
			else if ( launchParams.fHitAngle < 45 )
			{
				launchParams.fHitAngle = 37; 
				FieldingManager.angleDouble = Quaternion.Euler ( 0.0f, 20.0f, 0.0f );
			}
			else if ( launchParams.fHitAngle < 60 )
			{
				launchParams.fHitAngle = 52; 
				FieldingManager.angleDouble = Quaternion.Euler ( 0.0f, -20.0f, 0.0f );
			}
			else
			{
				launchParams.fHitAngle = 77; 
				FieldingManager.angleDouble = Quaternion.Euler ( 0.0f, -40.0f, 0.0f );
			}
		}

		// Set fielder to go to the spot where the ball will land
		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, false, false, true);
		FieldingManager.SetFielderToPursueHomeRunOrExtraBaseHit(iField);
		// If the nearest is the right fielder, the centre fielder (angle above 45) or the left
		// fielder also chases; otherwise the right fielder does.
		if ( iField == (int)FieldingManager.DefensePosition.RightField ) // One more outfielder goes after the ball too
		{
			if ( launchParams.fHitAngle > 45 )
			{
				FieldingManager.SetSecondaryFielderToPursueHomeRunOrExtraBaseHit((int)FieldingManager.DefensePosition.CenterField);
			}
			else
			{
				FieldingManager.SetSecondaryFielderToPursueHomeRunOrExtraBaseHit((int)FieldingManager.DefensePosition.LeftField);
			}
			
		}
		else
		{
			FieldingManager.SetSecondaryFielderToPursueHomeRunOrExtraBaseHit((int)FieldingManager.DefensePosition.RightField);
		}
	}

	/// <summary>
	/// Home run: 100-110 units at 95-120 per second with the angle unchanged, using the same
	/// primary and secondary pursuit rule as extra-base hits.
	/// </summary>
	void DetermineHitBallPhysics_HomeRun( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;

		launchParams.fDistance = UnityEngine.Random.Range(100.0f, 110.0f);
		float fBallGetToSpotTimeSpeed = UnityEngine.Random.Range(95.0f, 120.0f);
		launchParams.fTime = launchParams.fDistance / fBallGetToSpotTimeSpeed; 
		
		int iField = FindNearestLegalFielderForHitAngle( launchParams.fHitAngle, false, false, true );
		FieldingManager.SetFielderToPursueHomeRunOrExtraBaseHit(iField);
		if ( iField == (int)FieldingManager.DefensePosition.RightField ) // One more outfielder goes after the ball too
		{
			if ( launchParams.fHitAngle > 45 )
			{
				FieldingManager.SetSecondaryFielderToPursueHomeRunOrExtraBaseHit((int)FieldingManager.DefensePosition.CenterField);
			}
			else
			{
				FieldingManager.SetSecondaryFielderToPursueHomeRunOrExtraBaseHit((int)FieldingManager.DefensePosition.LeftField);
			}
			
		}
		else
		{
			FieldingManager.SetSecondaryFielderToPursueHomeRunOrExtraBaseHit((int)FieldingManager.DefensePosition.RightField);
		}
	}

	/// <summary>
	/// Popout: height 3.5, 7-13 units along the current angle, with a 0.7-1.0 second flight.
	/// </summary>
	void DetermineHitBallPhysics_PopoutFoulout( LaunchBallParams launchParams )
	{
		bBallPopOut = true;
		launchParams.fHeight = 3.50f;
		Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
		float fMinSpeed = 7.00f;
		float fMaxSpeed = 13.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed, fMaxSpeed);
		Vector3 v3PopoutFoulTarget = new Vector3(directionBallTraveling.x * launchParams.fDistance, launchParams.fHeight, directionBallTraveling.z * launchParams.fDistance);
		int iField = FindNearestLegalFielderForHitTarget(v3PopoutFoulTarget, true, false, true, false);
		float fPopTimePlayerNeedsToReactOrFieldTheCatch = UnityEngine.Random.Range(0.7f, 1.0f);
		
		launchParams.fTime = fPopTimePlayerNeedsToReactOrFieldTheCatch; 
	}

	/// <summary>
	/// In-the-hole single: aimed between fielders 4 and 5, slightly nearer 5 by the 0.49/0.51
	/// weights. It rolls about 3.4-4.3 units (12-15 divided by 3.5) at 60-70 per second and is
	/// fielded by the nearest fielder, with the pitcher allowed.
	/// </summary>
	void DetermineHitBallPhysics_InfieldSingleInHole( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;
		float fMinSpeed = 12.00f;
		float fMaxSpeed = 15.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed, fMaxSpeed) / 3.5f;
		float fBallSpeed = UnityEngine.Random.Range(60.0f, 70.0f);
		launchParams.fHitAngle = afAngleFromHomeToFielders[ 4 ] * 0.49f + afAngleFromHomeToFielders[ 5 ] * 0.51f;
		launchParams.fTime = launchParams.fDistance / fBallSpeed; 

		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, true, true, false);
		FieldingManager.SetFielderForGroundBall( iField );
		FieldingManager.SetFielderDirectionForHardGrounder( av3InitialLocationOfFielders[ iField ] );
	}
	
	/// <summary>
	/// Fielder's-choice grounder: snaps into the same lanes as runners-advance grounders, without
	/// the +20 shift. It rolls 30-35 units scaled by 1/3.5, about 8.6-10, and goes through the
	/// two-pass reach check.
	/// </summary>
	void DetermineHitBallPhysics_GroundOutPossibleFieldersChoice( LaunchBallParams launchParams )
	{
		GameData gameData = AppManager.instance.ActiveGame;

		if ( launchParams.fHitAngle > 0 && launchParams.fHitAngle < 40 )
		{
			launchParams.fHitAngle = 30; 
		}
		else if ( launchParams.fHitAngle < 50 ) 
		{
			launchParams.fHitAngle = 45; 
		}
		else if ( launchParams.fHitAngle < 80 ) 
		{
			launchParams.fHitAngle = 60; 
		}
		else if ( launchParams.fHitAngle < 90 ) 
		{
			launchParams.fHitAngle = 85; 
		}

		launchParams.fHeight = 0.0f;
		float fChance = UnityEngine.Random.Range(0.0f, 1.0f);
		bool bFloatOverTheGround = true;

		float fMinSpeed = 30.0f;
		float fMaxSpeed = 35.0f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinSpeed, fMaxSpeed);

		float fBallSpeed;
		// Fast (85-90) unless the 10% roll hits, there is no runner on first with fewer than two
		// outs, and the angle is 42 or less; then 65-70.
		if ( UnityEngine.Random.Range(0.0f, 1.0f) > 0.1f || ( gameData.ManOnBase(1) && gameData.Scoreboard.Outs < 2 || launchParams.fHitAngle > 42.0f ) )
		{
			fBallSpeed = UnityEngine.Random.Range(85.0f, 90.0f);
		}
		else
		{
			fBallSpeed = UnityEngine.Random.Range(65.0f, 70.0f);
		}
		launchParams.fDistance = launchParams.fDistance / 3.5f;
		launchParams.fTime = launchParams.fDistance / fBallSpeed; 
		
		bool bPlayerIsIntendedToBeSentMovingTowards2ndBaseBecauseRunnerOn1st = false;
		// With a runner on first and fewer than two outs, a ball between -4 and 16 degrees moves
		// 16 degrees further, and a second-base pick is switched to the third-base position.
		if ( gameData.ManOnBase(1) && gameData.Scoreboard.Outs < 2 && launchParams.fHitAngle > 0 - 4.0f && launchParams.fHitAngle < 16.0f )
		{
			launchParams.fHitAngle += 16.0f;
			bPlayerIsIntendedToBeSentMovingTowards2ndBaseBecauseRunnerOn1st = true;
		}

		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, bFloatOverTheGround, true, false);
		
		if ( bPlayerIsIntendedToBeSentMovingTowards2ndBaseBecauseRunnerOn1st && iField == (int)FieldingManager.DefensePosition.SecondBase )
		{
			iField = (int)FieldingManager.DefensePosition.ThirdBase; 
		}

		FieldingManager.SetFielderForGroundBall( iField );		
		FieldingManager.SetFielderDirectionForHardGrounder( av3InitialLocationOfFielders[ iField ] );

		Vector3 directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
		Vector3 estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
		
		// Same two-pass reach check as the double-play grounder, between -1 and 91 degrees.
		if ( ( launchParams.fHitAngle > 0 - 1.0f && launchParams.fHitAngle < 90 + 1.0f ) )
		{
			float fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
			float fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 
			
			if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder ) 
			{
				// Cannot get there, try once more

				if ( bPlayerIsIntendedToBeSentMovingTowards2ndBaseBecauseRunnerOn1st && iField == (int)FieldingManager.DefensePosition.SecondBase )
				{
					iField = (int)FieldingManager.DefensePosition.ThirdBase; 
					FieldingManager.SetFielderForGroundBall( iField );
				}

				float fBallAndFielderAngleDeviationDivided = ( launchParams.fHitAngle - afAngleFromHomeToFielders[ iField ] ) * 0.5f;
				launchParams.fHitAngle = launchParams.fHitAngle - fBallAndFielderAngleDeviationDivided;
				
				directionBallTraveling = Quaternion.Euler(0, -launchParams.fHitAngle, 0) * Vector3.right;
				estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer = TrajectoryManager.Calculate2DIntersectionPoint( launchParams.v3BallStartPos, directionBallTraveling, av3InitialLocationOfFielders[ iField ], FieldingManager.v3FielderDirectionForHardGrounder );
				fTimeNeededForFielderToReachSpot = GetRoughMinimumTimeNeededForFielderToGetToSpot( iField, estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer, true );
				fTimeBallTakesToReachFielder = estimatedFielderIntersectionTargetBallWillBeGoingThroughWhenReachingPlayer.magnitude / fBallSpeed; 

				if ( fTimeNeededForFielderToReachSpot > fTimeBallTakesToReachFielder )
				{					
					// Still cannot get there, send the ball straight at the fielder instead
					launchParams.fHitAngle = afAngleFromHomeToFielders[ iField ];					
				}
			}
		}

		fBallSpeed = launchParams.fDistance / launchParams.fTime;
	}

	/// <summary>
	/// Bunt single: lands at 70-85 degrees for incoming angles above 45, else 3-10. It travels 5-6
	/// units at 15-20 per second and is fielded by the nearest fielder, with the pitcher allowed.
	/// </summary>
	void DetermineHitBallPhysics_SingleOnBunt( LaunchBallParams launchParams )
	{
		launchParams.fHeight = 0.0f;
		float fMinHitAngle = 0.0f;
		float fMaxHitAngle = 0.0f;
		
		if ( launchParams.fHitAngle > 45 ) 
		{
			fMinHitAngle = 70.00f;
			fMaxHitAngle = 85.00f;
		} 
		else 
		{
			fMinHitAngle = 3.00f;
			fMaxHitAngle = 10.00f;
		}
		launchParams.fHitAngle = UnityEngine.Random.Range( fMinHitAngle, fMaxHitAngle );
		
		float fMinimumDistanceForBall = 5.00f;
		float fMaximumDistanceForBall = 6.00f;
		launchParams.fDistance = UnityEngine.Random.Range(fMinimumDistanceForBall, fMaximumDistanceForBall);
		float fBallGetThereTime = UnityEngine.Random.Range(15.00f, 20.00f);
		launchParams.fTime = launchParams.fDistance / fBallGetThereTime; 

		int iField = FindNearestLegalFielderForHitAngle(launchParams.fHitAngle, true, true, false);
		FieldingManager.SetFielderForGroundBall( iField );		
		FieldingManager.SetFielderDirectionForHardGrounder( av3InitialLocationOfFielders[ iField ] );
	}
	
	/// <summary>
	/// Converts the final parameters into an end point and speed for
	/// FieldingManager.LaunchBallAfterHit. The end point is start + direction × distance with y set
	/// to the height, the speed is distance / time passed at a quarter, and a sideways term is
	/// added. It also derives fCameraRelativeHitAngle. Both spin outputs are returned as zero.
	/// </summary>
	void DoLaunchBall(LaunchBallParams launchParams, out Vector3 spinRotationAxis, out float spinRotationSpeed)
	{
		Vector3 directionBallTraveling = Quaternion.Euler(0, -fFinalHitAngleUsed, 0) * Vector3.right;

		Vector3 v3HitEnd = Vector3.zero;
		v3HitEnd.x = directionBallTraveling.x * launchParams.fDistance;
		v3HitEnd.y = launchParams.fHeight;
		v3HitEnd.z = directionBallTraveling.z * launchParams.fDistance;

		float fDistanceToBeTraveledPerSeconds = launchParams.fDistance / launchParams.fTime;

		// Add ball start pos
		v3HitEnd.x = v3HitEnd.x + launchParams.v3BallStartPos.x;
		v3HitEnd.z = v3HitEnd.z + launchParams.v3BallStartPos.z;

		// Determine spin - use fHitAngle - 45 to see velocity
		float fNotParallelComponentToZAxis = (fFinalHitAngleUsed - 45.0f) / 70.0f;
		// Angles over 180 are first wrapped to negative, so 350 is treated as -10.
		if ( fFinalHitAngleUsed > 180.0f )
		{
			fNotParallelComponentToZAxis = ((fFinalHitAngleUsed - 360.0f) - 45.0f) / 70.0f;
		}

		// do 0 to 1 on distance (divide by 30)
		fNotParallelComponentToZAxis = fNotParallelComponentToZAxis * ( launchParams.fDistance / 30.0f );

		if ( fDistanceToBeTraveledPerSeconds > 80.0f ) 
		{
			fNotParallelComponentToZAxis = fNotParallelComponentToZAxis * 1.1f; // Increase offcenter for fast hits
		}

		if ( launchParams.fDistance < 50.0f ) // No spin on short hits
		{
			fNotParallelComponentToZAxis = 0.0f;
		} 

		// For CameraRelativeHitAngle
		Vector3 z = Vector3.zero;
		// The start is subtracted back out, leaving the planar direction times distance plus the
		// height in y.
		Vector3 v3DirectionBallTookFromHome = v3HitEnd - launchParams.v3BallStartPos;
		// An x of 0 means the ball went straight along z.
		if ( v3DirectionBallTookFromHome.x == 0 ) 
		{
			fCameraRelativeHitAngle = 90;
		} 
		else 
		{
			bool bBallWasHitLeft = false;
			bool bBallWasInFairTerritory = false;
			// Folds the direction into the first quadrant, takes the angle there, then restores
			// it. Negative x with negative z adds 180, negative x alone mirrors about 90, and
			// negative z alone negates. Example: (-1, 0, 1) gives 45, mirrored to 135.
			if ( v3DirectionBallTookFromHome.x < 0 ) 
			{
				v3DirectionBallTookFromHome.x = -v3DirectionBallTookFromHome.x;
				bBallWasHitLeft = true; 
			}
			if ( v3DirectionBallTookFromHome.z < 0 ) 
			{
				v3DirectionBallTookFromHome.z = -v3DirectionBallTookFromHome.z;
				bBallWasInFairTerritory = true; 
			}

			fCameraRelativeHitAngle = Mathf.Atan ( v3DirectionBallTookFromHome.z / v3DirectionBallTookFromHome.x ) * 57.29577951f; // rad to deg
			if ( bBallWasHitLeft && bBallWasInFairTerritory ) 
			{
				fCameraRelativeHitAngle = fCameraRelativeHitAngle + 180;
			}
			else if ( bBallWasHitLeft ) 
			{
				fCameraRelativeHitAngle = fCameraRelativeHitAngle + 2.0f * ( 90.0f - fCameraRelativeHitAngle );
			}
			else if ( bBallWasInFairTerritory ) 
			{
				fCameraRelativeHitAngle = -fCameraRelativeHitAngle;
			}
		}
		// The launcher receives a quarter of the distance per second as its speed argument.
		MonoInstance<FieldingManager>.instance.LaunchBallAfterHit( launchParams.v3BallStartPos, v3HitEnd, fDistanceToBeTraveledPerSeconds * 0.25f, fNotParallelComponentToZAxis, out z );
		spinRotationAxis = Vector3.zero;
		spinRotationSpeed = 0;
	}
	
	public void Reset()
	{
		ResetHitResult();
	}

	/// <summary>
	/// These set hitResult directly for outcomes decided elsewhere, so the banner text and
	/// UpdateGameStatusAtEndOfPlay treat them like any computed result.
	/// </summary>
	public void ForceHitResultToFoul()
	{
		hitResult = EHitResult.Foul;
	}

	public void ResetHitResult()
	{
		hitResult = EHitResult.None;
	}

	public void ForceHitResultToStrikeout()
	{
		hitResult = EHitResult.Strikeout;
	}

	public void ForceHitResultToWalk()
	{
		hitResult = EHitResult.Walk;
	}

	public void ForceHitResultToHitByPitch()
	{
		hitResult = EHitResult.HitByPitch;
	}
	
	/// <summary>
	/// Records a fielder's start position, its distance from the origin, and its angle from +x via
	/// Vector3.Angle, which is unsigned (0-180) and includes y. A position with x of 0 is stored as
	/// exactly 90.
	/// </summary>
	public void InitAngleAndDistanceFromHomeToFielder( int iFielder, Vector3 v3Location )
	{
		float fAngle;
		if ( v3Location.x != 0 ) 
		{
			fAngle = Vector3.Angle ( Vector3.right, v3Location );
		} 
		else 
		{
			fAngle = 90;
		}
		afAngleFromHomeToFielders[ iFielder ] = fAngle;
		afDistanceFromHomeToFielders[ iFielder ] = v3Location.magnitude;
		av3InitialLocationOfFielders[ iFielder ] = v3Location;
	}
	
	/// <summary>
	/// Finds the nearest allowed fielder to a point by planar distance, checking catcher, pitcher,
	/// infielders 2-5 and outfielders 6-8 in that order. A later candidate must be strictly closer,
	/// so earlier ones win ties. Returns -1 when every group is disallowed.
	/// </summary>
	public int FindNearestLegalFielderForHitTarget ( Vector3 v3HitTarget, bool bCatcherLegal, bool bPitcherLegal, bool bInfieldersLegal, bool bOutfieldersLegal )
	{
		int iField = -1;
		float fMinimumDistanceForBall = 99999;
		v3HitTarget.y = 0.0f;
		if ( bCatcherLegal )
		{
			Vector3 v3SpotDifference = v3HitTarget - av3InitialLocationOfFielders[ 1 ];
			float fDistance = v3SpotDifference.magnitude;
			iField = 1;
			fMinimumDistanceForBall = fDistance;
		}
		if ( bPitcherLegal )
		{
			Vector3 v3SpotDifference = v3HitTarget - av3InitialLocationOfFielders[ 0 ];
			float fDistance = v3SpotDifference.magnitude;
			if ( iField == -1 || fDistance < fMinimumDistanceForBall )
			{
				iField = 0;
				fMinimumDistanceForBall = fDistance;
			}			
		}
		if ( bInfieldersLegal )
		{
			for ( int iConsiderField = 2; iConsiderField <= 5; iConsiderField++ )
			{
				Vector3 v3SpotDifference = v3HitTarget - av3InitialLocationOfFielders[ iConsiderField ];
				float fDistance = v3SpotDifference.magnitude;
				if ( iField == -1 || fDistance < fMinimumDistanceForBall )
				{
					iField = iConsiderField;
					fMinimumDistanceForBall = fDistance;
				}			
			}
		}
		if ( bOutfieldersLegal )
		{
			for ( int iConsiderField = 6; iConsiderField <= 8; iConsiderField++ )
			{
				Vector3 v3SpotDifference = v3HitTarget - av3InitialLocationOfFielders[ iConsiderField ];
				float fDistance = v3SpotDifference.magnitude;
				if ( iField == -1 || fDistance < fMinimumDistanceForBall )
				{
					iField = iConsiderField;
					fMinimumDistanceForBall = fDistance;
				}			
			}
		}
		return iField;
	}
	
	/// <summary>
	/// Same search by absolute angle difference from the stored fielder angles; the catcher is
	/// never a candidate. Returns -1 when nothing is allowed.
	/// </summary>
	int FindNearestLegalFielderForHitAngle( float fHitAngle, bool bPitcherLegal, bool bInfieldersLegal, bool bOutfieldersLegal )
	{
		int iField = -1;
		float fMinimumAngleDifference = 359.0f;
		if ( bPitcherLegal )
		{
			iField = 0;
			float fAngleDifference = fHitAngle - afAngleFromHomeToFielders[ 0 ];
			if ( fAngleDifference < 0 )
			{
				fAngleDifference = -fAngleDifference;
			}
			fMinimumAngleDifference = fAngleDifference;
		}
		if ( bInfieldersLegal )
		{
			for ( int iConsiderField = 2; iConsiderField <= 5; iConsiderField++ )
			{
				float fAngleDifference = fHitAngle - afAngleFromHomeToFielders[ iConsiderField ];
				if ( fAngleDifference < 0 )
				{
					fAngleDifference = -fAngleDifference;
				}
				if ( iField == -1 || fAngleDifference < fMinimumAngleDifference )
				{
					iField = iConsiderField;
					fMinimumAngleDifference = fAngleDifference;
				}
			}
		}
		if ( bOutfieldersLegal )
		{
			for ( int iConsiderField = 6; iConsiderField <= 8; iConsiderField++ )
			{
				float fAngleDifference = fHitAngle - afAngleFromHomeToFielders[ iConsiderField ];
				if ( fAngleDifference < 0 )
				{
					fAngleDifference = -fAngleDifference;
				}
				if ( iField == -1 || fAngleDifference < fMinimumAngleDifference )
				{
					iField = iConsiderField;
					fMinimumAngleDifference = fAngleDifference;
				}
			}
		}

		return iField;
	}

	/// <summary>
	/// Rough run time. A fielder reaches 35 units per second after an acceleration phase of 0.8 s
	/// (super fast) or about 2.59 s, covering 35 × t / 2 units (14, or about 45.4). Shorter runs
	/// use sqrt(2d / 13.5); longer ones add the rest at 35 per second. The result is scaled by 0.7.
	/// Example: super fast over 20 units gives 0.8 + 6 / 35 ≈ 0.97, times 0.7 ≈ 0.68 s.
	/// </summary>
	float GetRoughMinimumTimeNeededForFielderToGetToSpot( int iFielder, Vector3 v3Spot, bool bCanGoSuperFast )
	{
		v3Spot.y = 0.0f;
		float fTime;
		float fAccelerationTime;
		Vector3 v3SpotDifference = v3Spot - av3InitialLocationOfFielders[ iFielder ];
		float fDistance = v3SpotDifference.magnitude;
		if ( bCanGoSuperFast )
		{
			fAccelerationTime = 0.8f;
		}
		else
		{
			fAccelerationTime = 2.592592f;
		}

		float fAccelerationDistance = 35.0f * fAccelerationTime / 2.0f;
		if ( fAccelerationDistance > fDistance )
		{
			fTime = (float)System.Math.Sqrt( 2.0f * fDistance / 13.5 );
		}
		else
		{
			float fRemainingDistance = fDistance - fAccelerationDistance;
			float fRemainingTime = fRemainingDistance / 35.0f;
			fTime = fAccelerationTime + fRemainingTime;
		}
		return fTime * 0.7f;
	}

	/// <summary>
	/// True only for the three infield single results.
	/// </summary>
	public bool IsPlayOverHitFieldedInInfield()
	{
		bool bPlayOver = false;
		EHitResult currentHitResult = hitResult;
		if ( currentHitResult != EHitResult.SingleOnBunt && currentHitResult != EHitResult.InfieldSingle && currentHitResult != EHitResult.InfieldSingleInHole )
		{
			return bPlayOver;
		}
		return true;
	}

	/// <summary>
	/// Double-play grounders end when the ball reaches base 1 or when there are already two outs.
	/// Fielder's-choice grounders end at base 1 or 2 or with two outs. Every other result ends at
	/// any base.
	/// </summary>
	public bool IsPlayOverWhenBallAtBase( int iBase )
	{
		bool bPlayOver = false;
		GameData gameData = AppManager.instance.ActiveGame;

		switch ( hitResult )
		{
			case EHitResult.GroundOutPossibleDP:
				if ( gameData.Scoreboard.Outs != 2 && iBase != 1 )
				{
					return bPlayOver;
				}
				break;
			case EHitResult.GroundOutPossibleFieldersChoice:
				if ( gameData.Scoreboard.Outs != 2 && iBase != 1 && iBase != 2 )
				{
					return bPlayOver;
				}
				break;
			default:
				break;
		}
		return true;
	}

	/// <summary>
	/// Applies only to grounders landing very close to home. Under 25 degrees it projects the ball
	/// forward to x = 25 and overrides when z would then be negative; otherwise it projects to z =
	/// 25 and tests x. Time defaults to 1 when the ball is not moving toward that line. Example:
	/// position (5, 0, 1) and velocity (10, 0, -1) give t = 2 and z = -1, so it overrides.
	/// </summary>
	public bool ShouldWeOverrideAFairLandingSpotOnAGrounder ( Ball ball )
	{
		bool bOverride = false;
		if ( ball.IsLandingPositionVeryCloseToHomePlate() ) {	// Ball is very close to home plate
			Vector3 positionBall = ball.CurrentPosition();
			Vector3 velocityBall = ball.CurrentVelocity();
			if ( this.fFinalHitAngleUsed < 25 ) { 		// First half hit zone
				float fDistanceCapToSendTraveledBaseBaseBall = 25.0f - positionBall.x;

				float fTimeToBaseBall = 1.0f;
				if ( velocityBall.x > 0 ) {
					fTimeToBaseBall = fDistanceCapToSendTraveledBaseBaseBall / velocityBall.x;
				}
				float fHowMuchTowardBaseBall = positionBall.z + velocityBall.z * fTimeToBaseBall;
				if ( fHowMuchTowardBaseBall < 0 ) {
					bOverride = true;
				}
			} else {									// Second half
				float fDistanceCapToSendTraveledBaseBaseBall = 25.0f - positionBall.z;

				float fTimeToBaseBall = 1.0f;
				if ( velocityBall.z > 0 ) {
					fTimeToBaseBall = fDistanceCapToSendTraveledBaseBaseBall / velocityBall.z;
				}
				float fHowMuchTowardBaseBall = positionBall.x + velocityBall.x * fTimeToBaseBall;
				if ( fHowMuchTowardBaseBall < 0 ) {
					bOverride = true;
				}
			}
		}
		return bOverride;
	}

	/// <summary>
	/// Mirror of the fair check: it splits at 45 degrees and overrides when the projected
	/// coordinate is 0 or more.
	/// </summary>
	public bool ShouldWeOverrideAFoulLandingSpotOnAGrounder ( Ball ball )
	{
		bool bOverride = false;
		if ( ball.IsLandingPositionVeryCloseToHomePlate() ) {
			Vector3 positionBall = ball.CurrentPosition();
			Vector3 velocityBall = ball.CurrentVelocity();
			if ( this.fFinalHitAngleUsed < 45 ) { 		// First half hit zone
				float fDistanceCapToSendTraveledBaseBaseBall = 25.0f - positionBall.x;

				float fTimeToBaseBall = 1.0f;
				if ( velocityBall.x > 0 ) {
					fTimeToBaseBall = fDistanceCapToSendTraveledBaseBaseBall / velocityBall.x;
				}
				float fHowMuchTowardBaseBall = positionBall.z + velocityBall.z * fTimeToBaseBall;
				if ( fHowMuchTowardBaseBall >= 0 ) {
					bOverride = true;
				}
			} else {									// Second half
				float fDistanceCapToSendTraveledBaseBaseBall = 25.0f - positionBall.z;

				float fTimeToBaseBall = 1.0f;
				if ( velocityBall.z > 0 ) {
					fTimeToBaseBall = fDistanceCapToSendTraveledBaseBaseBall / velocityBall.z;
				}
				float fHowMuchTowardBaseBall = positionBall.x + velocityBall.x * fTimeToBaseBall;
				if ( fHowMuchTowardBaseBall >= 0 ) {
					bOverride = true;
				}
			}
		}
		return bOverride;
	}

	/// <summary>
	/// Never applies in ThrowBall style. Offers the extra-base choice on a double with a runner on
	/// third; on a single with a runner on third, or a runner on second and an angle under 60; and
	/// on a fly out with a runner on third and fewer than three outs. A value of -1 means the base
	/// is empty.
	/// </summary>
	public bool ShouldUserGetChoiceForExtraBase(bool bDidRunsScore)
	{
		if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.ThrowBall )
		{
			return false;
		}

		GameData gameData = AppManager.instance.ActiveGame;

		if ( hitResult == EHitResult.Double && gameData.Scoreboard.PlayerOnThird != -1  )
		{
			return true;
		}

		if ( hitResult == EHitResult.Single )
		{
			if ( gameData.Scoreboard.PlayerOnThird != -1 || ( gameData.Scoreboard.PlayerOnSecond != -1 && this.fFinalHitAngleUsed < 60 ) )
			{
				return true;
			}
		}

		if ( hitResult == EHitResult.FlyOut && gameData.Scoreboard.Outs < 3 && gameData.Scoreboard.PlayerOnThird != -1  )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Rolls the lead runner's extra-base try, aiming at home if third is occupied and at third
	/// otherwise. It then saves the old result and overwrites hitResult with SafeGoingForExtraBase
	/// or OutGoingForExtraBase.
	/// </summary>
	public void DetermineIfRunnerMakesExtraBaseSafely(int iRating, Ball ball)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		TeamData battingTeam;
		TeamData fieldingTeam;
		if ( (int)gameData.Scoreboard.InningHalf == (int)(EInningHalf.Top) )
		{
			battingTeam = gameData.VisitingTeam;
			fieldingTeam = gameData.HomeTeam;
		}
		else
		{
			battingTeam = gameData.HomeTeam;
			fieldingTeam = gameData.VisitingTeam;
		}

		int iBase;
		if ( gameData.ManOnBase(3) ) 
		{
			iBase = 4;
		} 
		else 
		{
			iBase = 3;
		}

		// iRating is the runner's speed
		float fSafeChance = 0.95f - BATTING_AVERAGE_AGAINST_HANDEDNESS_DISADVANTAGE_LEFT_HANDED_PITCHER * ( 90 - iRating );
		// The base chance is 0.95 minus 0.009 per speed point under 90 (speed 60 → 0.68). With a
		// ball, its distance from the origin, or from the point z = 24 when aiming at third,
		// raises the chance when close and lowers it beyond 80.
		if ( ball != null ) 
		{
			Vector3 target = ball.CurrentPosition();
			target.y = 0.0f;
			if ( iBase == 3 ) 
			{
				target.z -= 24.0f;
			}
			float fMagnitude = target.magnitude;

			// Closeness closes part of the gap to 1: under 40 by 75%, under 50 by half, under 60
			// by a third. Beyond 80, a quarter of the gap is taken off. Example: 0.68 at distance
			// 45 → 0.84.
			if ( fMagnitude < 40 )
			{
				fSafeChance += (1.0f - fSafeChance) * 0.75f;
			}
			else if ( fMagnitude < 50 ) 
			{
				fSafeChance += (1.0f - fSafeChance) * 0.50f;
			}
			else if ( fMagnitude < 60 ) 
			{
				fSafeChance += (1.0f - fSafeChance) * 0.33f;
			}
			else if ( fMagnitude > 80 ) 
			{
				fSafeChance -= (1.0f - fSafeChance) * 0.25f;
			}
		}
		
		int iBaseCoachingLevel = battingTeam.RosterData.GetUpgradeLevel(EUpgradeCategory.BaseCoach);
		int iOutfieldArmsCoachingLevel = fieldingTeam.RosterData.GetUpgradeLevel(EUpgradeCategory.OutfieldArms);

		// Cap the outfield arms penalty per upgrade level at 5%
		float fSafeChance_OutfieldPenalty = fSafeChance / 10.0f;

		// Per upgrade level, outfield arms subtract a tenth of the chance, capped at 0.05, and
		// base coaching adds a tenth of the remaining out chance, capped at 0.035. Example: 0.84
		// with one arms level → 0.79, then one coaching level → 0.811.
		if ( 0.05f < fSafeChance_OutfieldPenalty ) 
		{
			fSafeChance_OutfieldPenalty = 0.05f;
		}

		fSafeChance = fSafeChance - fSafeChance_OutfieldPenalty * iOutfieldArmsCoachingLevel;
		float fOutChance = 1.0f - fSafeChance;

		float fSafeChance_BasePerformanceBonus = fOutChance / 10.0f;

		// if you get more than 3.5% bonus points for bases, it will be too much
		if ( 0.035f < fSafeChance_BasePerformanceBonus )
		{
			fSafeChance_BasePerformanceBonus = 0.035f;
		}
		fSafeChance = fSafeChance + fSafeChance_BasePerformanceBonus * iBaseCoachingLevel;

		float fRand = UnityEngine.Random.Range(0.0f, 1.0f);
		// Saved before the overwrite so the stats update can see the play that preceded the try.
		hitResultBeforeRunnerMostRecentlyTriedForExtraBase = hitResult;
		if ( fRand < fSafeChance ) 
		{
			hitResult = EHitResult.SafeGoingForExtraBase;
		} 
		else 
		{
			hitResult = EHitResult.OutGoingForExtraBase;
		}
	}

	/// <summary>
	/// Never applies in ThrowBall style. Only on a 0-0 count with a runner on first or second and
	/// third empty, and then with a 0.5% chance.
	/// </summary>
	public bool ShouldTheCatcherAllowAPassedBall()
	{
		if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.ThrowBall )
		{
			return false;
		}
		
		bool bPassedBall = false;
		GameData gameData = AppManager.instance.ActiveGame;

		if ( gameData.Scoreboard.Balls == 0 && gameData.Scoreboard.Strikes == 0 )
		{
			if ( gameData.ManOnBase(1) || gameData.ManOnBase(2) )
			{
				if ( !gameData.ManOnBase(3) && UnityEngine.Random.Range(0.0f, 1.0f) < 0.005 )
				{
					bPassedBall = true;
				}
			}
		}

		return bPassedBall;
	}

	/// <summary>
	/// Same situation as the passed ball. The chance is 0.025 plus 0.0005 per fatigue-adjusted
	/// control point under 50 (control floored at 10, so at most 0.045), and minus the same per
	/// point above 50. Control 90 gives 0.005 and control 100 gives 0.
	/// </summary>
	public bool ShouldThePitcherThrowAWildPitch(PlayerData pitcher)
	{
		if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.ThrowBall )
		{
			return false;
		}

		bool bWildPitch = false;
		GameData gameData = AppManager.instance.ActiveGame;

		if ( gameData.Scoreboard.Balls == 0 && gameData.Scoreboard.Strikes == 0 )
		{
			if ( gameData.ManOnBase(1) || gameData.ManOnBase(2) )
			{
				if ( gameData.ManOnBase(3) )
				{
					return false;
				}

				int iControlRating = pitcher.ControlRating;
				iControlRating = GetModifiedControlRatingDueToCurrentPitcherFatigue ( iControlRating );

				if ( iControlRating < 10 )
				{
					iControlRating = 10;
				}

				float fChance = 0.025f;
				if ( iControlRating < 50 )
				{
					fChance += ( 50 - iControlRating ) * 0.0005f;
				}
				else if ( iControlRating > 5 )
				{
					fChance -= ( iControlRating - 50 ) * 0.0005f;
				}

				if ( UnityEngine.Random.Range(0.0f, 1.0f) < fChance )
				{
					bWildPitch = true;
				}
			}
		}

		return bWildPitch;
	}

	/// <summary>
	/// ThrowBall style: a pitch the pitcher reports as hitting the batter counts 60% of the time.
	/// Otherwise it needs a 0-0 count with third empty, an expected walk (or bSim), and HitBall
	/// style. The chance is then 0.055 plus 0.0008 per fatigue-adjusted control point under 50, or
	/// minus 0.002 per point above, so control 70 gives 0.015 and control 80 or more never hits.
	/// </summary>
	public bool ShouldBatterBeHitByAPitch( PlayerData pitcher, PlayerData batter, bool bSim = false )
	{
		if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.ThrowBall )
		{
			if ( MonoInstance<FieldingManager>.instance.Pitcher.IsHitByPitch ( batter ) && UnityEngine.Random.Range( 0.0f, 1.0f) < 0.6f )
			{
				return true;
			}
			return false;
		}

		GameData gameData = AppManager.instance.ActiveGame;

		bool bHitByPitch = false;

		if ( gameData.Scoreboard.Balls == 0 && gameData.Scoreboard.Strikes == 0 && !gameData.ManOnBase(3) )
		{
			if ( atBatExpectedStyle == EAtBatExpectedStyle.Walk || bSim ) 
			{
				int iControlRating = pitcher.ControlRating;
				iControlRating = GetModifiedControlRatingDueToCurrentPitcherFatigue ( iControlRating );

				if ( (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.HitBall )
				{
					if ( iControlRating < 10 )
					{
						iControlRating = 10;
					}

					float fChance = 0.055f;
					if ( iControlRating < 50 )
					{
						fChance += ( 50 - iControlRating ) * 0.0008f;
					}
					else if ( iControlRating > 50 )
					{
						fChance -= ( iControlRating - 50 ) * 0.0020f;
					}

					if ( UnityEngine.Random.Range(0.0f, 1.0f) < fChance )
					{
						bHitByPitch = true;
					}
				}
			}
		}

		return bHitByPitch;
	}
	
	/// <summary>
	/// Offers a bunt only with fewer than two outs, a pitcher present, raw stuff beating hitting by
	/// more than 20, and at least one runner on base but not both first and second.
	/// </summary>
	public bool ShouldUserGetChoiceForBunt()
	{
		GameData gameData = AppManager.instance.ActiveGame;
		if ( gameData.Scoreboard.Outs < 2 ) 
		{
			if ( MonoInstance<FieldingManager>.instance.Pitcher == null ) 
			{
				return false;
			}
			if ( MonoInstance<FieldingManager>.instance.Pitcher.Data.StuffRating - MonoInstance<FieldingManager>.instance.Batter.Data.HittingRating > 20 ) 
			{
				if ( gameData.ManOnBase(1) && gameData.ManOnBase(2) ) 
				{
					return false;
				} 
				else if ( !gameData.ManOnBase(1) && !gameData.ManOnBase(2) && !gameData.ManOnBase(3) )
				{
					return false;
				} 
				else 
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Needs fewer than three balls, two strikes and two outs. A runner on first with second open
	/// is offered the steal 80% of the time against a right-handed pitcher, else 20%. If that does
	/// not return, a runner on second with third open gets a separate 60% roll.
	/// </summary>
	public bool ShouldUserGetChoiceForSteal()
	{
		GameData gameData = AppManager.instance.ActiveGame;
		if ( gameData.Scoreboard.Balls < 3 && gameData.Scoreboard.Strikes < 2 && gameData.Scoreboard.Outs < 2 ) 
		{
			if ( gameData.ManOnBase(1) && !gameData.ManOnBase(2) )
			{
				float fChance;
				if ( MonoInstance<FieldingManager>.instance.Pitcher.Data.Handedness == EHandedness.Right )
				{
					fChance = 0.80f;
				}
				else
				{
					fChance = 0.20f;
				}
				float f = UnityEngine.Random.Range(0.0f, 1.0f);
				if ( f < fChance ) 
				{
					return true;
				}
			}
			if ( gameData.ManOnBase(2) && !gameData.ManOnBase(3) )
			{
				float fChance = 0.60f;
				float f = UnityEngine.Random.Range(0.0f, 1.0f);
				if ( f < fChance ) 
				{
					return true;
				}
			}
		} 

		return false;
	}

	/// <summary>
	/// Rolls the steal: a runner on first with second open goes for second; otherwise the runner on
	/// second goes for third. The base chance for second is 0.90 minus 0.008 per speed point under
	/// 90 (speed 70 → 0.74); for third it is 0.55 minus 0.0075 per point (speed 70 → 0.40).
	/// </summary>
	public void DetermineIfRunnerStealsSafely()
	{
		GameData gameData = AppManager.instance.ActiveGame;

		float fBaseChance;
		PlayerData runnerData;
		int iBase;
		if ( gameData.ManOnBase(1) && !gameData.ManOnBase(2) ) 
		{
			runnerData = AppManager.instance.StorageManager.BatterDataList.getByID( gameData.Scoreboard.PlayerOnFirst );
			iBase = 2;
		} 
		else 
		{
			runnerData = AppManager.instance.StorageManager.BatterDataList.getByID( gameData.Scoreboard.PlayerOnSecond );
			iBase = 3;
		}
		int iRating = runnerData.SpeedRating;

		TeamData battingTeam;
		TeamData fieldingTeam;
		if ( (int)gameData.Scoreboard.InningHalf == (int)(EInningHalf.Top) )
		{
			battingTeam = gameData.HomeTeam;
			fieldingTeam = gameData.VisitingTeam;
		}
		else
		{
			battingTeam = gameData.VisitingTeam;
			fieldingTeam = gameData.HomeTeam;
		}

		if ( iBase == 2 ) 
		{
			fBaseChance = 0.90f - STRIKEOUT_CHANCE_INCREASE_PER_CATCHER_PITCH_CALLING * ( 90 - iRating );
		} 
		else 
		{
			fBaseChance = 0.55f - 0.0075f * ( 90 - iRating );
		}

		int iCatcherArmCoachingLevel = battingTeam.RosterData.GetUpgradeLevel(EUpgradeCategory.CatcherArm);
		int iBaseCoachingLevel = fieldingTeam.RosterData.GetUpgradeLevel(EUpgradeCategory.BaseCoach);

		// if you get more than 4% bonus points for catcher arm, it will be too much (this makes sure it never will be)
		float fBaseChance_CatcherArmPenalty = fBaseChance / 10.0f;
		if ( 0.04f < fBaseChance_CatcherArmPenalty )
		{
			fBaseChance_CatcherArmPenalty = 0.04f;
		}
		// Catcher arm lowers the chance by a tenth of it per level, at most 0.04, and base
		// coaching raises it by a tenth of the out chance, at most 0.03. Example: 0.74 with one
		// arm level → 0.70, then one coaching level → 0.73.
		fBaseChance = fBaseChance - fBaseChance_CatcherArmPenalty * iCatcherArmCoachingLevel;
		float fOutChance = 1.0f - fBaseChance;

		float fBaseChance_BasePerformanceBonus = fOutChance / 10.0f;

		// if you get more than 3% bonus points for bases, it will be too much (this makes sure it never will be)
		if ( 0.03f < fBaseChance_BasePerformanceBonus )
		{
			fBaseChance_BasePerformanceBonus = 0.03f;
		}
		fBaseChance = fBaseChance + fBaseChance_BasePerformanceBonus * iBaseCoachingLevel;

		if ( UnityEngine.Random.Range(0.0f, 1.0f) < fBaseChance ) 
		{
			hitResult = EHitResult.SafeOnSteal;
		} 
		else 
		{
			hitResult = EHitResult.OutOnSteal;
		}
	}

	/// <summary>
	/// Pickoff: pitcher arm + control + stuff is compared with three times the speed of the runner
	/// on first. A gap over 60 gives a 15% pickoff, otherwise 5%. Example: 70 + 70 + 70 against
	/// speed 40 gives a gap of 90, so 15%.
	/// </summary>
	public void DetermineIfRunnerPickOffSafely()
	{
		float fIdiotCheckBaseChance = 0.5f;

		GameData gameData = AppManager.instance.ActiveGame;

		int iStuff = MonoInstance<FieldingManager>.instance.Pitcher.Data.ArmRating + MonoInstance<FieldingManager>.instance.Pitcher.Data.ControlRating + MonoInstance<FieldingManager>.instance.Pitcher.Data.StuffRating;
		int iSpeedTripled = AppManager.instance.StorageManager.BatterDataList.getByID( gameData.Scoreboard.PlayerOnFirst ).SpeedRating * 3;
		if ( iStuff - iSpeedTripled > 60 ) 
		{
			fIdiotCheckBaseChance = 0.15f;
		}
		else 
		{
			fIdiotCheckBaseChance = BATTER_BEATS_OUT_BUNT_OFFSET_PER_GOOD_SPEED_RATING_POINT;
		}

		if ( UnityEngine.Random.Range(0.0f, 1.0f) < fIdiotCheckBaseChance ) 
		{
			hitResult = EHitResult.OutOnPickoff;
		} 
		else 
		{
			hitResult = EHitResult.SafeOnPickoff;
		}
	}

	/// <summary>
	/// Fatigue cuts arm by 10%, 20%, 30% or 80% by stage, truncating the cut: arm 75 while Tiring
	/// loses (int)7.5 = 7 and becomes 68.
	/// </summary>
	public int GetModifiedArmRatingDueToCurrentPitcherFatigue(int iOriginalArmRating)
	{
		GameData gameData = AppManager.instance.ActiveGame;
		int iArmRating = iOriginalArmRating;

		TeamData fieldingTeamData;
		if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
		{
			fieldingTeamData = gameData.HomeTeam;
		}
		else
		{
			fieldingTeamData = gameData.VisitingTeam;
		}

		switch( GetPitcherFatigueForTeamsCurrentPitcher(fieldingTeamData) )
		{
			case EPitcherFatigue.Tiring:
				iArmRating = iArmRating - (int)( 0.1f * iArmRating );
				break;
			case EPitcherFatigue.Fading:
				iArmRating = iArmRating - (int)( 0.2f * iArmRating );
				break;
			case EPitcherFatigue.Exhausted:
				iArmRating = iArmRating - (int)( 0.3f * iArmRating );
				break;
			case EPitcherFatigue.Dying:
				iArmRating = iArmRating - (int)( 0.8f * iArmRating );
				break;
			default:
				break;
		}

		return iArmRating;
	}

	/// <summary>
	/// Stuff drops 20%, 40%, 60% or 80% by fatigue stage, the steepest of the three ratings; stuff
	/// 60 while Fading becomes 36.
	/// </summary>
	public int GetModifiedStuffRatingDueToCurrentPitcherFatigue( int iOriginalStuffRating )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		int iStuffRating = iOriginalStuffRating;
		TeamData fieldingTeamData;
		
		if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
		{
			fieldingTeamData = gameData.HomeTeam;
		}
		else
		{
			fieldingTeamData = gameData.VisitingTeam;
		}

		switch( GetPitcherFatigueForTeamsCurrentPitcher(fieldingTeamData) )
		{
			case EPitcherFatigue.Tiring:
				iStuffRating = iStuffRating - (int)( 0.2f * iStuffRating );
				break;
			case EPitcherFatigue.Fading:
				iStuffRating = iStuffRating - (int)( 0.4f * iStuffRating );
				break;
			case EPitcherFatigue.Exhausted:
				iStuffRating = iStuffRating - (int)( 0.6f * iStuffRating );
				break;
			case EPitcherFatigue.Dying:
				iStuffRating = iStuffRating - (int)( 0.8f * iStuffRating );
				break;
			default:
				break;
		}

		return iStuffRating;
	}


	/// <summary>
	/// Control drops 10%, 40%, 50% or 80% by fatigue stage; control 70 while Exhausted becomes 35.
	/// </summary>
	public int GetModifiedControlRatingDueToCurrentPitcherFatigue( int iOriginalControlRating )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		int iControlRating = iOriginalControlRating;
		TeamData fieldingTeamData;
		if ( (int)gameData.Scoreboard.InningHalf == (int)EInningHalf.Top )
		{
			fieldingTeamData = gameData.HomeTeam;
		}
		else
		{
			fieldingTeamData = gameData.VisitingTeam;
		}
		switch( GetPitcherFatigueForTeamsCurrentPitcher(fieldingTeamData) )
		{
			case EPitcherFatigue.Tiring:
				iControlRating = iControlRating - (int)( 0.1f * iControlRating );
				break;
			case EPitcherFatigue.Fading:
				iControlRating = iControlRating - (int)( 0.4f * iControlRating );
				break;
			case EPitcherFatigue.Exhausted:
				iControlRating = iControlRating - (int)( 0.5f * iControlRating );
				break;
			case EPitcherFatigue.Dying:
				iControlRating = iControlRating - (int)( 0.8f * iControlRating );
				break;
			default:
				break;
		}

		return iControlRating;
	}

	/// <summary>
	/// Classifies fatigue by current over maximum vitality: above 0.6 Strong, above 0.4 Tiring,
	/// above 0.2 Fading, above 0.1 Exhausted, otherwise Dying. Example: 45 of 100 gives 0.45, which
	/// is Tiring.
	/// </summary>
	public EPitcherFatigue GetPitcherFatigueForTeamsCurrentPitcher( TeamData teamData )
	{
		int maxVitality = AppManager.instance.GetVitality(teamData.Pitcher);
		int currentVitality = teamData.CurrentPitcherVitality;
		EPlayerPosition iEntryType = AppManager.instance.StorageManager.PitcherDataList.getByID( teamData.Pitcher ).PlayerPosition;
		float f2 = (float) currentVitality * 1.0f / (float) maxVitality;
		float[] a = new float[] { 0.6f, 0.4f, 0.2f, 0.1f };
		for ( int i = 0; i < 4; i++ )
		{
			if ( f2 > a[i] ) 
			{
				return (EPitcherFatigue)i;
			}
		}
		return EPitcherFatigue.Dying;
	}

	/// <summary>
	/// Decides contact on a ThrowBall pitch. In tutorials the first two pitches miss and later ones
	/// connect. Otherwise the count sets a base (full count 0.9, three balls 1.1, two strikes 0.9,
	/// else 1.0). Pitch type, hitting minus fatigued stuff over 100, throw accuracy and repeat rate
	/// are added, a strike error adds 0.1, and the total is capped at 0.95. Example: a 1-1 count,
	/// pitch bonus -0.2, and hitting 50 vs stuff 70 give 0.6 before the other terms.
	/// </summary>
	public bool ShouldDidHitInThrow(PlayerData pitcher, PlayerData batter)
	{
		// Tutorials force the outcome
		if ( AppManager.instance.isTutorials && (int)GameplayManager.Instance.gameStyle == (int)EGameStyle.ThrowBall )
		{
			if ( AppManager.instance.ActiveGame.PitchingTeam.pitchesNum <= 2 )
			{
				return false;
			} else {
				return true;
			}
		}

		ScoreboardData scoreboardData = AppManager.instance.ActiveGame.Scoreboard;
		float fStrikeContactChance;

		if ( scoreboardData.Strikes == 2 && scoreboardData.Balls == 3 ) 
		{
			fStrikeContactChance = 0.9f;
		} 
		else if ( scoreboardData.Balls == 3 ) 
		{
			fStrikeContactChance = 1.1f;
		} 
		else if ( scoreboardData.Strikes == 2 )
		{
			fStrikeContactChance = 0.9f;
		} 
		else 
		{
			fStrikeContactChance = 1.0f;
		}

		int iBatterHittingRating = batter.HittingRating;			// Hitting Rating: +1%
		int iPitcherStuffRating = MonoInstance<BaseballSim>.instance.GetModifiedStuffRatingDueToCurrentPitcherFatigue( pitcher.StuffRating );	// Stuff Rating: -1%

		fStrikeContactChance += AppManager.instance.StorageManager.PitchTypeDataList.GetStrikeContact( (int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch );
		fStrikeContactChance += (float)(iBatterHittingRating - iPitcherStuffRating) / 100.0f;
		fStrikeContactChance += Utils.GetHitBallOffset(fThrowOffset);
		fStrikeContactChance += MonoInstance<FieldingManager>.instance.Pitcher.RepeatRate();
		
		if(MonoInstance<FieldingManager>.instance.Pitcher.bStrikeError)
		{
			fStrikeContactChance += 0.1f;
		}

		fStrikeContactChance = Mathf.Min(0.95f,fStrikeContactChance);
		if ( UnityEngine.Random.Range(0.0f, 1.0f) < fStrikeContactChance ) 
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Decides a computer bunt on a ThrowBall strike. It needs fewer than two outs and two strikes,
	/// and at least one runner but not both first and second. The chance is 20% when hitting beats
	/// fatigued stuff, else 60%.
	/// </summary>
	public bool ShouldBuntingInThorw(PlayerData pitcher, PlayerData batter)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		if ( MonoInstance<FieldingManager>.instance.Pitcher.IsStrike () && gameData.Scoreboard.Outs < 2 && gameData.Scoreboard.Strikes < 2 )
		{

			if ( gameData.ManOnBase(1) && gameData.ManOnBase(2) ) 
			{
				return false;
			} 
			else if ( !gameData.ManOnBase(1) && !gameData.ManOnBase(2) && !gameData.ManOnBase(3) )
			{
				return false;
			}

			int iBatterHittingRating = batter.HittingRating;
			int iPitcherStuffRating = MonoInstance<BaseballSim>.instance.GetModifiedStuffRatingDueToCurrentPitcherFatigue( pitcher.StuffRating );

			float fStrikeContactChance;
			if ( iBatterHittingRating > iPitcherStuffRating ) 
			{
				fStrikeContactChance = 0.2f;
			} 
			else 
			{
				fStrikeContactChance = 0.6f;
			}

			if ( UnityEngine.Random.Range(0.0f, 1.0f) < fStrikeContactChance ) 
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Decides whether the batter swings. On a strike the count sets a base (1.05, 1.2, 0.9 or
	/// 1.0), and a roll under the capped chance is a swing. On a ball the count sets a base (0.9,
	/// 0.8, 1.1 or 1.0), and a roll under the capped chance means the batter takes the pitch, so at
	/// least 5% of balls are chased.
	/// </summary>
	public bool ShouldSwingInThrow(PlayerData pitcher, PlayerData batter)
	{
		ScoreboardData scoreboardData = AppManager.instance.ActiveGame.Scoreboard;
		float fSwing;

		if ( MonoInstance<FieldingManager>.instance.Pitcher.IsStrike () ) 
		{
			if ( scoreboardData.Strikes == 2 && scoreboardData.Balls == 3 ) 
			{
				fSwing = 1.05f;
			} 
			else if ( scoreboardData.Balls == 3 ) 
			{
				fSwing = 1.2f;
			} 
			else if ( scoreboardData.Strikes == 2 )
			{
				fSwing = 0.9f;
			} 
			else 
			{
				fSwing = 1.0f;
			}

			int iPitcherSkillTotal = pitcher.ControlRating + pitcher.StuffRating + pitcher.PowerRating;
			int iBatterSkillTotal = batter.SpeedRating + batter.HittingRating + batter.ArmRating;

			// The skill difference over three uses integer division before the /100, so a
			// difference of 50 adds 16 / 100 = 0.16.
			fSwing += (iBatterSkillTotal - iPitcherSkillTotal) / 3 / 100.0f;
			fSwing += Utils.GetHitBallOffset(fThrowOffset);
			fSwing += AppManager.instance.StorageManager.PitchTypeDataList.GetStrikeSwing((int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch);
			fSwing += MonoInstance<FieldingManager>.instance.Pitcher.RepeatRate();
			
			if(MonoInstance<FieldingManager>.instance.Pitcher.bStrikeError)
			{
				fSwing += 0.1f;
			}

			fSwing = Mathf.Min(0.95f,fSwing);
			if ( UnityEngine.Random.Range(0.0f, 1.0f) < fSwing ) 
			{
				return true;
			}
			return false;
		} 
		else 
		{
			if ( scoreboardData.Strikes == 2 && scoreboardData.Balls == 3 ) 
			{
				fSwing = 0.9f;
			} 
			else if ( scoreboardData.Balls == 3 ) 
			{
				fSwing = 0.8f;
			} 
			else if ( scoreboardData.Strikes == 2 )
			{
				fSwing = 1.1f;
			} 
			else 
			{
				fSwing = 1.0f;
			}

			int iPitcherStuffRating = pitcher.StuffRating;
			int iBatterHittingRating = batter.HittingRating;

			fSwing += Utils.GetHitBallOffset(fThrowOffset);
			fSwing += AppManager.instance.StorageManager.PitchTypeDataList.GetBllNotSwing((int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch);
			fSwing += (float)(iBatterHittingRating - iPitcherStuffRating) / 100.0f;
			fSwing += MonoInstance<FieldingManager>.instance.Pitcher.RepeatRate();
			
			if(MonoInstance<FieldingManager>.instance.Pitcher.bStrikeError)
			{
				fSwing += 0.1f;
			}
			
			fSwing = Mathf.Min(0.95f,fSwing);
			if ( UnityEngine.Random.Range(0.0f, 1.0f) < fSwing ) 
			{
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// A computer steal needs fewer than two outs, a 0-0 count, and a runner on first with second
	/// open. The chance is 40% for speed over 60, else 20%.
	/// </summary>
	public bool ShouldStealInThrow()
	{
		bool isStealing = false;
		GameData gameData = AppManager.instance.ActiveGame;
		if ( gameData.Scoreboard.Outs < 2 && gameData.Scoreboard.Strikes == 0 && gameData.Scoreboard.Balls == 0 &&
			gameData.ManOnBase(1) && !gameData.ManOnBase(2) ) 
		{
			PlayerData runnerData;
			runnerData = AppManager.instance.StorageManager.BatterDataList.getByID( gameData.Scoreboard.PlayerOnFirst );
			int iRating = runnerData.SpeedRating;
			float fBaseChance;
			if ( iRating > 60 ) // fast guy
			{
				fBaseChance = 0.40f;
			} 
			else 
			{
				fBaseChance = 0.20f;
			}

			if ( UnityEngine.Random.Range(0.0f, 1.0f) < fBaseChance ) 
			{
				isStealing = true;
			}
		}
		return isStealing;
	}

	/// <summary>
	/// Picks unused relievers in an inning-based preference order. Innings 5 or earlier: long
	/// relief, RP1, RP2. Innings 6-7: RP1, RP2, long relief. Inning 8: setup, RP1, RP2, long
	/// relief. Inning 9 and later: closer, setup, RP1, RP2, long relief. The first unused pitcher
	/// becomes the first choice and each later one overwrites the second, so the second choice is
	/// the last unused pitcher in the order. An id of 0 means none.
	/// </summary>
	public int GetIDForChangePitcher( bool first )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		int iFirstChoice = 0, iSecondChoice = 0;

		TeamData teamData = gameData.PitchingTeam;
		RosterData rosterData = teamData.RosterData;

		int nextInningNum = gameData.Scoreboard.Inning;
		if (nextInningNum <= 5) {
			if (!HasPitcherBeenUsedByTeam(rosterData.LongRelief, teamData))
				iFirstChoice = rosterData.LongRelief;
			if (!HasPitcherBeenUsedByTeam(rosterData.RP1, teamData)) {
				if (iFirstChoice == 0)
					iFirstChoice = rosterData.RP1;
				else
					iSecondChoice = rosterData.RP1;
			}
			if (!HasPitcherBeenUsedByTeam(rosterData.RP2, teamData)) {
				if (iFirstChoice == 0)
					iFirstChoice = rosterData.RP2;
				else
					iSecondChoice = rosterData.RP2;
			}
		} else {
			switch( nextInningNum )
			{
				case 6:
				case 7:
					if (!HasPitcherBeenUsedByTeam(rosterData.RP1,teamData))
						iFirstChoice = rosterData.RP1;
					if (!HasPitcherBeenUsedByTeam(rosterData.RP2,teamData)) {
						if (iFirstChoice == 0)
							iFirstChoice = rosterData.RP2;
						else
							iSecondChoice = rosterData.RP2;
					}
					if (!HasPitcherBeenUsedByTeam(rosterData.LongRelief,teamData)) {
						if (iFirstChoice == 0)
							iFirstChoice = rosterData.LongRelief;
						else
							iSecondChoice = rosterData.LongRelief;
					}
					break;
				case 8:
				{
					if (!HasPitcherBeenUsedByTeam(teamData.RosterData.SetupMan,teamData))
						iFirstChoice = teamData.RosterData.SetupMan;
					if (!HasPitcherBeenUsedByTeam(teamData.RosterData.RP1,teamData)) {
						if (iFirstChoice == 0)
							iFirstChoice = teamData.RosterData.RP1;
						else
							iSecondChoice = teamData.RosterData.RP1;
					}
					if (!HasPitcherBeenUsedByTeam(teamData.RosterData.RP2,teamData)) {
						if (iFirstChoice == 0)
							iFirstChoice = teamData.RosterData.RP2;
						else
							iSecondChoice = teamData.RosterData.RP2;
					}
					if (!HasPitcherBeenUsedByTeam(teamData.RosterData.LongRelief,teamData)) {
						if (iFirstChoice == 0)
							iFirstChoice = teamData.RosterData.LongRelief;
						else
							iSecondChoice = teamData.RosterData.LongRelief;
					}
					break;
				}
				default:
				{
					if (nextInningNum > 8)
					{
						if (!HasPitcherBeenUsedByTeam (teamData.RosterData.Closer, teamData))
							iFirstChoice = teamData.RosterData.Closer;
						if (!HasPitcherBeenUsedByTeam (teamData.RosterData.SetupMan, teamData)) {
							if (iFirstChoice == 0)
								iFirstChoice = teamData.RosterData.SetupMan;
							else
								iSecondChoice = teamData.RosterData.SetupMan;
						}
						if (!HasPitcherBeenUsedByTeam (teamData.RosterData.RP1, teamData)) {
							if (iFirstChoice == 0)
								iFirstChoice = teamData.RosterData.RP1;
							else
								iSecondChoice = teamData.RosterData.RP1;
						}
						if (!HasPitcherBeenUsedByTeam (teamData.RosterData.RP2, teamData)) {
							if (iFirstChoice == 0)
								iFirstChoice = teamData.RosterData.RP2;
							else
								iSecondChoice = teamData.RosterData.RP2;
						}
						if (!HasPitcherBeenUsedByTeam (teamData.RosterData.LongRelief, teamData)) {
							if (iFirstChoice == 0)
								iFirstChoice = teamData.RosterData.LongRelief;
							else
								iSecondChoice = teamData.RosterData.LongRelief;
						}
					}
					break;
				}
			}
		}

		if( first )
			return iFirstChoice;
		else
			return iSecondChoice;
	}

	/// <summary>
	/// The current pitcher counts as used. UsedPitchers may be null when nobody has been replaced
	/// yet.
	/// </summary>
	public bool HasPitcherBeenUsedByTeam(int pitcherID, TeamData teamData)
	{
		if ( teamData.Pitcher == pitcherID ) 
		{
			return true;
		}
		if (teamData.UsedPitchers != null)
		{
			int arrLenght = teamData.UsedPitchers.Length;
			for ( int i = 0; i < arrLenght; i++ ) 
			{
				if ( teamData.UsedPitchers[i] == pitcherID ) 
				{
					return true;
				}			
			}
		}
		return false;
	}

	/// <summary>
	/// Allocates three substitute slots on first use and puts the best (or second-best) unused
	/// substitute into the current batting slot. He is recorded in the first empty slot; if all
	/// three slots are filled he is not recorded.
	/// </summary>
	public void ManualPutInPinchHitter( bool bFirst )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		TeamData hittingTeam = gameData.HittingTeam;

		if (hittingTeam.UsedSubs == null)
			hittingTeam.UsedSubs = new int[3];
		int id = GetIDForChangeBatter (bFirst);
		hittingTeam.BattingOrder [hittingTeam.NextBatterSlot] = id;
		for( int i = 0; i < 3; i++ )
		{
			if ( hittingTeam.UsedSubs[ i ] == 0 ) 
			{
				hittingTeam.UsedSubs[ i ] = id;
				break;
			}
		}
	}

	/// <summary>
	/// Moves the current pitcher into the first empty of five used slots, then installs the chosen
	/// reliever with a zero pitch count and vitality reset to his maximum.
	/// </summary>
	public void ManualPutInNewPitcher( bool bFirst )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		TeamData teamData = gameData.PitchingTeam;
		int id = GetIDForChangePitcher( bFirst );
		if (teamData.UsedPitchers == null)
			teamData.UsedPitchers = new int[5];
		for (int i = 0; i < 5; i++) {
			if (teamData.UsedPitchers [i] == 0) {
				teamData.UsedPitchers [i] = teamData.Pitcher;
				break;
			}
		}
		teamData.pitchesNum = 0;
		teamData.Pitcher = id;
		teamData.CurrentPitcherVitality = AppManager.instance.GetVitality( id );
	}

	public bool HasSubBeenUsedYet(int strSubID, TeamData teamData)
	{
		if (teamData.UsedSubs != null) {
			for (int i = 0; i < teamData.UsedSubs.Length; i++) {
				if (teamData.UsedSubs [i] == strSubID) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Ranks unused Sub1, Sub2 and Sub3 by speed + power + hitting and returns the best id or the
	/// runner-up id. A later sub must score strictly higher, so earlier subs win ties. Returns 0
	/// when no sub qualifies.
	/// </summary>
	public int GetIDForChangeBatter( bool first )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		int i_BestSub_0 = 0, i_BestSub_1 = 0, i_BestSub_2 = 0;
		int i_SecondBestSub_2 = 0;

		TeamData teamData = gameData.HittingTeam;
		RosterData rosterData = teamData.RosterData;
		PlayerData subData;
		int nowPower;

		if (!HasSubBeenUsedYet(rosterData.Sub1, teamData)) {
			subData = AppManager.instance.StorageManager.BatterDataList.getByID( rosterData.Sub1 );
			nowPower = subData.SpeedRating + subData.PowerRating + subData.HittingRating;

			if (i_BestSub_0 < nowPower) {
				i_BestSub_0 = nowPower;
				i_BestSub_2 = rosterData.Sub1;
			}
		}

		if( !HasSubBeenUsedYet(rosterData.Sub2, teamData))
		{
			subData = AppManager.instance.StorageManager.BatterDataList.getByID( rosterData.Sub2 );
			nowPower = subData.SpeedRating + subData.PowerRating + subData.HittingRating;
			if( i_BestSub_0 < nowPower )
			{
				i_BestSub_1 = i_BestSub_0;
				i_SecondBestSub_2 = i_BestSub_2;
				i_BestSub_0 = nowPower;
				i_BestSub_2 = rosterData.Sub2;
			} else if( i_BestSub_1 < nowPower )
			{
				i_BestSub_1 = nowPower;
				i_SecondBestSub_2 = rosterData.Sub2;
			}
		}

		if( !HasSubBeenUsedYet(rosterData.Sub3, teamData))
		{
			subData = AppManager.instance.StorageManager.BatterDataList.getByID( rosterData.Sub3 );
			nowPower = subData.SpeedRating + subData.PowerRating + subData.HittingRating;
			if( i_BestSub_0 < nowPower )
			{
				i_BestSub_1 = i_BestSub_0;
				i_SecondBestSub_2 = i_BestSub_2;
				i_BestSub_0 = nowPower;
				i_BestSub_2 = rosterData.Sub3;
			} else if( i_BestSub_1 < nowPower )
			{
				i_BestSub_1 = nowPower;
				i_SecondBestSub_2 = rosterData.Sub3;
			}
		}

		if( first )
			return i_BestSub_2;
		else
			return i_SecondBestSub_2;
	}

	/// <summary>
	/// Builds the result banner from a first line based on hitResult and a second line based on
	/// specialPostPlayInfoToShow, joined by a newline. Results with no text leave the first line
	/// empty.
	/// </summary>
	public string DetermineHitResultStringToShow()
	{
		GameData gameData = AppManager.instance.ActiveGame;
		string strHitResult = string.Empty;
		bool bBatterIsTaggingForAHomerun = false;

		switch ( hitResult )
		{
			case EHitResult.HomeRun:
				strHitResult = "Home Run!";
				bBatterIsTaggingForAHomerun = true;
				break;
			case EHitResult.Double:
				strHitResult = "Double!";
				break;
			case EHitResult.Single:
				strHitResult = "Single!";
				break;
			case EHitResult.Popout:
			case EHitResult.BuntPopout:
				strHitResult = "Popout";
				break;
			case EHitResult.Lineout:
				strHitResult = "Lineout";
				break;
			case EHitResult.FlyOutRunnerOnThirdTags:
				// The tag-up fly reads as a sacrifice fly only when the end-of-play update
				// recorded a run on it.
				if ( specialPostPlayInfoToShow != ESpecialPostPlayInfoToShow.OneRunScoresOnSacFly)
				{
					strHitResult = "Fly Out";
				}
				else
				{
					strHitResult = "Sacrifice Fly!";
				}
				break;
			case EHitResult.FlyOut:
				strHitResult = "Fly Out";
				break;
			case EHitResult.GroundOutPossibleDP:
				// Grounders that turned into a double play or fielder's choice show a neutral
				// first line and let the second line name the play.
				if ( specialPostPlayInfoToShow != ESpecialPostPlayInfoToShow.DoublePlay && specialPostPlayInfoToShow != ESpecialPostPlayInfoToShow.DoublePlayButRunComesHome)
				{
					strHitResult = "Ground Out";
				}
				else
				{
					strHitResult = "Grounder...";
				}
				break;
			case EHitResult.GroundOutPossibleFieldersChoice:
				if ( specialPostPlayInfoToShow != ESpecialPostPlayInfoToShow.FieldersChoiceOutAtSecond && specialPostPlayInfoToShow != ESpecialPostPlayInfoToShow.FieldersChoiceOutAtSecondButRunComesHome)
				{
					strHitResult = "Ground Out";
				}
				else
				{
					strHitResult = "Grounder...";
				}
				break;
			case EHitResult.GroundOutRunnersAdvance:
				strHitResult = "Ground Out";
				break;
			case EHitResult.ErrorOneBaseOnFlyBall:
			case EHitResult.ErrorOneBaseOnGrounderField:
				strHitResult = "Error! Safe at First!";
				break;
			case EHitResult.Walk:
				strHitResult = "Ball 4! It's a Walk!";
				break;
			case EHitResult.Strikeout:
				strHitResult = "Strike 3!";
				break;
			case EHitResult.Foul:
			case EHitResult.FoulBunt:
				strHitResult = "Foul Ball!";
				break;
			case EHitResult.SafeGoingForExtraBase:
			case EHitResult.SafeOnPickoff:
				strHitResult = "Runner is SAFE!";
				break;
			case EHitResult.OutGoingForExtraBase:
				strHitResult = "Runner is OUT!";
				break;
			case EHitResult.SafeOnSteal:
				// For steals, wild pitches and passed balls the prefix reads Ball when no strikes
				// are on the count and Strike otherwise.
				if ( gameData.Scoreboard.Strikes <= 0 )
				{
					strHitResult = "Ball! Runner is SAFE!";
				}
				else
				{
					strHitResult = "Strike! Runner is SAFE!";
				}
				break;
			case EHitResult.OutOnSteal:
				if ( gameData.Scoreboard.Strikes <= 0 )
				{
					strHitResult = "Ball! Runner is OUT!";
				}
				else
				{
					strHitResult = "Strike! Runner is OUT!";
				}
				break;
			case EHitResult.SingleOnBunt:
				strHitResult = "Single! Great Bunt!";
				break;
			case EHitResult.InfieldSingle:
			case EHitResult.InfieldSingleInHole:
				strHitResult = "Infield Hit!";
				break;
			case EHitResult.SacrificeBuntRunnersAdvance:
				strHitResult = "Sacrifice Bunt";
				break;
			case EHitResult.InfieldInGrounderLeadRunnerOut:
				strHitResult = "Infield In Gounder";
				break;
			case EHitResult.OutOnPickoff:
				strHitResult = "Runner is OUT! Picked Off!";
				break;
			case EHitResult.WildPitch:
				if ( gameData.Scoreboard.Strikes <= 0 )
				{
					strHitResult = "Ball! Wild Pitch!";
				}
				else
				{
					strHitResult = "Strike! Wild Pitch!";
				}
				break;
			case EHitResult.PassedBall:
				if ( gameData.Scoreboard.Strikes <= 0 )
				{
					strHitResult = "Ball! Passed Ball!";
				}
				else
				{
					strHitResult = "Strike! Passed Ball!";
				}
				break;
			case EHitResult.HitByPitch:
				strHitResult = "Hit By Pitch!";
				break;
			default:
				break;
		}

		switch ( specialPostPlayInfoToShow )
		{
			case ESpecialPostPlayInfoToShow.GrandSlam:
				strHitResult += "\nGrand Slam!";
				break;
			case ESpecialPostPlayInfoToShow.ThreeRunsScore:
				strHitResult += "\n3 Runs Score!";
				break;
			case ESpecialPostPlayInfoToShow.TwoRunsScore:
				strHitResult += "\n2 Runs Score!";
				break;
			case ESpecialPostPlayInfoToShow.OneRunScores:
			case ESpecialPostPlayInfoToShow.OneRunScoresOnSacFly:
				strHitResult += "\n1 Run Scores!";
				break;
			case ESpecialPostPlayInfoToShow.RunnerToSecond:
				strHitResult += "\nRunner to Second";
				break;
			case ESpecialPostPlayInfoToShow.RunnerToThird:
				strHitResult += "\nRunner to Third";
				break;
			case ESpecialPostPlayInfoToShow.AllRunnersAdvance:
				strHitResult += "\nRunners Advance";
				break;
			case ESpecialPostPlayInfoToShow.BasesLoaded:
				strHitResult += "\nBases Loaded";
				break;
			case ESpecialPostPlayInfoToShow.DoublePlay:
				strHitResult += "\nDouble Play!";
				break;
			case ESpecialPostPlayInfoToShow.DoublePlayButRunComesHome:
				strHitResult += "\nDouble Play!\n1 Run Scores";
				break;
			case ESpecialPostPlayInfoToShow.FieldersChoiceOutAtSecond:
				strHitResult += "\nOut at 2nd on\nFielder's Choice";
				break;
			case ESpecialPostPlayInfoToShow.FieldersChoiceOutAtSecondButRunComesHome:
				strHitResult += "\nOut at 2nd on\nFielder's Choice\nAnd 1 Run Scores";
				break;
			case ESpecialPostPlayInfoToShow.SafeOnSteal:
				strHitResult += "\nStolen Base!";
				break;
			case ESpecialPostPlayInfoToShow.OutOnSteal:
				strHitResult += "\nCaught Stealing!";
				break;
		}

		return strHitResult;
	}

	/// <summary>
	/// Drains the pitching team's current vitality by result: home run 16, hit by pitch 22, walk
	/// 15, hits 7, errors 4, outs and strikeouts 3, fouls 1, runner-only plays 0. It then subtracts
	/// 6 more per run, so a two-run double costs 7 + 12 = 19. Nothing here floors the value.
	/// </summary>
	void ReducePitcherVitality(int iRuns)
	{
		GameData gameData = AppManager.instance.ActiveGame;

		switch( hitResult )
		{
			// Home Runs
			case EHitResult.HomeRun: 
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 16;
				break;
			// Errors
			case EHitResult.ErrorOneBaseOnFlyBall:
			case EHitResult.ErrorOneBaseOnGrounderField:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 4;
				break;
			// Base Hits
			case EHitResult.Double:
			case EHitResult.Single:
			case EHitResult.SingleOnBunt:
			case EHitResult.InfieldSingle:
			case EHitResult.InfieldSingleInHole:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 7;
				break;
			// Base Outs
			case EHitResult.Popout:
			case EHitResult.Lineout:
			case EHitResult.FlyOutRunnerOnThirdTags:
			case EHitResult.FlyOut:
			case EHitResult.Strikeout:
			case EHitResult.BuntPopout:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 3;
				break;
			// Foul Balls
			case EHitResult.Foul:
			case EHitResult.FoulBunt:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 1;
				break;
			// No fatigue
			case EHitResult.SafeOnPickoff:
			case EHitResult.OutOnPickoff:
			case EHitResult.SafeGoingForExtraBase:
			case EHitResult.OutGoingForExtraBase:
			case EHitResult.WildPitch:
			case EHitResult.PassedBall:
			case EHitResult.SafeOnSteal:
			case EHitResult.OutOnSteal:
				break;
			// Walk
			case EHitResult.Walk:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 15;
				break;
			// Hit by pitch
			case EHitResult.HitByPitch:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 22;
				break;
			// Ground outs
			case EHitResult.GroundOutPossibleDP:
			case EHitResult.GroundOutPossibleFieldersChoice:
			case EHitResult.GroundOutRunnersAdvance:
			case EHitResult.SacrificeBuntRunnersAdvance:
			case EHitResult.InfieldInGrounderLeadRunnerOut:
				gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - 3;
				break;
			default:
				break;
		}

		gameData.PitchingTeam.CurrentPitcherVitality = gameData.PitchingTeam.CurrentPitcherVitality - iRuns * 6;
	}

	/// <summary>
	/// Applies hitResult to the scoreboard: outs, runner ids on each base (-1 for empty), the
	/// batter's new base, and runs. Alongside this it keeps an EarnedRun* shadow of bases and outs
	/// in which errors count as outs; the shadow stops updating once its outs reach 3. Runs that
	/// score in the shadow become earned runs. Afterwards it adds runs to the batting team and
	/// updates pitcher-of-record candidates, fatigue, level data and stats.
	/// </summary>
	public void UpdateGameStatusAtEndOfPlay()
	{
		int iRuns = 0;
		int iEarnedRuns = 0;
		bool bHit = false;
		bool bError = false;
		EHitResult iFinalResult = hitResult;

		GameData gameData = AppManager.instance.ActiveGame;
		// Outs before the play, used to count the outs made on it.
		int iOldOuts = gameData.Scoreboard.Outs;
		int myID = MonoInstance<FieldingManager>.instance.Batter.Data.ID;
		specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.None;
		int iOldVisScore = gameData.Scoreboard.VisitingTeamScore;
		int iOldHomeScore = gameData.Scoreboard.HomeTeamScore;

		switch( iFinalResult )
		{
			// Runners-advance out: the batter is out. If the inning continues, the runner on third
			// scores and everyone moves up one base, leaving first empty.
			case EHitResult.GroundOutRunnersAdvance:
			case EHitResult.SacrificeBuntRunnersAdvance:
				gameData.Scoreboard.Outs++;
				if ( gameData.Scoreboard.Outs < 3 )
				{
					if ( gameData.ManOnBase(3) ) 
					{
						iRuns++;
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OneRunScores;
					}
					if ( specialPostPlayInfoToShow == ESpecialPostPlayInfoToShow.None )
					{
						if ( gameData.ManOnBase(1) || gameData.ManOnBase(2) )
						{
							specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.AllRunnersAdvance;
						}
					}
					gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
					gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
					gameData.Scoreboard.PlayerOnFirst = -1;

					// Shadow update: counts the out, and if the shadow inning continues, a shadow
					// runner on third is an earned run and the shadow runners move up.
					if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
					{
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
						if ( gameData.Scoreboard.EarnedRunOuts < 3)
						{
							if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
							{
								iEarnedRuns = iEarnedRuns + 1;
							}
							gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
							gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
							gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
						}
					}
				}
				break;
			// Tag-up fly: the batter is out. If the inning continues, a runner on third scores
			// while runners on first and second hold.
			case EHitResult.FlyOutRunnerOnThirdTags:
				gameData.Scoreboard.Outs++;
				if ( gameData.Scoreboard.Outs < 3 )
				{
					if ( gameData.ManOnBase(3) ) 
					{
						iRuns++;
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OneRunScoresOnSacFly;
					}
					gameData.Scoreboard.PlayerOnThird = -1;
				}
				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					if ( gameData.Scoreboard.EarnedRunOuts < 3)
					{
						if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
						{
							iEarnedRuns = iEarnedRuns + 1;
						}
						gameData.Scoreboard.EarnedRunPlayerOnThird = -1;
					}
				}
				break;
			// Home run: the batter and every runner score and the bases clear; 4 runs is a grand
			// slam. Earned runs are the batter plus each shadow runner, as long as the shadow outs
			// are under 3.
			case EHitResult.HomeRun:
				bHit = true;

				iRuns++;

				if ( gameData.ManOnBase(3) ) 
				{
					iRuns++;
				}
				if ( gameData.ManOnBase(2) ) 
				{
					iRuns++;
				}
				if ( gameData.ManOnBase(1) ) 
				{
					iRuns++;
				}

				gameData.Scoreboard.PlayerOnThird = -1;
				gameData.Scoreboard.PlayerOnSecond = -1;
				gameData.Scoreboard.PlayerOnFirst = -1;

				switch( iRuns )
				{
					case 4:
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.GrandSlam;
						break;
					case 3:
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.ThreeRunsScore;
						break;
					case 2:
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.TwoRunsScore;
						break;
					case 1:
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OneRunScores;
						break;
					default:
						break;
				}

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{			
					// Batter becomes an earned run
					iEarnedRuns = 1;

					if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
					{
						iEarnedRuns++;
					}
					if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 ) 
					{
						iEarnedRuns++;
					}
					if ( gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 ) 
					{
						iEarnedRuns++;
					}
					gameData.Scoreboard.EarnedRunPlayerOnThird = -1;
					gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
					gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
				}
				break;
			// Double: runners on second and third score, the runner on first goes to third, and
			// the batter goes to second.
			case EHitResult.Double:
				bHit = true;

				if ( gameData.ManOnBase(3) ) 
				{
					iRuns++;
				}
				if ( gameData.ManOnBase(2) ) 
				{
					iRuns++;
				}

				gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnFirst;
				gameData.Scoreboard.PlayerOnSecond = myID;
				gameData.Scoreboard.PlayerOnFirst = -1;

				switch( iRuns )
				{
					case 2:
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.TwoRunsScore;
						break;
					case 1:
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OneRunScores;
						break;
					default:
						break;
				}

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					if ( bError )		// Errors don't produce earned runs so...
					{
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
					else
					{
						if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
						{
							iEarnedRuns++;
						}
						if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 ) 
						{
							iEarnedRuns++;
						}

						// Batter becomes an earned run
						gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnFirst;
						gameData.Scoreboard.EarnedRunPlayerOnSecond = myID;
						gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
					}
				}
				break;
			// One-base results: only a runner on third scores, everyone moves up one, and the
			// batter takes first. Errors set bError instead of bHit and, in the shadow, count as
			// an out with no shadow movement.
			case EHitResult.Single:
			case EHitResult.ErrorOneBaseOnFlyBall:
			case EHitResult.ErrorOneBaseOnGrounderField:
			case EHitResult.SingleOnBunt:
			case EHitResult.InfieldSingle:
			case EHitResult.InfieldSingleInHole:
				if ( iFinalResult == EHitResult.ErrorOneBaseOnFlyBall || iFinalResult == EHitResult.ErrorOneBaseOnGrounderField )
				{
					bError = true;
				}
				else
				{
					bHit = true;
				}

				if ( gameData.ManOnBase(3) ) 
				{
					iRuns = iRuns + 1;
				}
				gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
				gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
				gameData.Scoreboard.PlayerOnFirst = myID;
				// Banner after the move: one run scored, else bases loaded, else runner to third,
				// else runner to second. Example: runners on first and second before a single
				// leave all three bases filled.
				if ( iRuns == 1 )
				{
					specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OneRunScores;
				}
				else if ( gameData.Scoreboard.PlayerOnSecond != -1 && gameData.Scoreboard.PlayerOnThird != -1 )
				{
					specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.BasesLoaded;
				}
				else if ( gameData.Scoreboard.PlayerOnThird != -1 )
				{
					specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.RunnerToThird;
				}
				else if ( gameData.Scoreboard.PlayerOnSecond != -1 ) 
				{
					specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.RunnerToSecond;
				}

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					if ( bError )		// Errors don't produce earned runs so...
					{
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
					else
					{
						if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
						{
							iEarnedRuns++;
						}

						// Batter becomes an earned run
						gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
						gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
						gameData.Scoreboard.EarnedRunPlayerOnFirst = myID;
					}
				}
				break;
			case EHitResult.Popout:
			case EHitResult.Lineout:
			case EHitResult.FlyOut:
			case EHitResult.Strikeout:
			case EHitResult.BuntPopout:
				// Simple outs add one out and one shadow out; runners hold.
				gameData.Scoreboard.Outs++;
				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
				}
				break;
			// A foul adds a strike only before two strikes.
			case EHitResult.Foul:
			case EHitResult.FoulBunt:
				if ( gameData.Scoreboard.Strikes < 2 )
				{
					gameData.Scoreboard.Strikes = gameData.Scoreboard.Strikes + 1;
				}
				break;
			// Steal: moves the runner from first to second when second is open, else from second
			// to third. The shadow runner moves the same way only if present.
			case EHitResult.SafeOnSteal:
				if ( gameData.ManOnBase(1) && !gameData.ManOnBase(2) ) 
				{
					gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
					gameData.Scoreboard.PlayerOnFirst = -1;
				}
				else if ( gameData.ManOnBase(2) && !gameData.ManOnBase(3) ) 
				{
					gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
					gameData.Scoreboard.PlayerOnSecond = -1;
				}
				specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.SafeOnSteal;

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					// Transfer over the earned runs
					if ( gameData.Scoreboard.EarnedRunPlayerOnSecond == -1 && gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
						gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
					}
					else if ( gameData.Scoreboard.EarnedRunPlayerOnThird == -1 && gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
					}
				}
				break;
			// Caught stealing: one out, and the stealing runner is removed; a matching shadow
			// runner is removed as a shadow out.
			case EHitResult.OutOnSteal:
				gameData.Scoreboard.Outs++;
				if ( gameData.ManOnBase(1) && !gameData.ManOnBase(2) )
				{
					gameData.Scoreboard.PlayerOnFirst = -1;
				}
				else if ( gameData.ManOnBase(2) && !gameData.ManOnBase(3) )
				{
					gameData.Scoreboard.PlayerOnSecond = -1;
				}
				specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OutOnSteal;

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{	
					if ( gameData.Scoreboard.EarnedRunPlayerOnSecond == -1 && gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
					else if ( gameData.Scoreboard.EarnedRunPlayerOnThird == -1 && gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
				}
				break;
			// No score changes for these interrupts
			case EHitResult.SafeOnPickoff:
				break;
			// Pickoff out: the runner on first is removed, and the banner reuses the
			// caught-stealing text.
			case EHitResult.OutOnPickoff:
				gameData.Scoreboard.Outs++;
				gameData.Scoreboard.PlayerOnFirst = -1;

				specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OutOnSteal;
				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{	
					if ( gameData.Scoreboard.EarnedRunPlayerOnSecond == -1 && gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
					else if ( gameData.Scoreboard.EarnedRunPlayerOnThird == -1 && gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
				}
				break;
			// Extra base made: a runner on third scores; otherwise the runner on second takes
			// third.
			case EHitResult.SafeGoingForExtraBase:
				if ( !gameData.ManOnBase(3) ) 
				{
					if ( gameData.ManOnBase(2) )
					{
						gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
						gameData.Scoreboard.PlayerOnSecond = -1;
					}
				}
				else
				{
					iRuns++;
					gameData.Scoreboard.PlayerOnThird = -1;
				}
				specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.None;
				
				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 )
					{
						iEarnedRuns++;
						gameData.Scoreboard.EarnedRunPlayerOnThird = -1;
					} 
					else if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
					}
				}
				break;
			// Extra base failed: one out, and that lead runner is removed.
			case EHitResult.OutGoingForExtraBase:
				gameData.Scoreboard.Outs++;
				if ( !gameData.ManOnBase(3) ) 
				{
					if ( gameData.ManOnBase(2) )
					{
						gameData.Scoreboard.PlayerOnSecond = -1;
					}
				}
				else
				{
					gameData.Scoreboard.PlayerOnThird = -1;
				}
				specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.None;
				
				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnThird = -1;
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					} 
					else if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
						gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					}
				}
				break;	
			// All runners move up one base
			case EHitResult.WildPitch:
			case EHitResult.PassedBall:
				if ( gameData.ManOnBase(3) )
				{
					iRuns++;
					gameData.Scoreboard.PlayerOnThird = -1;
				}
				if ( gameData.ManOnBase(2) )
				{
					gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
					gameData.Scoreboard.PlayerOnSecond = -1;
				}
				if ( gameData.ManOnBase(1) ) 
				{
					gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
					gameData.Scoreboard.PlayerOnFirst = -1;
				}
				specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.AllRunnersAdvance;

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 )
					{
						iEarnedRuns++;
						gameData.Scoreboard.EarnedRunPlayerOnThird = -1;
					} 
					if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
					}
					if ( gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 )
					{
						gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
						gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
					}
				}
				break;
			// Walk or hit by pitch: only forced runners move, and a runner on third scores only
			// with the bases loaded. Example: with runners on first and third, first goes to
			// second, the batter goes to first, and third holds.
			case EHitResult.Walk:
			case EHitResult.HitByPitch:
				if ( gameData.ManOnBase(1) ) 
				{
					if ( gameData.ManOnBase(2) ) 
					{
						if ( gameData.ManOnBase(3) ) 
						{
							iRuns = iRuns + 1;
							specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.OneRunScores;
						}
						gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
					}
					gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
				}
				gameData.Scoreboard.PlayerOnFirst = myID;

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					// Transfer over the earned runs
					if ( gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 )
					{
						if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 )
						{
							if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 )
							{
								iEarnedRuns++;
							}
							gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
						}
						gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
					}
					gameData.Scoreboard.EarnedRunPlayerOnFirst = myID;
				}
				break;
			// Double-play grounder: the batter is out, and if the inning continues with first
			// occupied, the runner there is out too. If it still continues, a runner on third
			// scores and a runner on second takes third. First always ends empty. Example: first
			// and third with no outs gives two outs, one run and DoublePlayButRunComesHome.
			case EHitResult.GroundOutPossibleDP:
				gameData.Scoreboard.Outs++;
				if ( gameData.Scoreboard.Outs < 3 && gameData.ManOnBase(1) )
				{
					gameData.Scoreboard.Outs++;
					if ( gameData.Scoreboard.Outs < 3 )
					{
						if ( gameData.ManOnBase(3) ) 
						{
							iRuns++;
							specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.DoublePlayButRunComesHome;
						}
						gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
						gameData.Scoreboard.PlayerOnSecond = -1;
					}
					if ( specialPostPlayInfoToShow == ESpecialPostPlayInfoToShow.None )
					{
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.DoublePlay;
					}
				}
				gameData.Scoreboard.PlayerOnFirst = -1;

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 	// Don't continue after a third out has been recovered
				{
					// Transfer over the earned runs
					gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					if ( gameData.Scoreboard.EarnedRunOuts < 3 )
					{
						if ( gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 ) 
						{
							gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;

							if ( gameData.Scoreboard.EarnedRunOuts < 3 )
							{
								if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
								{
									iEarnedRuns++;
								}
								gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
								gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
								gameData.Scoreboard.EarnedRunPlayerOnFirst = -1;
							}
						}
					}
				}
				break;
			// Fielder's choice: one out is always recorded. When the inning continues with first
			// occupied, that out is the runner from first; the batter reaches first, a runner on
			// third scores, and a runner on second takes third.
			case EHitResult.GroundOutPossibleFieldersChoice:
				gameData.Scoreboard.Outs++;
				if ( gameData.Scoreboard.Outs < 3 && gameData.ManOnBase(1) )
				{
					if ( gameData.ManOnBase(3) ) 
					{
						iRuns++;
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.FieldersChoiceOutAtSecondButRunComesHome; // OUT AT 2nd but run comes home
					}
					gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
					gameData.Scoreboard.PlayerOnSecond = -1;
					gameData.Scoreboard.PlayerOnFirst = myID;
					if ( specialPostPlayInfoToShow == ESpecialPostPlayInfoToShow.None )
					{
						specialPostPlayInfoToShow = ESpecialPostPlayInfoToShow.FieldersChoiceOutAtSecond; // OUT AT 2nd (no run came home)
					}
				}

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					
					// Transfer over the earned runs
					if ( gameData.Scoreboard.EarnedRunOuts < 3 && gameData.Scoreboard.EarnedRunPlayerOnFirst != -1 ) 
					{
						if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
						{
							iEarnedRuns++;
						}
						gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
						gameData.Scoreboard.EarnedRunPlayerOnSecond = -1;
						gameData.Scoreboard.EarnedRunPlayerOnFirst = myID;
					}
				}
				break;
			// Lead-runner-out grounder: one out; the batter reaches first, the most advanced
			// runner is removed, and the others move up one base. Example: runners on first and
			// third end as runners on first and second.
			case EHitResult.InfieldInGrounderLeadRunnerOut:
				gameData.Scoreboard.Outs++;
				if ( !gameData.ManOnBase(3) ) 
				{
					if ( gameData.ManOnBase(2) ) 
					{
						gameData.Scoreboard.PlayerOnThird = -1;
						gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
						gameData.Scoreboard.PlayerOnFirst = myID;
					}
					else
					{
						gameData.Scoreboard.PlayerOnFirst = myID;
					}
				}
				else
				{
					gameData.Scoreboard.PlayerOnThird = gameData.Scoreboard.PlayerOnSecond;
					gameData.Scoreboard.PlayerOnSecond = gameData.Scoreboard.PlayerOnFirst;
					gameData.Scoreboard.PlayerOnFirst = myID;
				}

				if ( gameData.Scoreboard.EarnedRunOuts < 3) 		// Don't continue after a third out has been recovered
				{
					gameData.Scoreboard.EarnedRunOuts = gameData.Scoreboard.EarnedRunOuts + 1;
					if ( gameData.Scoreboard.EarnedRunOuts < 3) 
					{
						// Transfer over the earned runs
						if ( gameData.Scoreboard.EarnedRunPlayerOnThird != -1 ) 
						{
							gameData.Scoreboard.EarnedRunPlayerOnThird = gameData.Scoreboard.EarnedRunPlayerOnSecond;
							gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
							gameData.Scoreboard.EarnedRunPlayerOnFirst = myID;
						}
						else if ( gameData.Scoreboard.EarnedRunPlayerOnSecond != -1 ) 
						{
							gameData.Scoreboard.EarnedRunPlayerOnSecond = gameData.Scoreboard.EarnedRunPlayerOnFirst;
							gameData.Scoreboard.EarnedRunPlayerOnFirst = myID;
						}
						else
						{
							gameData.Scoreboard.EarnedRunPlayerOnFirst = myID;
						}
					}
				}
				break;
			default:
				break;
		}

		// Runs go to the team at bat in this half. Lead changes then update the pitcher-of-record
		// candidates against the scores from before the play.
		if ( iRuns > 0 )
		{
			if ( (int) gameData.Scoreboard.InningHalf == (int) EInningHalf.Top )
			{
				gameData.Scoreboard.VisitingTeamScore = gameData.Scoreboard.VisitingTeamScore + iRuns;
			} 
			else if ( gameData.Scoreboard.InningHalf == EInningHalf.Bottom )
			{
				gameData.Scoreboard.HomeTeamScore = gameData.Scoreboard.HomeTeamScore + iRuns;
			}
			UpdatePotentialWinningLosingAndSavePitcherStatusForScoreChange(iOldVisScore, iOldHomeScore);
		}

		// Order matters here: fatigue reads this play's runs, stats read the outs counted on this
		// play, and runs scored are credited to the base occupants after the play moved them.
		ReducePitcherVitality( iRuns );
		UpdateLevelData( iRuns );
		UpdatePlayerAndTeamStatsForHitResult( iRuns, iEarnedRuns, gameData.Scoreboard.Outs - iOldOuts, bHit, bError );
		UpdatePlayerAndTeamBattingRunsScoredStats ( iRuns, gameData.Scoreboard.PlayerOnThird, gameData.Scoreboard.PlayerOnSecond, gameData.Scoreboard.PlayerOnFirst );
	}

	/// <summary>
	/// Adds the runs to the team, then gives one run each to the passed-in occupants of third,
	/// second and first in that order, and any remaining run to the batter in the current batting
	/// slot.
	/// </summary>
	void UpdatePlayerAndTeamBattingRunsScoredStats( int iRuns, int strIncomingPlayerOnThirdID, int strIncomingPlayerOnSecondID, int strIncomingPlayerOnFirstID )
	{
		GameData gameData = AppManager.instance.ActiveGame;
		if ( iRuns > 0 )
		{
			TeamData hittingTeam;

			if ( (int) gameData.Scoreboard.InningHalf == (int) EInningHalf.Top )
			{
				hittingTeam = gameData.VisitingTeam;
			}
			else
			{
				hittingTeam = gameData.HomeTeam;
			}

			int iBattingOrderIndex = hittingTeam.BattingOrder[hittingTeam.NextBatterSlot];

			Stats stats = hittingTeam.TeamStats;
			DictionaryOfStats playerStats = hittingTeam.PlayerStats;
			stats.AddTo(EStats.Runs, iRuns);

			int iRunsFractionable = iRuns;
			if ( iRunsFractionable > 0 && strIncomingPlayerOnThirdID != -1 )
			{
				playerStats.AddTo(strIncomingPlayerOnThirdID, EStats.Runs, 1);
				iRunsFractionable--;
			}
			if ( iRunsFractionable > 0 && strIncomingPlayerOnSecondID != -1 )
			{
				playerStats.AddTo(strIncomingPlayerOnSecondID, EStats.Runs, 1);
				iRunsFractionable--;
			}
			if ( iRunsFractionable > 0 && strIncomingPlayerOnFirstID != -1 )
			{
				playerStats.AddTo(strIncomingPlayerOnFirstID, EStats.Runs, 1);
				iRunsFractionable--;
			}
			if ( iRunsFractionable > 0  )
			{
				playerStats.AddTo(iBattingOrderIndex, EStats.Runs, 1);
			}
		}
	}
	
	/// <summary>
	/// Records batting and pitching stats for the play. Fouls, a non-out pickoff, wild pitches and
	/// passed balls record nothing. A made extra base adds RBIs and turns a preceding fly out into
	/// a sacrifice fly, and a steal adds a stolen base. Every other result except None marks games
	/// played and counts walks, hit by pitch, at-bats, hits, home runs, doubles, strikeouts, RBIs,
	/// earned runs and outs pitched.
	/// </summary>
	void UpdatePlayerAndTeamStatsForHitResult( int iRuns, int iEarnedRuns, int iOuts, bool bHit, bool bError)
	{
		GameData gameData = AppManager.instance.ActiveGame;
		TeamData hittingTeam;
		TeamData fieldingTeam;
		if ( (int) gameData.Scoreboard.InningHalf == (int) EInningHalf.Top )
		{
			hittingTeam = gameData.VisitingTeam;
			fieldingTeam = gameData.HomeTeam;
		}
		else
		{
			hittingTeam = gameData.HomeTeam;
			fieldingTeam = gameData.VisitingTeam;
		}

		if ( bHit )
		{
			hittingTeam.hitNum++;
		}
		if ( bError )
		{
			fieldingTeam.errorNum++;
		}

		int iBattingOrderIndex = hittingTeam.BattingOrder[hittingTeam.NextBatterSlot];
		int iPitcherDataIndex = fieldingTeam.Pitcher;

		PlayerData pitcherData = AppManager.instance.StorageManager.PitcherDataList.getByID( fieldingTeam.Pitcher );

		Stats hittingStats = hittingTeam.TeamStats;
		Stats fieldingStats = fieldingTeam.TeamStats;

		DictionaryOfStats playerBattingStats = hittingTeam.PlayerStats;
		DictionaryOfStats playerPitchingStats = fieldingTeam.PlayerStats;

		switch( hitResult ) 
		{
			case EHitResult.Foul:
			case EHitResult.FoulBunt:
			case EHitResult.SafeOnPickoff:
			case EHitResult.WildPitch:
			case EHitResult.PassedBall:
				return;
			case EHitResult.SafeGoingForExtraBase:
				if ( iRuns > 0 )
				{
					playerBattingStats.AddTo(iBattingOrderIndex, EStats.RBIs, iRuns);
					hittingStats.AddTo(EStats.RBIs, iRuns);

					if ( hitResultBeforeRunnerMostRecentlyTriedForExtraBase == EHitResult.FlyOut )
					{
						// Remove the at bat
						playerBattingStats.AddTo(iBattingOrderIndex, EStats.AtBats, -1);
						hittingStats.AddTo(EStats.AtBats, -1);
						// Add the sac fly
						playerBattingStats.AddTo(iBattingOrderIndex, EStats.SacrificeFlies, 1);
						hittingStats.AddTo(EStats.SacrificeFlies, 1);
					}
				}

				if ( iEarnedRuns > 0 )
				{
					// Add earned runs
					playerPitchingStats.AddTo(iPitcherDataIndex, EStats.EarnedRuns, iEarnedRuns);
					fieldingStats.AddTo(EStats.EarnedRuns, iEarnedRuns);
				}
				break;
			case EHitResult.SafeOnSteal:
				playerBattingStats.AddTo(iBattingOrderIndex, EStats.StolenBases, 1);
				hittingStats.AddTo(EStats.StolenBases, 1);
				break;
			default:
				if ( hitResult != EHitResult.None )
				{
					// Set rather than added, so games played stays 1 however many plays occur.
					playerBattingStats.Set( iBattingOrderIndex, EStats.GamesPlayed, 1);
					hittingStats.Set( EStats.GamesPlayed, 1);
					playerPitchingStats.Set( iPitcherDataIndex, EStats.GamesPlayed, 1);
					fieldingStats.Set( EStats.GamesPlayed, 1);

					// Any play in the first inning marks the current pitcher as the starter.
					if ( gameData.Scoreboard.Inning == 1 )
					{
						playerPitchingStats.Set( iPitcherDataIndex, EStats.GamesStarted, 1);
					}
					// Batting
					if (hitResult == EHitResult.Walk)
					{
						playerBattingStats.AddTo( iBattingOrderIndex, EStats.Walks, 1);
						hittingStats.AddTo( EStats.Walks, 1);

						// Pitching
						playerPitchingStats.AddTo(iPitcherDataIndex, EStats.PitchingWalks, 1);
						fieldingStats.AddTo( EStats.PitchingWalks, 1);
					}
					else if (hitResult == EHitResult.HitByPitch)
					{
						playerBattingStats.AddTo( iBattingOrderIndex, EStats.HitByPitches, 1);
						hittingStats.AddTo( EStats.HitByPitches, 1);
					}
					else if ( 
						( hitResult != EHitResult.SacrificeBuntRunnersAdvance && hitResult != EHitResult.FlyOutRunnerOnThirdTags ) 
						|| iRuns == 0 )
					{
						// Batting - every play creates an at bat unless its a walk or hit by pitch
						playerBattingStats.AddTo( iBattingOrderIndex, EStats.AtBats, 1);
						// Sacrifice bunts and tag-up flies that scored a run skip this block for
						// the sacrifice branch below, so they cost no at-bat.
						hittingStats.AddTo( EStats.AtBats, 1);

						if ( bHit ) 
						{
							playerBattingStats.AddTo(iBattingOrderIndex, EStats.Hits, 1);
							hittingStats.AddTo(EStats.Hits, 1);

							playerPitchingStats.AddTo( iPitcherDataIndex, EStats.PitchingHitsAllowed, 1);
							fieldingStats.AddTo( EStats.PitchingHitsAllowed, 1);

							// Batting
							if (hitResult == EHitResult.HomeRun)
							{
								playerBattingStats.AddTo(iBattingOrderIndex, EStats.HomeRuns, 1);
								hittingStats.AddTo(EStats.HomeRuns, 1);
							}
							else if (hitResult == EHitResult.Double)
							{
								playerBattingStats.AddTo(iBattingOrderIndex, EStats.Doubles, 1);
								hittingStats.AddTo(EStats.Doubles, 1);
							}
						}
						if ( hitResult == EHitResult.Strikeout )
						{
							playerPitchingStats.AddTo( iPitcherDataIndex, EStats.PitchingStrikeouts, 1);
							fieldingStats.AddTo(EStats.PitchingStrikeouts, 1);
						}
					}
					// Case where a run scores on a sacrifice fly or bunt
					else
					{
						if (hitResult == EHitResult.FlyOut || hitResult == EHitResult.FlyOutRunnerOnThirdTags)
						{
							if ( iRuns > 0 )
							{
								// Batting
								playerBattingStats.AddTo(iBattingOrderIndex, EStats.SacrificeFlies, 1);
								hittingStats.AddTo(EStats.SacrificeFlies, 1);
							}
						}
						if ( hitResult == EHitResult.SacrificeBuntRunnersAdvance )
						{
							// Batting
							playerBattingStats.AddTo(iBattingOrderIndex, EStats.SacrificeBunts, 1);
							hittingStats.AddTo(EStats.SacrificeBunts, 1);
						}
					}

					// RBIs need fewer than two outs made on the play, so a run scoring on a double
					// play earns none.
					if ( iRuns > 0 && iOuts < 2 )
					{
						playerBattingStats.AddTo(iBattingOrderIndex, EStats.RBIs, iRuns);
						hittingStats.AddTo(EStats.RBIs, iRuns);
					}

					if ( iEarnedRuns > 0 )
					{
						// Add earned runs
						playerPitchingStats.AddTo(iPitcherDataIndex, EStats.EarnedRuns, iEarnedRuns);
						fieldingStats.AddTo(EStats.EarnedRuns, iEarnedRuns);
					}

					if ( iOuts > 0 )
					{
						playerPitchingStats.AddTo(iPitcherDataIndex, EStats.OutsPitched, iOuts);
						fieldingStats.AddTo(EStats.OutsPitched, iOuts);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Tracks pitchers of record when the score changes. A team that moves from tied or behind to
	/// ahead gets its current pitcher as potential winner, a starter only after 5 innings, and the
	/// other team's current pitcher becomes potential loser; saves are cleared. A tie clears all
	/// six fields.
	/// </summary>
	void UpdatePotentialWinningLosingAndSavePitcherStatusForScoreChange( int iIncomingVisScore, int iIncomingHomeScore )
	{
		GameData gameData = AppManager.instance.ActiveGame;

		if ( iIncomingVisScore <= iIncomingHomeScore && gameData.Scoreboard.VisitingTeamScore > iIncomingHomeScore )
		{
			// Visiting team took lead from home team
			int iVisitorPitcherIndex = gameData.VisitingTeam.Pitcher;
			int iHomePitcherIndex = gameData.HomeTeam.Pitcher;

			if ( AppManager.instance.StorageManager.PitcherDataList.getByID( iVisitorPitcherIndex ).PlayerPosition != EPlayerPosition.Starter )
			{
				gameData.VisitingTeam.PotentialWinningPitcher = iVisitorPitcherIndex;
			} 
			else 
			{
				if ( gameData.VisitingTeam.CurrentPitcherInningsPitched >= 5 ) 
				{
					gameData.VisitingTeam.PotentialWinningPitcher = iVisitorPitcherIndex;
				}
			}

			gameData.VisitingTeam.PotentialLosingPitcher = -1;
			gameData.VisitingTeam.PotentialSavePitcher = -1;

			gameData.HomeTeam.PotentialWinningPitcher = -1;
			gameData.HomeTeam.PotentialLosingPitcher = iHomePitcherIndex;
			gameData.HomeTeam.PotentialSavePitcher = -1;
		}
		else if ( iIncomingHomeScore <= iIncomingVisScore && gameData.Scoreboard.HomeTeamScore > iIncomingVisScore )
		{
			// Home team took lead from visiting team
			int iVisitorPitcherIndex = gameData.VisitingTeam.Pitcher;
			int iHomePitcherIndex = gameData.HomeTeam.Pitcher;

			if ( AppManager.instance.StorageManager.PitcherDataList.getByID( iHomePitcherIndex ).PlayerPosition != EPlayerPosition.Starter )
			{
				gameData.HomeTeam.PotentialWinningPitcher = iHomePitcherIndex;
			} 
			else 
			{
				if ( gameData.HomeTeam.CurrentPitcherInningsPitched >= 5 ) 
				{
					gameData.HomeTeam.PotentialWinningPitcher = iHomePitcherIndex;
				}
			}

			gameData.HomeTeam.PotentialLosingPitcher = -1;
			gameData.HomeTeam.PotentialSavePitcher = -1;

			gameData.VisitingTeam.PotentialWinningPitcher = -1;
			gameData.VisitingTeam.PotentialLosingPitcher = iVisitorPitcherIndex;
			gameData.VisitingTeam.PotentialSavePitcher = -1;
		}
		else if ( gameData.Scoreboard.HomeTeamScore == gameData.Scoreboard.VisitingTeamScore )
		{
			// Clear everyone out
			gameData.VisitingTeam.PotentialWinningPitcher = -1;
			gameData.VisitingTeam.PotentialLosingPitcher = -1;
			gameData.VisitingTeam.PotentialSavePitcher = -1;

			gameData.HomeTeam.PotentialWinningPitcher = -1;
			gameData.HomeTeam.PotentialLosingPitcher = -1;
			gameData.HomeTeam.PotentialSavePitcher = -1;
		}
	}

	/// <summary>
	/// Counts one more inning for the fielding team's current pitcher. If that team leads and has
	/// no potential winner, a pitcher with 5 or more innings becomes it. If the winner is someone
	/// else, this pitcher becomes the potential save exactly when his innings reach 3.
	/// </summary>
	public void CreditTeamPitcherWithInningPitchedForFatigueComputation()
	{
		GameData gameData = AppManager.instance.ActiveGame;

		if ( gameData.Scoreboard.InningHalf == EInningHalf.Top )
		{
			TeamData fieldingTeam = gameData.HomeTeam;
			fieldingTeam.CurrentPitcherInningsPitched++;
			if ( gameData.Scoreboard.HomeTeamScore > gameData.Scoreboard.VisitingTeamScore )
			{
				if ( gameData.HomeTeam.PotentialWinningPitcher == -1 )
				{
					if ( gameData.HomeTeam.CurrentPitcherInningsPitched >= 5 )
					{
						gameData.HomeTeam.PotentialWinningPitcher = gameData.HomeTeam.Pitcher;
					}
				}
				else if ( gameData.HomeTeam.PotentialWinningPitcher != gameData.HomeTeam.Pitcher )
				{
					if ( gameData.HomeTeam.CurrentPitcherInningsPitched == 3 )
					{
						gameData.HomeTeam.PotentialSavePitcher = gameData.HomeTeam.Pitcher;
					}
				}
			}
		}
		else
		{
			TeamData fieldingTeam = gameData.VisitingTeam;
			fieldingTeam.CurrentPitcherInningsPitched++;
			if ( gameData.Scoreboard.VisitingTeamScore > gameData.Scoreboard.HomeTeamScore )
			{
				if ( gameData.VisitingTeam.PotentialWinningPitcher == -1 )
				{
					if ( gameData.VisitingTeam.CurrentPitcherInningsPitched >= 5 )
					{
						gameData.VisitingTeam.PotentialWinningPitcher = gameData.VisitingTeam.Pitcher;
					}
				}
				else if ( gameData.VisitingTeam.PotentialWinningPitcher != gameData.VisitingTeam.Pitcher )
				{
					if ( gameData.VisitingTeam.CurrentPitcherInningsPitched == 3 )
					{
						gameData.VisitingTeam.PotentialSavePitcher = gameData.VisitingTeam.Pitcher;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reads the count and bases as they stand after UpdateGameStatusAtEndOfPlay moved the runners.
	/// It marks the current pitch type in pitchFlag if the pitch was a strike, then passes the
	/// result, runs and flags to the user's level and daily task data.
	/// </summary>
	void UpdateLevelData(int iRuns)
	{
		EHitResult iFinalResult = hitResult;
		GameData gameData = AppManager.instance.ActiveGame;

		bool has2strikesHappened = gameData.Scoreboard.Strikes == 2;
		bool has3ballsHappened = gameData.Scoreboard.Balls == 3;
		bool wasThereRunnersOnFirstSecondAndThird = gameData.Scoreboard.PlayerOnFirst != -1 && gameData.Scoreboard.PlayerOnSecond != -1 && gameData.Scoreboard.PlayerOnThird != -1;
		bool doublePlayHappened = specialPostPlayInfoToShow == ESpecialPostPlayInfoToShow.DoublePlay || specialPostPlayInfoToShow == ESpecialPostPlayInfoToShow.DoublePlayButRunComesHome;

		// Update Daily Missions for Pitch Types
		if(GameplayManager.Instance.WasPitchAStrike())
			GameplayManager.Instance.pitchFlag[(int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch] = true;
		
		AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.UpdateByHitResult(hitResult, iRuns, has2strikesHappened, has3ballsHappened, wasThereRunnersOnFirstSecondAndThird, doublePlayHappened);
	}

	/// <summary>
	/// True for hits, fly outs with or without a tag-up, and the fly-ball error; everything else,
	/// including grounder errors, is false.
	/// </summary>
	public bool IsGoodHitResult()
	{
		switch ( hitResult )
		{
			case EHitResult.Double:
			case EHitResult.Single:
			case EHitResult.FlyOutRunnerOnThirdTags:
			case EHitResult.FlyOut:
			case EHitResult.HomeRun:
			case EHitResult.ErrorOneBaseOnFlyBall:
			case EHitResult.InfieldSingle:
			case EHitResult.InfieldSingleInHole:
				return true;
			default:
				return false;
		}
	}
	
	/// <summary>
	/// Going by the code, this is true only while no outcome is set or after a foul.
	/// </summary>
	public bool IsHitResult()
	{
		if ( hitResult == EHitResult.None || hitResult == EHitResult.Foul )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Scans the bat swing for a collision with the ball, stepping 1 ms at a time (10 ms on low
	/// quality) from the ball's current time to the earlier of the swing end and the ball's end. It
	/// stops at the first step TrajectoryManager reports as a collision. On a hit it fills the
	/// collision time and position, the bat angle at that time, and the hit direction, which is the
	/// bat's local +z taken through the inverse bat matrix. A caught ball returns false at once.
	/// </summary>
	public bool CalculateBatBallCollision (
		Ball ball, 
		Bat bat, 
		ref float collisionTime, 
		ref float batAngle, 
		ref Vector3 collisionWorldPos,
		ref Vector3 hitDirection)
	{
		float fLaunchTime = ball.CurrentTime();
		if(ball.HasBeenCaught()) { // don't check if caught already
			return false;
		}
		// Example: ball at 0.40 s, swing lasting 0.3 s, ball ending at 0.65 s; the scan runs to
		// 0.65, about 250 steps at 1 ms.
		float fEndTime = Mathf.Min(fLaunchTime + bat.Duration, ball.Duration);
		float fTimeStep = 0.001f;
		if(QualityManager.CurrentQuality == QualityManager.Quality.Low) {
			fTimeStep = 0.01f;
		}
		for(float fTime = fLaunchTime; fTime < fEndTime; fTime+= fTimeStep) {
			Matrix4x4 batMatrix = bat.GetMatrixForTime(fTime - fLaunchTime);
			if(TrajectoryManager.CalculateCollision(ball.Trajectory, ball.Duration, batMatrix, fTime, fTimeStep, ref collisionWorldPos, ref collisionTime)){
				batAngle = bat.GetNormalAngle(bat.GetAngleForTime(collisionTime - fLaunchTime));
				hitDirection = batMatrix.inverse.MultiplyVector(new Vector3(0, 0, 1));
				return true;	
			}
		}
		return false;
	}
}
