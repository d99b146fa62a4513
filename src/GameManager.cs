using UnityEngine;

public class GameManager
{
    #region Constructor

    public GameManager()
    {
    }

    #endregion

    #region Setup New Game

    /// <summary>
    /// Creates the game. Only when program first runs. Also make a scoreboard
    /// </summary>
    /// <param name="matchType">Determines coutns and innings</param>
    /// <param name="playerRosterData">Player 1 players</param>
    /// <param name="opponenRostertData">Player 2 players</param>
    /// <returns></returns>
    public GameData CreateGame( EMatchType matchType, EMatchInnings matchInnings, RosterData playerRosterData, RosterData opponenRostertData)
    {
        TeamData playerTeam = new TeamData();
        
        //Home team is left-side player, visiting is right
        playerTeam.UserName = playerRosterData.Name;
        playerTeam.RosterData = new RosterData();
        playerTeam.RosterData = playerRosterData;

        TeamData opponentTeam = new TeamData();
        opponentTeam.UserName = opponenRostertData.Name;
        opponentTeam.RosterData = new RosterData();
        opponentTeam.RosterData = opponenRostertData;

        GameData gameData = new GameData();
        gameData.Matchup = matchType;
        gameData.MatchInnings = matchInnings;
        gameData.ID = matchType.ToString();

        gameData.HomeTeam = playerTeam;
        gameData.VisitingTeam = opponentTeam;

        //Player choices
        SetupBattingOrdersPitchersAndScoreboardForNewGame(gameData, matchType);

        return gameData;
    }

    /// <summary>
    /// Set up the default new game gae. Can be used to custom set up as well.
    /// </summary>
    public void SetupBattingOrdersPitchersAndScoreboardForNewGame( GameData game, EMatchType matchType )
    {
        if (game.Scoreboard == null)    //This changes the AI batting order - dont' want this when starting vs user
        {
            int iBestPitcher = this.GetBestAvailablePitchingRotationSlotForUser(matchType);
            SetStartingPitcherForTeam(game.VisitingTeam, iBestPitcher);
            SetStartingPitcherForTeam(game.HomeTeam, iBestPitcher);

            SetBattingOrderForTeamGivenOpposingPitcher(game.VisitingTeam, game.HomeTeam.Pitcher);
            SetBattingOrderForTeamGivenOpposingPitcher(game.HomeTeam, game.VisitingTeam.Pitcher);
        }

        game.Scoreboard = new ScoreboardData();

        game.Scoreboard.Inning = 1;
        game.Scoreboard.Balls = 0;
        game.Scoreboard.Strikes = 0;
        game.Scoreboard.Outs = 0;

        game.Scoreboard.PlayerOnFirst = -1;
        game.Scoreboard.PlayerOnSecond = -1;
        game.Scoreboard.PlayerOnThird = -1;
        game.Scoreboard.HomeTeamScore = 0;
        game.Scoreboard.VisitingTeamScore = 0;

        game.Scoreboard.EarnedRunOuts = 0;

        game.Scoreboard.InningHalf = EInningHalf.Top;
        game.PlayStyle = EPlayStyle.InningOfStart;

        game.HomeTeam.CurrentPitcherVitality = AppManager.instance.GetVitality(game.HomeTeam.Pitcher);
        game.HomeTeam.pitchesNum = 0;
        game.HomeTeam.CurrentPitcherInningsPitched = 0;

        game.VisitingTeam.CurrentPitcherVitality = AppManager.instance.GetVitality(game.VisitingTeam.Pitcher);
        game.VisitingTeam.pitchesNum = 0;
        game.VisitingTeam.CurrentPitcherInningsPitched = 0;
    }

