/// <summary>
/// The player's settings and the first-time flags of each mode.
/// </summary>
public class SettingData : RWData
{
    /// <summary>
    /// Static, so the instance-only field resolver leaves it out of the saved JSON.
    /// </summary>
    public static readonly string prefsKey = "SettingData";

    /// <summary>
    /// AudioManager divides these by 248, so the default plays at full volume.
    /// </summary>
    public int musicOn = 248;//音量バーの幅 0-248
    public int soundOn = 248;
    public bool notification = true;
    public bool moreGames;
    /// <summary>
    /// Stored as the int value of the enum member.
    /// </summary>
    public int gameInnings = (int)EMatchInnings.three;

    public bool FirstDraftPick;
    public bool FirstQuickGameStart;
    public bool FirstQuickGameFinish;
    public bool FirstSeasonGameStart;
    public bool FirstSeasonGameFinish;
    public bool FirstCupGameStart;
    public bool FirstCupGameFinish;
    public bool FirstBatterChallengeStart;
    public bool FirstBatterChallengeFinish;
}
