//A collection of functions to display stats in different ways.

public class BaseballStatFormat
{
    /// <summary>
    /// Holds no state; every method here is static, so no instance is needed to call them.
    /// </summary>
    public BaseballStatFormat()
    {

    }

    /// <summary>
    /// Adds Hits, plus Doubles once more, plus HomeRuns three more times, and returns the count as
    /// a string. For example, 10 hits with 2 doubles and 1 home run gives 10 + 2 + 3 = 15.
    /// </summary>
    static public string CalculateTotalBasesForPlayer( int ID, DictionaryOfStats playerStatData )
    {
        return ( playerStatData.Get( ID, EStats.Hits) + playerStatData.Get( ID, EStats.Doubles) + (playerStatData.Get( ID, EStats.HomeRuns) * 3) ).ToString();
    }

    /// <summary>
    /// Uses the same total-bases formula as the player version, but reads from one team Stats
    /// record, so no player ID is needed.
    /// </summary>
    static public string CalculateTotalBasesForTeam(Stats teamStatData)
    {
        return (teamStatData.Get(EStats.Hits) + teamStatData.Get(EStats.Doubles) + (teamStatData.Get(EStats.HomeRuns) * 3)).ToString();
    }

    /// <summary>
    /// Also serves as the shared formatter for on-base and slugging ratios, which pass their own
    /// numerator and denominator.
    /// </summary>
    static public string CalculateBattingAverage( int iHits, int iAtBats )
    {
        float fBattingAverage = GetAverage( iHits, iAtBats );

        // "#.000" drops the leading zero and rounds to three places, so 1/3 shows as ".333" and 0
        // shows as ".000". Values of 1 or more keep their integer part, as in "1.250".
        return string.Format("{0:#.000}", fBattingAverage);
    }

    static public float GetAverage(int iHits, int iAtBats)
    {
        // A zero denominator yields 0 rather than a float division result, so callers with no
        // at-bats still get a number that formats normally.
        if (iAtBats == 0)
        {
            return 0.0f;
        }
        else
        {
            return (float)iHits / (float)iAtBats;
        }
    }

    /// <summary>
    /// On-base = (H + BB + HBP) / (AB + BB + HBP + SF). For example, 30 H, 10 BB, 2 HBP, 100 AB and
    /// 3 SF gives 42 / 115, shown as ".365".
    /// </summary>
    public static string CalculateOnBasePercentageForPlayer(int ID, DictionaryOfStats playerStatData, DictionaryOfStats playerStatsExtra = null)
    {
        int iBases = playerStatData.Get(ID, EStats.Hits) + playerStatData.Get(ID, EStats.Walks) + playerStatData.Get(ID, EStats.HitByPitches);
        int iAtBats = playerStatData.Get(ID, EStats.AtBats) + playerStatData.Get(ID, EStats.Walks) + playerStatData.Get(ID, EStats.HitByPitches) + playerStatData.Get(ID, EStats.SacrificeFlies);
        
        // When a second dictionary is given, the same player's counts from it are summed into both
        // numerator and denominator before dividing, so the result is one combined ratio, not an
        // average of two ratios.
        if ( playerStatsExtra != null )
        {
            iBases += playerStatsExtra.Get(ID, EStats.Hits) + playerStatsExtra.Get(ID, EStats.Walks) + playerStatsExtra.Get(ID, EStats.HitByPitches);
            iAtBats += playerStatsExtra.Get(ID, EStats.AtBats) + playerStatsExtra.Get(ID, EStats.Walks) + playerStatsExtra.Get(ID, EStats.HitByPitches) + playerStatsExtra.Get(ID, EStats.SacrificeFlies);
        }

        return CalculateBattingAverage( iBases, iAtBats );
    }

    /// <summary>
    /// Uses the same on-base formula as the player version, applied to team totals.
    /// </summary>
    public static string CalculateOnBasePercentageForTeam(Stats teamStatData)
    {
        int iBases = teamStatData.Get(EStats.Hits) + teamStatData.Get(EStats.Walks) + teamStatData.Get(EStats.HitByPitches);
        int iAtBats = teamStatData.Get(EStats.AtBats) + teamStatData.Get(EStats.Walks) + teamStatData.Get(EStats.HitByPitches) + teamStatData.Get(EStats.SacrificeFlies);
        return CalculateBattingAverage(iBases, iAtBats);
    }

