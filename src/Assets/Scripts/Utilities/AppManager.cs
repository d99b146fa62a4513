/*
 * A single persistent game controller that creates the storage, store and game managers, seeds a
 * fresh save on first launch, and holds the match currently being played. When a match ends,
 * StoreMatchupGameResult turns its outcome into daily-task progress, stat counters and season,
 * quick-match or cup progress, and simulates the other league pairings with AutoGame. It then
 * saves once at the end. The reward helpers turn difficulty, innings, win counts and random rolls
 * into RewardData. Unity runs Awake before Start, so Init has built StoreManager before Start
 * reads and patches myTeamData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppManager : MonoBehaviour {
    /// <summary>
    /// Set by the first AppManager to wake; any later copy destroys itself, so the managers are
    /// built once and the methods below reach shared state through this reference.
    /// </summary>
    public static AppManager instance;

    /// <summary>
    /// The match in progress. GetOpScore and IsCompleteGame return early when it is null, but
    /// GetUserScore reads it directly, so callers must set it before using that method.
    /// </summary>
    public GameData ActiveGame;

    public TestHit testHit;
    public StorageManager StorageManager;
    public StoreManager StoreManager;
    public GameManager GameManger;
    public EShowSeasonResult SeasonResult;
    

    public bool isTutorials;
    public bool isChips;
    public bool isLose;
    public bool isGame;

    /// <summary>
    /// Run weights for GetScore, as percentages: they sum to 100, matching the 0..99 roll, so entry
    /// i is the chance of scoring i + 1 runs (50% one run, 1% ten runs).
    /// </summary>
    private int[] score = new int[]{50, 20, 10 ,5, 4, 3, 3, 2, 2, 1};

	// Use this for initialization
    void Awake()
    {
        // Only the first instance survives scene loads; a second AppManager in a later scene is
        // destroyed at once, so player data is not reloaded and the managers are not rebuilt.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            Init();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    /// <summary>
    /// Runs after Init has built StoreManager; each branch saves straight away so a patched value
    /// persists even if nothing else saves this session.
    /// </summary>
    private void Start()
    {
        // isFirst is false only on a save that has never been seeded; InitFirst sets it to true,
        // so the seeding runs once per save.
        if (!StoreManager.myTeamData.isFirst)
        {
            InitFirst();
        }
        if (StoreManager.myTeamData.levelDataAndDailyTask.levelNum >= 3)
        {
            StoreManager.myTeamData.unlockBatterChallenge = true;
            StoreManager.Save();
        }
        // Raises older saves to a minimum coach level of 2 and leaves higher levels alone.
        if (StoreManager.myTeamData.coachLevel < 2)
        {
            StoreManager.myTeamData.coachLevel = 2;
            StoreManager.Save();
        }
    }
    private void InitFirst()
    {
        // A return of -1 means the server time could not be fetched, and the local clock's ticks
        // are stored instead.
        long serverTime = Platform.GetServerTime();
        if (serverTime != -1)
        {
            StoreManager.myTeamData.firstTime = serverTime;
        }
        else
        {
       
            StoreManager.myTeamData.firstTime = System.DateTime.Now.Ticks;
     
        }
        StoreManager.myTeamData.isFirst = true;
        // Seeds the starting roster, starts the draft timer three days from now in local ticks,
        // and resets the sale data.
        StoreManager.myTeamData.rosterData = StorageManager.GetInitRoster();
        StoreManager.myTeamData.draftTypeData.SetThreeDay(System.DateTime.Now.AddDays(3).Ticks);
        StoreManager.myTeamData.saleData.Init();

        // On the low quality setting the first stats tutorial is recorded as already seen.
        if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
        {
            StoreManager.myTeamData.tutorialsData.firstStatsMain = true;
        }
        // A new save starts with zero gems and zero money and owns uniform and bat item 1.
        int startAmount = 0;
        StoreManager.myTeamData.gem = startAmount;
        StoreManager.myTeamData.money = startAmount;
        StoreManager.myTeamData.uniformItem[1] = true;
        StoreManager.myTeamData.batItem[1] = true;
        StoreManager.Save();
    }
	// Use this for initialization
	void Init () {
        // StoreManager is constructed last, after player data is loaded and the back key handler
        // is set up.
        GameManger = new GameManager();
        StorageManager = new StorageManager();
        StorageManager.LoadPlayerData();
        BackKeyManager.Init();
        StoreManager = new StoreManager();
	}
	
	// Update is called once per frame
	void Update () {
        // Polls the back key once per frame, but only when BackKeyManager has an instance.
        if (BackKeyManager.Instance != null)
        {
            BackKeyManager.Instance.CheckBackKey();
        }
	}

    /// <summary>
    /// Starters get 16/5 of their Vitality and every other position gets 8/5, multiplied before the
    /// integer division truncates. For example, Vitality 7 gives 112/5 = 22 for a starter and 56/5
    /// = 11 otherwise.
    /// </summary>
    public int GetVitality(int pitcherNum)
    {
        PlayerData data = StorageManager.PitcherDataList.getByID(pitcherNum);
        if (data.PlayerPosition == EPlayerPosition.Starter)
        {
            return (16 * data.Vitality) / 5;
        }
        else 
        {
            return (8 * data.Vitality) / 5;
        }
    }

    /// <summary>
    /// Walks the cumulative weights until the roll falls below the running total. For a roll of 72
    /// the totals are 50, 70 and 80, so it stops at i = 2 and returns 3. Because the rolls run from
    /// 0 to 99 and the weights total 100, the loop always returns, so the last line acts only as a
    /// guard.
    /// </summary>
    int GetScore() 
    {
        int ran = UnityEngine.Random.Range(0, 100);
        int orc = 0;
        for (int i = 0; i < 10; i++) 
        {
            orc += score[i];
            if (ran < orc) 
            {
                return i + 1;
            }
        }
        return 10;
    }

    /// <summary>
    /// Each team's chance per inning is its average batting minus the opposing average pitching
    /// plus 20, clamped to 1..60 and scaled to a fraction. For example, batting 70 against pitching
    /// 65 gives 25, or 0.25. Over 9 innings each team rolls once, and a hit adds GetScore runs.
    /// </summary>
    public bool AutoGame(RosterData roster1, RosterData roster2, out int sc1, out int sc2)//roster1 vs roster2 result return bool:roster1 > roster2 and out int: score 
    {
        float t1Bat = roster1.GetAvgBat();
        float t2Bat = roster2.GetAvgBat();
        float t1Pitch = roster1.GetAvgPitch();
        float t2Pitch = roster2.GetAvgPitch();


        float t1Chance = Mathf.Clamp(10.0f + t1Bat - t2Pitch + 10, 1, 60)/100;
        float t2Chance = Mathf.Clamp(10.0f + t2Bat - t1Pitch + 10, 1, 60)/100;
        sc1 = sc2 = 0;
        float value;

        for (int i = 0; i < 9; i++) 
        {
            value = UnityEngine.Random.Range(0.0f, 1.0f);
            if (value < t1Chance)
            {
                sc1 = sc1 + GetScore();
            }

            value = UnityEngine.Random.Range(0.0f, 1.0f);
            if (value < t2Chance)
            {
                sc2 = sc2 + GetScore();
            }

        }
        // Ties go to roster1 by adding a run, so the result is never level and a tie returns true.
        if (sc1 == sc2)
        {
            sc1 = sc1 + 1;
        } 
        return sc1 > sc2;
    }

    public int GetUserScore()
    {
        // The user is on the home side when the home team's UserName matches the global one;
        // otherwise the visiting score is the user's.
        if (ActiveGame.HomeTeam.UserName == GlobeData.UserName)
        {
            return ActiveGame.Scoreboard.HomeTeamScore;
        }
        return ActiveGame.Scoreboard.VisitingTeamScore;
    }

    public int GetOpScore() {
        // A return of -1 means there is no active game, and callers testing for 0 then treat it as
        // not a shutout.
        if (ActiveGame == null) 
        {
            return -1;
        }
        if (ActiveGame.HomeTeam.UserName != GlobeData.UserName)
        {
            return ActiveGame.Scoreboard.HomeTeamScore;
        }
        return ActiveGame.Scoreboard.VisitingTeamScore;
    }

    public bool IsCompleteGame()
    {
        if (ActiveGame == null)
        {
            return false;
        }
        // A null UsedPitchers list on the side checked counts as a complete game. HittingTeam is
        // checked when the user is home and VisitingTeam otherwise. With no active game the answer
        // is false.
        if (ActiveGame.HomeTeam.UserName == GlobeData.UserName) {
            if (ActiveGame.HittingTeam.UsedPitchers == null) 
            {
                return true;
            }
     
        }
        else{
            if (ActiveGame.VisitingTeam.UsedPitchers == null) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Central record of a finished match. Played games take their scores from ActiveGame, while
    /// auto games use the sc1 (user) and sc2 (opponent) passed in. The method updates tasks and
    /// stats for every mode, advances the mode's own progress, and saves once at the end.
    /// </summary>
    public void StoreMatchupGameResult(EMatchType matchup, bool isVictory,bool isAuto = false, int sc1 = -1, int sc2 = -1, int hit = -1)
    {
        MyLevelDataAndDailyTask dailyTask = StoreManager.myTeamData.levelDataAndDailyTask;
        MyStatsData statsData = StoreManager.myTeamData.statsData;
        GameDataList datt = StoreManager.gameDataList;
        if (!isAuto)
        {
            dailyTask.UpdateLevelUpAndDailyTask(ETask.ScoresPerGame, GetUserScore(),-1,-1);
            // Shutout tasks are credited only when the opponent scored exactly 0; with no active
            // game GetOpScore gives -1 and nothing is credited.
            if (GetOpScore() == 0)
            {
                dailyTask.UpdateLevelUpAndDailyTask(ETask.Shutout, -1, -1, -1);
                dailyTask.UpdateLevelUpAndDailyTask(ETask.ShutoutAndScores, GetUserScore(), -1, -1);

            }
            if (IsCompleteGame())
            {
                dailyTask.UpdateBehavior(1, 16);
            }
            if (matchup == EMatchType.LeagueGame)
            {
                int targetType = 0;
                // Encodes the playoff round and game as finalNum * 100 + gameNum. For example,
                // game 7 of the regular season logs 7, and game 3 of playoff round 2 logs 203. The
                // start and finish events are both logged here.
                targetType = instance.StoreManager.myTeamData.seasonData.finalNum * 100 + instance.StoreManager.myTeamData.seasonData.gameNum;
                if (instance.StoreManager.myTeamData.seasonData.type == SeasonType.SHORT) {
                    Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonSmallIndexStart, targetType);
                    Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonSmallIndexFinish, targetType);
                }
                else {
                    Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonBigIndexStart, targetType);
                    Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonBigIndexFinish, targetType);
                } 
            }
        }
        else
        {
            // Unlike the played path, auto games also credit the total Scores task with the user's
            // runs.
            dailyTask.UpdateLevelUpAndDailyTask(ETask.Scores,sc1,-1,-1);
            dailyTask.UpdateLevelUpAndDailyTask(ETask.ScoresPerGame, sc1, -1, -1);
            if (sc2 == 0)
            {
                dailyTask.UpdateLevelUpAndDailyTask(ETask.Shutout,-1,-1, -1);
                dailyTask.UpdateLevelUpAndDailyTask(ETask.ShutoutAndScores, sc1, -1, -1);
            }
            if (matchup == EMatchType.CupGame)
            {
                int cupDifficult = instance.StoreManager.myTeamData.cupDiffNum;
                int roundNum = instance.StoreManager.myTeamData.cupData.roundNum;
                // Logs difficulty * 10 + round, so difficulty 2 round 1 gives 21. The finish event
                // appends a digit: 210 for a win and 211 for a loss.
                Platform.FlurryLogEvent(Flurry.Cup, FlurryType.CupStart, (cupDifficult * 10 + roundNum));
                int val = cupDifficult * 10 + roundNum;
                if (isVictory) {
                    val *= 10;
                }
                else {
                    val = val * 10 + 1;
                }
                Platform.FlurryLogEvent(Flurry.Cup, FlurryType.Finished, val);
            }
            else if (matchup == EMatchType.LeagueGame)
            {
                dailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior,1,29,-1);
            }
        }
        dailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior,1,2,-1);
        // In each stats array index 0 counts games played and index 1 counts wins; season[4] and
        // cup[4] are raised below on a title.
        statsData.allGame[0] ++;
        switch (matchup)
        {
            case EMatchType.LeagueGame:
                dailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior,1,3,-1);
                statsData.season[0]++;
                break;
            case EMatchType.CupGame:
                dailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior,1,4,-1);
                statsData.cup[0]++;
                break;
            case EMatchType.QuickGame:
                dailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior,1,5,-1);
                statsData.quickGame[0]++;
                break;
        }
        if (isVictory)
        {
            dailyTask.UpdateLevelUpAndDailyTask(ETask.WinGame,1,0,-1);
            statsData.allGame[1]++;
            switch (matchup)
            {
                case EMatchType.LeagueGame:
                    dailyTask.UpdateLevelUpAndDailyTask(ETask.WinGame,1,1,-1);
                    statsData.season[1]++;
                    break;
                case EMatchType.CupGame:
                    dailyTask.UpdateLevelUpAndDailyTask(ETask.WinGame,1,2,-1);
                    statsData.cup[1]++;
                    break;
                case EMatchType.QuickGame:
                    dailyTask.UpdateLevelUpAndDailyTask(ETask.WinGame,1,3,-1);
                    statsData.quickGame[1]++;
                    break;
            }
        }
        // Runs after all per-game task updates above.
        dailyTask.InitBehaviorGame();
        if (matchup == EMatchType.LeagueGame)
        {
            MySeasonData seasonData = StoreManager.myTeamData.seasonData;
            // A finalNum of 0 means the regular season. The user is team 0, and myNum is the team
            // that faced the user this game, which gets the win when the user loses.
            if (seasonData.finalNum == 0)
            {
                int myNum = seasonData.GetTeamNum(seasonData.gameNum);
                if (isVictory)
                {
                    StoreManager.myTeamData.seasonData.victory[0]++;
                }
                else
                {
                    StoreManager.myTeamData.seasonData.victory[myNum]++;
                }
                // Builds the other 16 teams from ids 1..17 minus myNum, each with a random key.
                // This needs myNum to lie in 1..17 so that exactly 16 slots are filled.
                MyNode[] arry = new MyNode[16];
                int index = 0;
                for (int i = 1; i < 18; i++)
                {
                    if (i == myNum)
                    {
                        continue;
                    }
                    arry[index].id = i;
                    arry[index].num = UnityEngine.Random.Range(0, 100);
                    index++;
                }
                // After sorting, the array is read as eight adjacent pairs (0,1), (2,3) and so on.
                // Each pair plays a simulated game and the winner's victory count rises.
                Array.Sort(arry);
                int otherSc1, otherSc2;
                for (int i = 0; i < 16; i += 2)
                {
                    // rosterData is zero-based while team ids start at 1, so team id 1 uses
                    // rosterData[0].
                    if (AutoGame(seasonData.rosterData[arry[i].id - 1], seasonData.rosterData[arry[i + 1].id - 1], out otherSc1, out otherSc2))
                    {
                        seasonData.victory[arry[i].id]++;
                    }
                    else {
                        seasonData.victory[arry[i+1].id]++;
                    }
                }
                // Ranks are refreshed only after every team has a result for this game day.
                seasonData.SetRegularRank();
                if (seasonData.type == SeasonType.BIG) {
                    // gameNum is compared before the increment at the end, so the BIG season's
                    // regular part ends on game 30 and the SHORT one on game 8.
                    if (seasonData.gameNum == 30)
                    {
                        dailyTask.UpdateLevelUpAndDailyTask(ETask.RegluarSeason,-1,-1,-1);
                        // When SetFinalFirstArry reports that the user qualified, season
                        // difficulty rises by one, capped at 8, and a type 0 result is recorded
                        // with the user's rank and wins. If the user missed the playoffs,
                        // seasonData is cleared, which also skips the gameNum increment below.
                        if (seasonData.SetFinalFirstArry())
                        {
                            dailyTask.UpdateLevelUpAndDailyTask(ETask.SeasonFianl,-1,-1,-1);
                            if (StoreManager.myTeamData.seasonDiffNum < 8)
                            {
                                StoreManager.myTeamData.seasonDiffNum += 1;
                            }
                            SetResult(0, seasonData.GetRank(0), seasonData.victory[0], true, false);
                            print("in Final");
                        }
                        else
                        {
                            SetResult(0, seasonData.GetRank(0), seasonData.victory[0], false, false);
                            print("Not in Final");
                            StoreManager.myTeamData.seasonData = null;
                        }
                    }
                } //short season
                else {
                    if (seasonData.gameNum == 8)
                    {
                        dailyTask.UpdateLevelUpAndDailyTask(ETask.RegluarSeason,-1,-1,-1);
                        if (seasonData.SetFinalFirstArry())
                        {
                            dailyTask.UpdateLevelUpAndDailyTask(ETask.SeasonFianl,-1,-1,-1);
                            if (StoreManager.myTeamData.seasonDiffNum < 8)
                            {
                                StoreManager.myTeamData.seasonDiffNum += 1;
                            }
                                SetResult(0, seasonData.GetRank(0), seasonData.victory[0], true, true);
                            print("in Final");
                        }
                        else
                        {
                            SetResult(0, seasonData.GetRank(0), seasonData.victory[0], false, true);
                            print("Not in Final");
                            StoreManager.myTeamData.seasonData = null;
                        }
                    }
                }
            }
            else 
            {
                // In the playoffs, num is the wins or losses needed to settle round finalNum,
                // taken from the big or short table. The counts are compared with ==, so they must
                // rise one at a time.
                int num = 0;
                bool isShort = false;
                if (seasonData.type == SeasonType.BIG)
                {
                    num = GlobeData.FinalGameNum[seasonData.finalNum];
                    isShort = false;
                }
                else
                {
                    num = GlobeData.FinalShortGameNum[seasonData.finalNum];
                    isShort = true;
                }
                if (isVictory)
                {
                    seasonData.finalVictory[seasonData.finalNum]++;
                    // Winning round 3 makes the user champion (rank 4), raises the title count and
                    // clears the season. Winning rounds 1 or 2 sets up the next round's bracket.
                    if (seasonData.finalVictory[seasonData.finalNum] == num) {
                        if (seasonData.finalNum == 3)
                        {
                            dailyTask.UpdateLevelUpAndDailyTask(ETask.SeasonRank,0,-1,-1);
                            statsData.season[4]++;
                            print("Champion");
                            SetResult(1, 4,isShort);
                            StoreManager.myTeamData.seasonData = null;
                        }
                        else 
                        {
                            if (seasonData.finalNum == 1) 
                            {
                                seasonData.SetFinalSecordArry();
                            }
                            else
                            {
                                seasonData.SetFinalThirdArry();
                            }
                        }
                    }
                }
                else 
                {
                    seasonData.finalLose[seasonData.finalNum]++;
                    // Being knocked out records rank 1, 2 or 3 by round, and only a round 3 loss
                    // credits the SeasonRank task; seasonData is kept here.
                    if (seasonData.finalLose[seasonData.finalNum] == num)
                    {
                        if (seasonData.finalNum == 1)
                        {
                            SetResult(1,1,isShort);
                            print("First");
                        }
                        else if (seasonData.finalNum == 2)
                        {
                      
                            SetResult(1, 2, isShort);
                            print("Second");
                        }
                        else {
                            SetResult(1, 3, isShort);
                            dailyTask.UpdateLevelUpAndDailyTask(ETask.SeasonRank,1,-1,-1);
                            print("Third");
                        }

                    }
                }
            }
          
            // The game counter moves on only while a season still exists.
            if (StoreManager.myTeamData.seasonData != null)
            {
                StoreManager.myTeamData.seasonData.gameNum++;
            }

        }
        else if (matchup == EMatchType.QuickGame)
        {
            // The finished quick match is dropped from the saved game list by its object, or by
            // the "QuickGame" key when no active game is held.
            StoreManager.myTeamData.quickData.SetReslut(isVictory);
            int diff = instance.StoreManager.myTeamData.quickData.difficulty;
            if (isVictory) {
                Platform.FlurryLogEvent(Flurry.QuickMacth, FlurryType.GameWin, diff);
            }
            Platform.FlurryLogEvent(Flurry.QuickMacth, FlurryType.GameFinish, diff);
            if (ActiveGame != null)
            {
                datt.Remove(ActiveGame);
            }
            else
            {
                datt.Remove("QuickGame");
            }
        }
        else if (matchup == EMatchType.CupGame)
        {
            if (isVictory)
            {
                // roundNum 3 is the last round, and winning it records cup rank 5. Otherwise a win
                // advances the round and credits CupRound with the new round + 1. A loss records
                // rank roundNum + 1, so losing at roundNum 1 gives rank 2.
                if (StoreManager.myTeamData.cupData.roundNum == 3)//last round
                {
                    print("Win xxxxxxxxxxxxx");
                    SetResult(2, 5);
                    statsData.cup[4]++;
                    dailyTask.UpdateLevelUpAndDailyTask(ETask.CupRound,5,-1,-1);
                }
                else {
                    StoreManager.myTeamData.cupData.roundNum++;
                    dailyTask.UpdateLevelUpAndDailyTask(ETask.CupRound,StoreManager.myTeamData.cupData.roundNum+1,-1,-1);
                }
            }
            else
            {
                print("Lose " + (StoreManager.myTeamData.cupData.roundNum + 1));
                SetResult(2, StoreManager.myTeamData.cupData.roundNum + 1);
                dailyTask.UpdateLevelUpAndDailyTask(ETask.CupRound,StoreManager.myTeamData.cupData.roundNum+1,-1,-1);
            }
        }

        // This one save persists every counter, task and season, quick-match or cup change made
        // above.
        StoreManager.Save();
    }

    public bool ShouldLevelUp()
    {
        return StoreManager.myTeamData.levelDataAndDailyTask.ShouldLevlUp();
    }


    /// <summary>
    /// Each SetResult overload replaces matchResult with a new MatchResultData, so any field an
    /// overload does not set keeps that type's default. In this class, type 0 is the end of the
    /// regular season, 1 the playoffs and 2 the cup.
    /// </summary>
    public void SetResult(int type,int rank,int winNum,bool isFinal,bool isShort)
    {
        StoreManager.myTeamData.matchResult = new MatchResultData();
        StoreManager.myTeamData.matchResult.type = type;
        StoreManager.myTeamData.matchResult.rank = rank;
        StoreManager.myTeamData.matchResult.winNum = winNum;
        StoreManager.myTeamData.matchResult.isFinal = isFinal;
        StoreManager.myTeamData.matchResult.isShort = isShort;
    }

    public void SetResult(int type, int rank) {
        StoreManager.myTeamData.matchResult = new MatchResultData();
        StoreManager.myTeamData.matchResult.type = type;
        StoreManager.myTeamData.matchResult.rank = rank;
    }

    public void SetResult(int type, int rank,bool isShort)
    {
        StoreManager.myTeamData.matchResult = new MatchResultData();
        StoreManager.myTeamData.matchResult.type = type;
        StoreManager.myTeamData.matchResult.rank = rank;
        StoreManager.myTeamData.matchResult.isShort = isShort;
    }

    public RewardData GetGameReward(bool isWin)
    {
        
        // A roll above 0.9, about one time in ten, returns reward pack 9 instead of coins.
        float tem = UnityEngine.Random.RandomRange(0.0f, 1.0f);
        if (tem > 0.9f)
        {
            return StorageManager.RewardsPackDataList.GetReward(9);
        }
        else
        {
            RewardData data = new RewardData();
            data.type = 3;
            int baseGame = 50;
            int extGam = 0;
            // Coins are (50 base + 50 for a win + a difficulty bonus) times the number of innings.
            // For example, a nine-inning win with a bonus of 20 gives (50 + 50 + 20) * 9 = 1080.
            if (isWin)
            {
                extGam += 50;
            }
            EMatchType type;
            EMatchInnings num;
            // Without an active game, the match type comes from ShellManager and nine innings are
            // assumed.
            if (instance.ActiveGame != null)
            {
                type = instance.ActiveGame.Matchup;
                num = instance.ActiveGame.MatchInnings;
            }
            else {
                type = ShellManager.instance.gameMatchType;
                num = EMatchInnings.nine;
            }
            int difGam = 0;

            // The difficulty bonus is looked up with the difficulty of the mode played; any other
            // match type gets no bonus.
            switch (type)
            {
                case EMatchType.QuickGame:
                    difGam = GlobeData.GameDiffcultRewradNum[StoreManager.myTeamData.quickData.difficulty];
                    break;
                case EMatchType.LeagueGame:
                    difGam = GlobeData.GameDiffcultRewradNum[StoreManager.myTeamData.seasonDiffNum];
                    break;
                case EMatchType.CupGame:
                    difGam = GlobeData.GameDiffcultRewradNum[StoreManager.myTeamData.cupDiffNum];
                    break;
            }
            float mutiply = 1;
            switch (num)
            {
                case EMatchInnings.one:
                    mutiply = 1;
                    break;
                case EMatchInnings.three:
                    mutiply = 3;
                    break;
                case EMatchInnings.six:
                    mutiply = 6;
                    break;
                case EMatchInnings.nine:
                    mutiply = 9;
                    break;
            }
            data.num = (int)((baseGame + extGam + difGam) * mutiply);
            return data;
        }
    }

    /// <summary>
    /// The multiplier is 1 + 0.2 per difficulty step above 1, about 1.4 at difficulty 3. The whole
    /// win count is paid at the rate of its tier rather than tier by tier. For a short season the
    /// tiers are 50 per win up to 3 wins, 75 up to 6 and 100 above, so 5 wins at difficulty 1 pay
    /// 375. The big season's tier limits are 10 and 20.
    /// </summary>
    public RewardData GetRegularSeasonMoney(int winNum,bool isShort)
    {
        
        RewardData data = new RewardData();
        if (isShort)
        {
            float mutiply = (StoreManager.myTeamData.seasonDiffNum - 1) * 0.2f + 1.0f;
            data.type = 3;
            if (winNum <= 3)
            {
                data.num = (int)(winNum * 50 * mutiply);
            }
            else if (winNum <= 6)
            {
                data.num = (int)(winNum * 75 * mutiply);
            }
            else
            {
                data.num = (int)(winNum * 100 * mutiply);
            }
        }
        else
        {
            float mutiply = (StoreManager.myTeamData.seasonDiffNum - 1) * 0.2f + 1.0f;
            data.type = 3;
            if (winNum <= 10)
            {
                data.num = (int)(winNum * 50 * mutiply);
            }
            else if (winNum <= 20)
            {
                data.num = (int)(winNum * 75 * mutiply);
            }
            else
            {
                data.num = (int)(winNum * 100 * mutiply);
            }
        }
        return data;
    }

    /// <summary>
    /// Always item id 1 with type 0. Unity's integer Random.Range excludes its upper bound, so
    /// Range(1, 4) yields 1 to 3 and Range(8, 11) yields 8 to 10.
    /// </summary>
    public RewardData GetRegularSeasonAuto(int winNum, bool isShort) {
        RewardData data = new RewardData();
        data.type = 0;
        data.id = 1;
        if (isShort)
        {
            if (winNum <= 3)
            {
                data.num = 1;
            }
            else if (winNum <= 6)
            {
                data.num = UnityEngine.Random.Range(1, 4);
            }
            else
            {
                data.num = UnityEngine.Random.Range(2, 5);
            }
        }
        else
        {
            if (winNum <= 10)
            {
                data.num = UnityEngine.Random.Range(2, 5);
            }
            else if (winNum <= 20)
            {
                data.num = UnityEngine.Random.Range(4, 7);
            }
            else
            {
                data.num = UnityEngine.Random.Range(8, 11);
            }
        }
        return data;
    }

    /// <summary>
    /// Gems of type 2 by the round reached: 10, 15, 20 and 40 in a short season, or 50, 75, 100 and
    /// 200 in a big one, times the difficulty multiplier. Any round other than 1 to 3 gets the top
    /// amount.
    /// </summary>
    public RewardData GetPlayoffsGem(int roundNum, bool isShort) {
        RewardData data = new RewardData();
        if (isShort)
        {
            float mutiply = (StoreManager.myTeamData.seasonDiffNum - 1) * 0.2f + 1.0f;
            int temNum = 0;
            if (roundNum == 1)
            {
                temNum = 10;
            }
            else if (roundNum == 2)
            {
                temNum = 15;
            }
            else if (roundNum == 3)
            {
                temNum = 20;
            }
            else
            {
                temNum = 40;
            }
            data.type = 2;
            data.num = (int)(temNum * mutiply);
        }
        else {
            float mutiply = (StoreManager.myTeamData.seasonDiffNum - 1) * 0.2f + 1.0f;
            int temNum = 0;
            if (roundNum == 1)
            {
                temNum = 50;
            }
            else if (roundNum == 2)
            {
                temNum = 75;
            }
            else if (roundNum == 3)
            {
                temNum = 100;
            }
            else
            {
                temNum = 200;
            }
            data.type = 2;
            data.num = (int)(temNum * mutiply);
        }
        return data;
    }

    public RewardData GetPlayoffsReward() {
        RewardData data = new RewardData();
        float[] temNumber = new float[5];
        int temNum = StoreManager.myTeamData.seasonDiffNum;
        // Reads five probabilities for this difficulty from a flat table, as row seasonDiffNum - 1
        // of width 5; difficulty must be at least 1 to keep the index in range.
        for (int i = 0; i < 5; i++)
        {
            temNumber[i] = GlobeData.PlayoffsRewardProb[(temNum - 1) * 5 + i];
        }
        float percent = UnityEngine.Random.Range(0.0f, 1.0f);
        float sum = 0;
        data.type = 0;
        data.id = 3;
        data.num = 1;
        // Adds the probabilities until the running sum reaches the roll, and the first bucket
        // reached decides the reward. Buckets 0 to 2 give type 1 with ids 1 to 3, while buckets 3
        // and 4 give type 0 with ids 2 and 3. If the sum never reaches the roll, the preset type 0
        // id 3 remains.
        for(int i = 0;i < 5;i++){
            sum += temNumber[i];
            if (sum >= percent)
            {
                if (i == 0)
                {
                    data.type = 1;
                    data.id = 1;
                }
                else if (i == 1)
                {
                    data.type = 1;
                    data.id = 2;
                }
                else if (i == 2)
                {
                    data.type = 1;
                    data.id = 3;
                }
                else if (i == 3)
                {
                    data.type = 0;
                    data.id = 2;
                }
                else if (i == 4)
                {
                    data.type = 0;
                    data.id = 3;
                }
                break;
            }
        }

        return data;
    }
    /// <summary>
    /// Schedules or cancels local notifications. The field reward one is on only when the stadium
    /// is ready, and the daily reward one is on whenever the bonus day count is not -1. The login
    /// hint is always turned off, and each notification uses its own slot in Platform.notification.
    /// </summary>
    public void SetNotification() {
        if (instance == null)
        {
            return;
        }
        if (StoreManager != null) 
        {
            StadiumData tem = StoreManager.myTeamData.stadiumData;
            if (tem != null)
            {
                if (tem.IsReady())
                {
                    Platform.setNotification(Notification.FieldReward, true, 0, Notification.FieldReward + string.Empty, Platform.notification[0]);
                }
                else
                {
                    Platform.setNotification(Notification.FieldReward, false, 0, Notification.FieldReward + string.Empty, Platform.notification[0]);
                }
            }
        }
        if (Platform.GetBonusDayCount() != -1)
        {
            Platform.setNotification(Notification.DailyReward, true, 0, Notification.DailyReward + string.Empty, Platform.notification[1]);
        }
        else
        {
            Platform.setNotification(Notification.DailyReward, false, 0, Notification.DailyReward + string.Empty, Platform.notification[1]);
        }
        Platform.setNotification(Notification.HintLogin, false, 0, Notification.HintLogin + string.Empty, Platform.notification[2]);
    }

}
