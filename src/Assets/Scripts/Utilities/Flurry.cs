/// <summary>
/// The analytics events the game logs through Platform.FlurryLogEvent.
/// </summary>
public static class Flurry
{
    /// <summary>
    /// Each constant's string is identical to its own name, so the text reported to the analytics
    /// service is exactly what the code shows. Changing a value reports under a new name while the
    /// constant name stays the same.
    /// </summary>
    public const string Achievement = "Achievement";
    public const string BatterChallenge = "BatterChallenge";
    public const string Charge = "Charge";
    public const string Cup = "Cup";
    public const string Draft = "Draft";
    public const string Field = "Field";
    /// <summary>
    /// First is an event name. The first-time parameters in FlurryType, such as FirstDraftPick,
    /// carry the same names as the bool flags in SettingData.
    /// </summary>
    public const string First = "First";
    public const string Item = "Item";
    public const string Level = "Level";
    public const string LTO = "LTO";
    public const string QuickMacth = "QuickMacth";
    public const string Season = "Season";
    public const string Task = "Task";
    public const string TeamCoach = "TeamCoach";
    public const string Tutorial = "Tutorial";
    public const string View = "View";
}

/// <summary>
/// The parameter of each analytics event.
/// </summary>
public static class FlurryType
{
    /// <summary>
    /// The constants are listed alphabetically, not grouped by the event they go with.
    /// </summary>
    public const string AchievementComplete = "AchievementComplete";
    public const string ClaimCount = "ClaimCount";
    /// <summary>
    /// This value and a few others keep lower case and underscores; the logged string is exactly as
    /// written.
    /// </summary>
    public const string coin_buy = "coin_buy";
    public const string CupAutoPlay = "CupAutoPlay";
    public const string CupResult = "CupResult";
    public const string CupStart = "CupStart";
    public const string daily_bonus = "daily_bonus";
    public const string diamond_buy = "diamond_buy";
    public const string DraftFreeAgent = "DraftFreeAgent";
    public const string DraftObtain = "DraftObtain";
    public const string DraftOpen = "DraftOpen";
    public const string DraftPurchase = "DraftPurchase";
    public const string DraftTrade = "DraftTrade";
    public const string Finished = "Finished";
    public const string FirstBatterChallengeFinish = "FirstBatterChallengeFinish";
    public const string FirstBatterChallengeStart = "FirstBatterChallengeStart";
    public const string FirstCupGameFinish = "FirstCupGameFinish";
    public const string FirstCupGameStart = "FirstCupGameStart";
    public const string FirstDraftPick = "FirstDraftPick";
    public const string FirstQuickGameFinish = "FirstQuickGameFinish";
    public const string FirstQuickGameStart = "FirstQuickGameStart";
    public const string FirstSeasonGameFinish = "FirstSeasonGameFinish";
    public const string FirstSeasonGameStart = "FirstSeasonGameStart";
    public const string GameFinish = "GameFinish";
    public const string GamePlay = "GamePlay";
    public const string GameStart = "GameStart";
    public const string GameWin = "GameWin";
    public const string ItemObtain = "ItemObtain";
    public const string ItemPurchase = "ItemPurchase";
    public const string ItemUse = "ItemUse";
    /// <summary>
    /// Same string as Flurry.Level. Keeping the constants in separate classes stops the two names
    /// from clashing.
    /// </summary>
    public const string Level = "Level";
    public const string LevelLevel = "LevelLevel";
    public const string LevelSkip = "LevelSkip";
    public const string LTO_show = "LTO_show";
    public const string SeasonAutoPlay = "SeasonAutoPlay";
    public const string SeasonBigIndexFinish = "SeasonBigIndexFinish";
    public const string SeasonBigIndexStart = "SeasonBigIndexStart";
    public const string SeasonFinish = "SeasonFinish";
    public const string SeasonGameFinish = "SeasonGameFinish";
    public const string SeasonGameStart = "SeasonGameStart";
    public const string SeasonRank = "SeasonRank";
    public const string SeasonResult = "SeasonResult";
    public const string SeasonSmallIndexFinish = "SeasonSmallIndexFinish";
    public const string SeasonSmallIndexStart = "SeasonSmallIndexStart";
    public const string SeasonStart = "SeasonStart";
    public const string Step = "Step";
    public const string TaskComplete = "TaskComplete";
    public const string TeamUpgradeId = "TeamUpgradeId";
    public const string Video_show = "Video_show";
}

/// <summary>
/// The local notifications the game schedules on exit.
/// </summary>
public enum Notification
{
    /// <summary>
    /// The members take the default values 0, 1 and 2 in declaration order, so any int stored or
    /// cast from them depends on this order.
    /// </summary>
    FieldReward, DailyReward, HintLogin
}