    /// <summary>
    /// Gets the best pitching rotation slot.
    /// </summary>
    /// <returns>The best pitching rotation slot.</returns>
    /// <param name="matchType">Match type.</param>
    public int GetBestAvailablePitchingRotationSlotForUser( EMatchType matchType )
    {
        PitchingRotationData rotationData = AppManager.instance.StoreManager.myTeamData.rotationData;
        
        int iPitcherID = 0;
        int iFiveMan = 1;
        RosterData playerRoster = AppManager.instance.StoreManager.myTeamData.rosterData;
        for (int slot = 1; slot <= 5; slot++)
        {
            iPitcherID = GetStartingPitcherIDForSlot( playerRoster, slot);
            if (rotationData.IsActive(iPitcherID, matchType) )
            {
                iFiveMan = slot;
                break;
            }
        }
        AppManager.instance.StoreManager.Save();

        return iFiveMan;
    }

    public void SetStartingPitcherForTeam( TeamData teamData, int iSlot )
    {
        teamData.Pitcher = GetStartingPitcherIDForSlot(teamData.RosterData, iSlot);
    }

    public void SetBattingOrderForTeamGivenOpposingPitcher( TeamData teamData, int stringOpposingPitcher )
    {
        //Based on the pitcher plus themselves

        //Get the 9 batters first
        int[] aBattersOfAll = new int[9];
        int[] batterOrder = new int[9];
        int[] batterOrderPitcherDH = new int[12];

        int[] hitRate = new int[9];
        int[] powerRate = new int[9];
        int[] speedRate = new int[9];

        //Catcher, First, Second, Third, Shortstop, Left, Center, Right, DH
        aBattersOfAll[0] = teamData.RosterData.Catcher;
        aBattersOfAll[1] = teamData.RosterData.FirstBase;
        aBattersOfAll[2] = teamData.RosterData.SecondBase;
        aBattersOfAll[3] = teamData.RosterData.ThirdBase;
        aBattersOfAll[4] = teamData.RosterData.Shortstop;
        aBattersOfAll[5] = teamData.RosterData.LeftField;
        aBattersOfAll[6] = teamData.RosterData.CenterField;
        aBattersOfAll[7] = teamData.RosterData.RightField;
        aBattersOfAll[8] = teamData.RosterData.DesignatedHitter;

        for (int i = 0; i < 9; i++)
        {
            PlayerData playerData = AppManager.instance.StorageManager.BatterDataList.getByID( aBattersOfAll[i] );
            hitRate[i] = playerData.HittingRating;   //Hitter
            powerRate[i] = playerData.PowerRating;
            speedRate[i] = playerData.ControlRating;
        }

        bool[] flagAssigned = new bool[9];
        int[] iEmptyLocArr = new int[9] { 2, 0, 3, 1, 4, 5, 6, 7, 8}; //Empty arrangement. 
        float[] fHitRateArr = new float[9] { 0.6f, 0.3f, 0.1f, 0.1f, 0.4f, 0.5f, 0.5f, 0.5f, 0.5f}; //1 / total
        float[] fPowerRateArr = new float[9] { 0.2f, 0.1f, 0.8f, 0.1f, 0.6f, 0.3f, 0.3f, 0.3f, 0.3f};
        float[] fSpeedRateArr = new float[9] { 0.2f, 0.6f, 0.1f, 0.8f, 0f, 0.2f, 0.2f, 0.2f, 0.2f};

        for (int i = 0; i < 9; ++i)
        {
            //Return 0-8 index for name array and rates. Returned values are 0-8
            int iBatterNum = GetBatterNum(flagAssigned, hitRate, powerRate, speedRate, fHitRateArr[i], fPowerRateArr[i], fSpeedRateArr[i]);
            
            batterOrder[iEmptyLocArr[i]] = aBattersOfAll[iBatterNum];
            flagAssigned[iBatterNum] = true;
        }


        //Batter numbers
        for (int i = 0; i < 12; ++i)
        {
            if (i < 9)
            {
                batterOrderPitcherDH[i] = batterOrder[i];
            }
            else
            {
                batterOrderPitcherDH[i] = -1;
            }
        }


        for (int i = 0; i < 9; ++i)
        {
            aBattersOfAll[i] = batterOrderPitcherDH[i];
        }

        teamData.BattingOrder = aBattersOfAll;
    }