    /// <summary>
    /// The numerator is the total-bases formula and the denominator is at-bats only. For example,
    /// 30 H, 5 doubles and 4 HR over 100 AB gives 47 / 100, shown as ".470".
    /// </summary>
    public static string CalculateSluggingPercentageForPlayer(int ID, DictionaryOfStats playerStatData, DictionaryOfStats playerStatsExtra = null )
    {
        int iBases = playerStatData.Get(ID, EStats.Hits) + playerStatData.Get(ID, EStats.Doubles) + playerStatData.Get(ID, EStats.HomeRuns) * 3;
        int iAtBats = playerStatData.Get(ID, EStats.AtBats);

        if ( playerStatsExtra != null)
        {
            iBases += playerStatsExtra.Get(ID, EStats.Hits) + playerStatsExtra.Get(ID, EStats.Doubles) + playerStatsExtra.Get(ID, EStats.HomeRuns) * 3;
            iAtBats += playerStatsExtra.Get(ID, EStats.AtBats);
        }

        return CalculateBattingAverage( iBases, iAtBats );
    }

    /// <summary>
    /// Uses the same slugging formula as the player version, applied to team totals.
    /// </summary>
    public static string CalculateSluggingPercentageForTeam(Stats teamStatData)
    {
        int iBases = teamStatData.Get(EStats.Hits) + teamStatData.Get(EStats.Doubles) + teamStatData.Get(EStats.HomeRuns) * 3;
        int iAtBats = teamStatData.Get(EStats.AtBats);
        return CalculateBattingAverage(iBases, iAtBats);
    }

    /// <summary>
    /// Sums the unrounded on-base and slugging floats and rounds once, so the result can differ by
    /// .001 from adding the two formatted strings. This overload takes no extra dictionary.
    /// </summary>
    static public string CalculateOPSForPlayer( int ID,  DictionaryOfStats playerStatData )
    {
        //On Base Percentage
        int iBases = playerStatData.Get(ID, EStats.Hits) + playerStatData.Get(ID, EStats.Walks) + playerStatData.Get(ID, EStats.HitByPitches);
        int iAtBats = playerStatData.Get(ID, EStats.AtBats) + playerStatData.Get(ID, EStats.Walks) + playerStatData.Get(ID, EStats.HitByPitches) + playerStatData.Get(ID, EStats.SacrificeFlies);
        // Each half falls back to 0 on its own if its denominator is zero, so OPS then equals just
        // the other half.
        float fOPS = GetAverage(iBases, iAtBats);

        //Slugging Percentage
        iBases = playerStatData.Get(ID, EStats.Hits) + playerStatData.Get(ID, EStats.Doubles) + (playerStatData.Get(ID, EStats.HomeRuns) * 3);
        iAtBats = playerStatData.Get(ID, EStats.AtBats);
        fOPS += GetAverage(iBases, iAtBats);

        return string.Format("{0:#.000}", fOPS);
    }

    public static string CalculateOPSForTeam(Stats teamStatData)
    {
        //On Base Percentage
        int iBases = teamStatData.Get(EStats.Hits) + teamStatData.Get(EStats.Walks) + teamStatData.Get(EStats.HitByPitches);
        int iAtBats = teamStatData.Get(EStats.AtBats) + teamStatData.Get(EStats.Walks) + teamStatData.Get(EStats.HitByPitches) + teamStatData.Get(EStats.SacrificeFlies);
        float fOPS = GetAverage(iBases, iAtBats);

        //Slugging Percentage
        iBases = teamStatData.Get(EStats.Hits) + teamStatData.Get(EStats.Doubles) + (teamStatData.Get(EStats.HomeRuns) * 3);
        iAtBats = teamStatData.Get(EStats.AtBats);
        fOPS += GetAverage(iBases, iAtBats);

        return string.Format("{0:#.000}", fOPS);
    }

