/*
 * Declares the game's shared enumerations plus one static class of integer constants, used as
 * plain named values with no behaviour of their own. Most members take implicit values counting up
 * from zero, so their order is their numeric value. A few types fix values explicitly, alias one
 * value under several names, or carry XmlEnum names so that XmlSerializer reads and writes short
 * codes in place of member names. One enum takes its only value from another enum's member.
 */
using System;
using System.Xml.Serialization;

internal enum EButtonPlay
{
	Bg, ButtonPitch0, ButtonPitch1, ButtonPitch2, ButtonPitch3, ButtonPitch4, ButtonPickOff, ButtonPause
}

public enum EAchSortCategory
{
    Beginner, Advanced, Expert, Insane, Impossible
}

public enum BallStatus
{
    InAir,
    LandedFair,
    WallFair,
    HomeRunDouble,
    HomeRun,
    LandedFoul,
    WallFoul,
    OverWallFoul
}

public enum AdjustType
{
    none,
    adjustScale,
    adjustSprite,
    adjustPanel,
    adjustGird,
    adjustTweenPosition
}

public enum EDraftStyle
{
    first, threeDay, dayFirst, normal
}

public enum ETask
{
    /// <summary>
    /// Start through RegluarSeason take implicit values 0 to 14, and the explicit members fill 15
    /// to 19 out of declaration order, so all values 0 to 19 are used once each.
    /// </summary>
    Start, Behavior, BehaviorGame, ScoresPerGame, Scores, ScoresByBehavior, ScoreInChallenge, BehaviorIn2Strike, PitchesStrikeOut, HitStreakInChallenge, BehaviorInFallOut, StrikeOutInBasesLoaded, WinGame, Shutout, RegluarSeason, ShutoutAndScores = 16, SeasonRank = 17, CupRound = 19, SeasonFianl = 15, Draft = 18
}

public enum EBehavior
{
    /// <summary>
    /// Values are implicit, so ChallengeGame is 6; EButtonBehavior.SkipHitChanege is defined from
    /// that member and stays equal to it.
    /// </summary>
    HitBall, ThrowBall, AllGame, SeasonGame, CupGame, QuickGame, ChallengeGame, Hit, HitOneBase, HitDoubleBase, HomeRun, Strike, StrikeOut, StealBase, Bunt, PickOff, CompleteGame, InfieldSingle, DoublePlay, OpError, Foul, OpWalk, Walk, HitByPitch, Shutout, ExtraBase, OpFlyOut, BuntOneBase, LineOut, SeasonGameStart
}

public enum EPitchType
{
    Fastball, Curve, Changeup, Knuckleball, Slider, Sinker, Cutter, Splitter, Screwball, TwoSeamFastball, TailingFastball, MovingFastball, Forkball, Slurve, CircleChange, TwelveToSixCurve, SidearmCurve, Palmball, Spitball
}

public enum EPitchStyle
{
    Fastball, FastMovement, SlowMovement, Change, Special
}

public enum EShowSeasonResult
{
    nothing, regularWin, regularLose, finalWin, finalLose
}

public enum ETeamStats
{
    GamesPlayed, Wins, Losses, PCT, Champions
}

public enum EGameStyle
{
    ThrowBall, HitBall
}

/// <summary>
/// Members are numbered implicitly from 0 to 31, so inserting or reordering a member shifts the
/// value of every member after it.
/// </summary>
public enum EStats
{
    GamesPlayed,
    AtBats,
    Runs,
    Hits,
    HomeRuns,
    RBIs,
    StolenBases,
    TotalBases,
    BattingAverage,
    OnBasePercentage,
    SluggingPercentage,
    OnBasePlusSlugging,
    InningsPitched,
    Wins,
    Losses,
    CompleteGames,
    Shutouts,
    Saves,
    PitchingHitsAllowed,
    EarnedRuns,
    PitchingStrikeoutsPer9Innings,
    EarnedRunAverage,
    Whip,
    SacrificeFlies,
    SacrificeBunts,
    HitByPitches,
    Doubles,
    PitchingStrikeouts, 
    Walks,
    OutsPitched,
    GamesStarted,
    PitchingWalks
}

public enum EAchievements
{
    TotalUserWins,
    TotalUserGamesPlayed,
    TotalUserTeamRunsScored,
    TotalTeamHitsInAGame,
    TotalTeamHRsInAGame,
    TotalTeamRunsInAGame,
    TotalTeamSBsInAGame,
    TotalUserTeamSacrifices,
    TotalUserTeamHitByPitches,
    TotalUserTeamPitchingShutouts,
    TotalTeamDoublesInAGame,
    CareerHitsByAPlayer,
    CareerHRsByAPlayer,
    CareerRBIsByAPlayer,
    CareerPitchingStrikeoutsByAPlayer,
    CareerStolenBasesByAPlayer,
    TotalUserTeamHits,
    TotalUserTeamHomeRuns,
    CareerDoublesByAPlayer,
    TotalUserTeamStolenBases,
    TotalUserTeamPitchingStrikeouts,
}