    public int GetStartingPitcherIDForSlot( RosterData rosterData, int iSlot )
    {
        switch (iSlot)     //1,2,3,4,or5
        {
            case 2:
                return rosterData.SP2;
            case 3:
                return rosterData.SP3;
            case 4:
                return rosterData.SP4;
            case 5:
                return rosterData.SP5;
            default:
                return rosterData.SP1;
        }
    }
    /// <summary>
    /// For one OF the nine batting positions select starters
    /// </summary>
    /// <param name="aflag">9 players, true = already 1 position already on team</param>
    /// <param name="afHit">Hitting 9 players</param>
    /// <param name="afPower">Power 9 players</param>
    /// <param name="afSpeed">Running 9 players</param>
    /// <param name="fHit">Percent hitting is valued</param>
    /// <param name="fPower">Percent power is valud</param>
    /// <param name="fSpeed">Percent running is valued</param>
    /// <returns></returns>
    private int GetBatterNum( bool[] aflag, int[] afHit, int[] afPower, int[] afSpeed, float fHit, float fPower, float fSpeed)
    {
        int iPosition = -1;
        float fValue = -1;
        for (int i = 0; i < 9; i++)
        {
            if (!aflag[i])
            {
                float fTempValue = ((float)afHit[i] * fHit) +
                                    ((float)afPower[i] * fPower) +
                                    ((float)afSpeed[i] * fSpeed);


                if (iPosition == -1)
                {
                    iPosition = i;
                    fValue = fTempValue;
                }
                else if (fValue < fTempValue)
                {
                    iPosition = i;
                    fValue = fTempValue;
                }
            }
        }
        return iPosition;
    }

    #endregion

    #region Stats Update
    /// <summary>
    /// Updates the player and team stats for local player after game has been played.
    /// </summary>
    /// <param name="activeGame">Active game.</param>
    public static void UpdateAllUserTeamAndPlayerStatsForLocalUser(GameData activeGame)
    {
        //Get stats for local player
        DictionaryOfStats localPlayerDictOfStats;
        Stats localTeamStats;

        //Get Local Player Stats
        MyStatsData localTeamDataForSeason = AppManager.instance.StoreManager.myTeamData.statsData;

        bool blsLocalUserInVisitingTeam = activeGame.IsCurrentUserVisitingTeam();
        bool bIsWinner = activeGame.IsPlayerWin();
        if (blsLocalUserInVisitingTeam)
        {
            localTeamStats = activeGame.VisitingTeam.TeamStats;
            localPlayerDictOfStats = activeGame.VisitingTeam.PlayerStats;
        }
        else
        {
            localTeamStats = activeGame.HomeTeam.TeamStats;
            localPlayerDictOfStats = activeGame.HomeTeam.PlayerStats;
        }



        //Update Local Team Stats
        foreach (string statKey in localTeamStats.Items.Keys)
        {
            int iValue = localTeamStats.Get(statKey);
            localTeamDataForSeason.team.AddTo(statKey, iValue);
        }

        //Update Local Player Stats - One key per player then search for the stats that belong on that player.
        foreach (string keyID in localPlayerDictOfStats.Items.Keys)
        {
            Stats localPlayersStats = localPlayerDictOfStats.Items[keyID];  //This is the Stats? this player has?
            
            foreach (string statKey in localPlayersStats.Items.Keys)    //Find the stats this key has
            {
                int iValue = localPlayerDictOfStats.Get(keyID, statKey);

                localTeamDataForSeason.playerStats.AddTo( keyID, statKey, iValue);
            }
        }

        if (localPlayerDictOfStats != null && localPlayerDictOfStats.Items != null && localPlayerDictOfStats.Items.Count > 30)
        {
            AppManager.instance.StoreManager.myTeamData.UpdateStatsToRemoveOldPlayers();
        }
        AppManager.instance.StoreManager.Save();
    }

    #endregion
}