    /// <summary>
    /// Shows whole innings, a dot, then the leftover outs 0–2, so the digit after the dot is a
    /// count of outs, not a decimal. For example, 7 outs gives "2.1".
    /// </summary>
    static public string CalculateInningsPitched( int iOutsPitched )
    {
        int iInnings = iOutsPitched / 3;
        int iOuts = iOutsPitched % 3;
        return string.Format("{0}.{1}", iInnings, iOuts );
    }

    /// <summary>
    /// Nine innings are 27 outs, so the rate is K × 27 / outs. For example, 5 strikeouts over 15
    /// outs gives 135 / 15 = "9.0".
    /// </summary>
    static public string CalculateStrikeoutsPer9InningsPitched( int iStrikeouts, int iOutsPitched)
    {
        float fAverage = 0.0f;

        // With no outs, any strikeouts show the value 27.0 and none show 0.0, which keeps the
        // division by zero in GetAverage from ever being reached.
        if ( iOutsPitched == 0 )    //Average cannot be made
        {
            if ( iStrikeouts > 0 )
            {
                fAverage = 27.0f;
            }
            else
            {
                fAverage = 0.0f;
            }
        }
        else    //Average can be made
        {
            fAverage = GetAverage( iStrikeouts * 27, iOutsPitched);
        }

        return string.Format("{0:0.0}", fAverage);
    }

    /// <summary>
    /// WHIP = (hits allowed + walks) / innings. Innings come from outs / 3.0 as a float, so partial
    /// innings count: 5 H + 2 BB over 12 outs is 7 / 4 = "1.75".
    /// </summary>
    static public string CalculateWhipForPlayer( int ID, DictionaryOfStats playerStatData )
    {
        int iOutsPitched = playerStatData.Get(ID, EStats.OutsPitched);
        int iHits_Walks = playerStatData.Get(ID, EStats.PitchingHitsAllowed) + playerStatData.Get(ID, EStats.PitchingWalks );

        float fOuts = iOutsPitched / 3.0f;
        float fWhip = 0.0f;

        if (fOuts > 0)
        {
            fWhip = iHits_Walks / fOuts;
        }
        else if (iHits_Walks == 0)
        {
            fWhip = 0.0f;
        }
        else
        {
            // With baserunners allowed but no outs recorded, the display value 99.99 is used
            // instead of dividing by zero.
            fWhip = 99.99f;
        }

        return string.Format("{0:0.00}", fWhip);
    }

    /// <summary>
    /// Mirrors the player WHIP, including the 99.99 and 0.00 cases for zero outs, but reads from
    /// team totals.
    /// </summary>
    public static string CalculateWhipForTeam(Stats teamStatData)
    {
        int iOutsPitched = teamStatData.Get(EStats.OutsPitched);
        int iHits_Walks = teamStatData.Get(EStats.PitchingHitsAllowed) + teamStatData.Get(EStats.PitchingWalks);

        float fOuts = iOutsPitched / 3.0f;
        float fWhip = 0.0f;

        if (fOuts > 0)
        {
            fWhip = iHits_Walks / fOuts;
        }
        else if (iHits_Walks == 0)
        {
            fWhip = 0.0f;
        }
        else
        {
            fWhip = 99.99f;
        }

        return string.Format("{0:0.00}", fWhip);
    }