public enum EHorizontalTarget
{
    /// <summary>
    /// Values rise left to right with Center at 2, so comparing or subtracting two targets gives
    /// their order and distance; the two pitchout members sit one step beyond each edge.
    /// </summary>
    PitchoutLeft = -1,
    FarLeft = 0,
    NearLeft = 1,
    Center = 2,
    NearRight = 3,
    FarRight = 4,
    PitchoutRight = 5
}

public enum ECurrencyType
{
    HARD, SOFT
}

/// <summary>
/// XmlSerializer writes and reads Right and Left as "R" and "L", while Both has no XmlEnum and
/// appears as "Both".
/// </summary>
public enum EHandedness
{
    [XmlEnum(Name = "R")]
    Right,
    [XmlEnum(Name = "L")]
    Left,
    Both
}

public enum EBodyType
{
    Short, Skinny, Average, Fat, Muscular
}

public enum ECommonState
{
    Stopped, Playing
}

public enum EPlayStyle
{
    InningOfStart, ChangeBatter, Nothing
}

public enum EInningHalf
{
    Top,
    Bottom
}

public enum EMatchType
{
    QuickGame, LeagueGame, CupGame
}

public enum EMatchInnings
{
    one, three, six, nine
}

/// <summary>
/// Each named position is a distinct power of two, so positions combine with bitwise OR;
/// XmlSerializer writes a combination as its codes separated by spaces, for example Catcher |
/// FirstBase becomes "C 1B".
/// </summary>
[Flags]
public enum EPlayerPosition
{
    None = 0,

    [XmlEnum(Name = "C")]
    Catcher = 1,
    [XmlEnum(Name = "1B")]
    FirstBase = 2,
    [XmlEnum(Name = "2B")]
    SecondBase = 4,
    [XmlEnum(Name = "3B")]
    ThirdBase = 8,
    [XmlEnum(Name = "SS")]
    Shortstop = 16,
    [XmlEnum(Name = "LF")]
    LeftField = 32,
    [XmlEnum(Name = "CF")]
    CenterField = 64,
    [XmlEnum(Name = "RF")]
    RightField = 128,
    [XmlEnum(Name = "OF")]
    Outfield = 256,
    [XmlEnum(Name = "DH")]
    DesignatedHitter = 512,
    [XmlEnum(Name = "SP")]
    Starter = 1024,
    [XmlEnum(Name = "LRP")]
    LongRelief = 2048,
    [XmlEnum(Name = "MRP")]
    MiddleRelief = 4096,
    [XmlEnum(Name = "SRP")]
    ShortRelief = 8192,
    /// <summary>
    /// The OR of all fourteen position bits equals 16383, so All contains every position and
    /// excludes None.
    /// </summary>
    All = 1 | 2 | 4 | 8 | 16 | 32 | 64 | 128 | 256 | 512 | 1024 | 2048 | 4096 | 8192
}

public enum ERosterPositionType
{
    Catcher = 0,
    FirstBase = 1,
    SecondBase = 2,
    ThirdBase = 3,
    Shortstop = 4,
    LeftField = 5,
    CenterField = 6,
    RightField = 7,
    DesignatedHitter = 8,
    Sub1 = 9,
    Sub2 = 10,
    Sub3 = 11,
    SP1 = 12,
    SP2 = 13,
    SP3 = 14,
    SP4 = 15,
    SP5 = 16,    
    LongRelief = 17,
    RP1 = 18,
    RP2 = 19,    
    SetupMan = 20,
    Closer = 21,
    Inactive = 22
}

/// <summary>
/// LONG and BIG are aliases of REGULAR and compare equal to it at 0, so only SHORT is a different
/// value.
/// </summary>
public enum SeasonType
{
    REGULAR = 0,
    LONG = REGULAR,
    BIG = REGULAR,
    SHORT = 1
}

public enum RequestType
{
    Restart, Skip, Rate, Inactive, ResetSeason
}

public enum EUpgradeCategory
{
    HittingCoach, BaseCoach, Trainer, PitchingCoach, PitchCalling, CatcherArm, InfieldHands, OutfieldHands, OutfieldArms
}

public enum EUserAchievementLevel
{
    None, Bronze, Silver, Gold
}

public enum RewardType
{
    SHOES = 0,//RewardData.type 0: item
    GLOVE = 1,//1: draft pick
    CHIP = 2,//2: gem
    MONEY = 3
}

/// <summary>
/// Plain int constants starting at 1 rather than an enum, so they compare and assign with ints
/// without a cast.
/// </summary>
public static class ESeasonMode
{
    public const int Season = 1;
    public const int Cup = 2;
    public const int Quick = 3;
}

public enum EScene
{
    Menu = 0
}

public enum EMenu
{
    MenuProfile = 0
}

public enum EButtonBehavior
{
    SkipHitChanege = (int)EBehavior.ChallengeGame
}