    /// <summary>
    /// ERA = earned runs × 9 / innings, with innings = outs / 3. For example, 3 ER over 18 outs (6
    /// innings) gives 27 / 6 = 4.5.
    /// </summary>
    static public float GetEarnedRunAverageFromFloats(float fEarnedRuns, float fOuts)
    {
        float fInnings = fOuts / 3.0f;
        if (fInnings > 0)
        {
            return fEarnedRuns * 9 / fInnings; ;
        }
        else if (fEarnedRuns > 0)
        {
            // With no innings, any earned runs produce the display value 99.99 rather than a
            // division by zero.
            return 99.99f;
        }
        else
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// The int arguments widen implicitly to float. The result is formatted with two decimals, so
    /// 4.5 shows as "4.50".
    /// </summary>
    static public string CalculateEarnedRunAverage( int iEarnedRuns, int iOuts )
    {
        float fEarnedRunAverage = GetEarnedRunAverageFromFloats(iEarnedRuns, iOuts);
        
        return string.Format("{0:0.00}", fEarnedRunAverage);
    }

    /// <summary>
    /// Dispatches on the stat: derived stats are computed from their raw components, and any other
    /// stat is returned as its stored count. On-base and slugging are computed here without the
    /// optional extra dictionary.
    /// </summary>
    static public string GetFormattedPlayerStat( int ID, EStats stat, DictionaryOfStats playerStatData )
    {
        if (stat == EStats.BattingAverage)
        {
            return CalculateBattingAverage(playerStatData.Get(ID, EStats.Hits), playerStatData.Get(ID, EStats.AtBats));
        }
        else if (stat == EStats.OnBasePercentage)
        {
            return CalculateOnBasePercentageForPlayer(ID, playerStatData);
        }
        else if (stat == EStats.SluggingPercentage)
        {
            return CalculateSluggingPercentageForPlayer(ID, playerStatData);
        }
        else if(stat == EStats.TotalBases)
        {
            return CalculateTotalBasesForPlayer(ID, playerStatData);
        }
        else if (stat == EStats.OnBasePlusSlugging)
        {
            return CalculateOPSForPlayer(ID, playerStatData);
        }
        else if (stat == EStats.InningsPitched)
        {
            return CalculateInningsPitched(playerStatData.Get(ID, EStats.OutsPitched));
        }
        else if (stat == EStats.EarnedRunAverage)
        {
            return CalculateEarnedRunAverage(playerStatData.Get(ID, EStats.EarnedRuns), playerStatData.Get(ID, EStats.OutsPitched));
        }
        else if (stat == EStats.PitchingStrikeoutsPer9Innings)
        {
            return CalculateStrikeoutsPer9InningsPitched(playerStatData.Get(ID, EStats.PitchingStrikeouts), playerStatData.Get(ID, EStats.OutsPitched));
        }
        else if (stat == EStats.Whip)
        {
            return CalculateWhipForPlayer( ID, playerStatData );
        }
        else
        {
            return playerStatData.Get(ID, stat).ToString();
        }
    }

    /// <summary>
    /// The type value selects which record set to read: 0 all games, 1 season, 2 cup, 3 quick game.
    /// Any other value falls through to the default branch.
    /// </summary>
    static public string GetFormattedTeamStat( int type, ETeamStats stat, MyStatsData teamStats )
    {
        switch (type)
        {
            case 0:
                return teamStats.GetStatsByArry(teamStats.allGame, stat);
            case 1:
                return teamStats.GetStatsByArry(teamStats.season, stat);
            case 2:
                return teamStats.GetStatsByArry(teamStats.cup, stat);
            case 3:
                return teamStats.GetStatsByArry(teamStats.quickGame, stat);
            default:
                // The default indexes allGame directly by the enum's integer value and formats the
                // raw entry, bypassing GetStatsByArry.
                return teamStats.allGame[(int)stat].ToString(); 
        }
    }

    /// <summary>
    /// Team counterpart of GetFormattedPlayerStat with the same branch order, calling the team
    /// versions of each calculation.
    /// </summary>
    static public string GetFormattedTeamStat(EStats stat, Stats teamStats)
    {
        if ( stat == EStats.BattingAverage )
        {
            return CalculateBattingAverage(teamStats.Get(EStats.Hits), teamStats.Get(EStats.AtBats));
        }
        else if (stat == EStats.OnBasePercentage)
        {
            return CalculateOnBasePercentageForTeam(teamStats);
        }
        else if (stat == EStats.SluggingPercentage)
        {
            return CalculateSluggingPercentageForTeam(teamStats);
        }
        else if ( stat == EStats.TotalBases )
        {
            return CalculateTotalBasesForTeam(teamStats);
        }
        else if (stat == EStats.OnBasePlusSlugging)
        {
            return CalculateOPSForTeam(teamStats);
        }
        else if (stat == EStats.InningsPitched)
        {
            return CalculateInningsPitched(teamStats.Get(EStats.OutsPitched));
        }
        else if (stat == EStats.EarnedRunAverage)
        {
            return CalculateEarnedRunAverage(teamStats.Get(EStats.EarnedRuns), teamStats.Get(EStats.OutsPitched));
        }
        else if (stat == EStats.PitchingStrikeoutsPer9Innings)
        {
            return CalculateStrikeoutsPer9InningsPitched(teamStats.Get(EStats.PitchingStrikeouts), teamStats.Get(EStats.OutsPitched));
        }
        else if (stat == EStats.Whip)
        {
            return CalculateWhipForTeam( teamStats );
        }
        else
        {
            return teamStats.Get(stat).ToString();
        }
    }

    /// <summary>
    /// Starts at 0, so an empty dictionary returns 0 and the result is never below 0. For example,
    /// if the all-time leader has 20 and another player has 18 all-time plus 3 this game, the
    /// result is 21.
    /// </summary>
    static public int GetHighestCareerStatForAnyPlayer( EStats stat, DictionaryOfStats dictionaryOfStatsPlayersAllTime, TeamData teamDataThisGame = null )
    {
        int iMax = 0;
        foreach ( string ID in dictionaryOfStatsPlayersAllTime.Items.Keys )
        {
            int iValue = dictionaryOfStatsPlayersAllTime.Get( ID, stat );
            if ( iValue > iMax )
            {
                iMax = iValue;
            }
        }

        //add thie game?
        if ( teamDataThisGame != null )
        {
            //If a player's total including this game is higher then value changes
            foreach ( string ID_ThisGame in teamDataThisGame.PlayerStats.Items.Keys )
            {
                int valueForThisGame = teamDataThisGame.PlayerStats.Get( ID_ThisGame, stat );

                int valueOfAllTimeForPlayer = dictionaryOfStatsPlayersAllTime.Get( ID_ThisGame, stat );
                int iValue = valueForThisGame + valueOfAllTimeForPlayer;
                if ( iValue > iMax )
                {
                    iMax = iValue;
                }
            }
        }

        return iMax;
    }

    /// <summary>
    /// Any team stat not listed here falls through to "WIN".
    /// </summary>
    public static string GetStatAbbreviation(ETeamStats stats)
    {
        switch (stats)
        {
            case ETeamStats.GamesPlayed:
                return "GP";
            case ETeamStats.Wins:
                return "WON";
            case ETeamStats.Losses:
                return "LOSE";
            case ETeamStats.PCT:
                return "PCT";
            case ETeamStats.Champions:
                return "CHAMPIONS";
            default:
                return "WIN";
        }
    }

    /// <summary>
    /// Hits and PitchingHitsAllowed both map to "H", and any stat without a case returns "WIN".
    /// </summary>
    public static string GetStatAbbreviation(EStats stats)
    {

        switch ( stats )
        {
            case EStats.GamesPlayed:
                return "GP";
            case EStats.AtBats:
                return "AB";
            case EStats.Runs:
                return "R";
            case EStats.Hits:
                return "H";
            case EStats.HomeRuns:
                return "HR";
            case EStats.RBIs:
                return "RBI";
            case EStats.StolenBases:
                return "SB";
            case EStats.TotalBases:
                return "TB";
            case EStats.BattingAverage:
                return "BA";
            case EStats.OnBasePercentage:
                return "OBP";
            case EStats.SluggingPercentage:
                return "SLG";
            case EStats.OnBasePlusSlugging:
                return "OPS";

            case EStats.InningsPitched:
                return "IP";
            case EStats.Wins:
                return "W";
            case EStats.Losses:
                return "L";
            case EStats.CompleteGames:
                return "CG";
            case EStats.Shutouts:
                return "SHO";
            case EStats.Saves:
                return "SV";
            case EStats.PitchingHitsAllowed:
                return "H";
            case EStats.EarnedRuns:
                return "ER";
            case EStats.PitchingStrikeoutsPer9Innings:
                return "SO/9";
            case EStats.EarnedRunAverage:
                return "ERA";
            case EStats.Whip:
                return "WHIP";

            default:
                return "WIN";
        }
    }
}
