/*
 * End-to-end tests that boot the game, open the menu shell and drive its pages through the same
 * actions its buttons call, then check which page or dialog shows and what the team data holds.
 * Every test starts from Boot, and a test that needs a fresh start part way through calls
 * PlayerLoop.Reset and boots again. ShellScene.Wait or PlayerLoop.Run is called between an action
 * and the check on what it brings up. SeasonTests.AutoPlay finishes one auto-played game and
 * returns to the menu, and the cup, daily-task and stats tests reuse it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheMenuOpensOnTheMainPageWithTheLevelAndTheMarksOrWhereTheLastGameLeftOff()
    {
        AppManager app = Boot();
        ShellManager shell = ShellScene.Open();
        MainMenu main = (MainMenu)shell.mainMenu;
        Assert.Same(main, shell.activeMenu);
        // A freshly booted app must open on the main page, with the team at level 1 shown as
        // "lv.1".
        Assert.Equal("lv.1", main.labelLevel.text);
        Assert.True(main.redPoint[0].active, "the daily bonus waits");
        // Every daily task id held after boot must lie from 0 to 19.
        Assert.True(app.StoreManager.myTeamData.levelDataAndDailyTask.dailyTaskID.All(id => id >= 0 && id < 20));

        PlayerLoop.Reset();
        app = Boot();
        // nextMenu is set between Boot and Open, and with 1 the shell must open on the kick page
        // rather than the main page.
        GlobeData.nextMenu = 1;
        Assert.Same(ShellScene.Open().kickMenu, ShellManager.instance.activeMenu);

        PlayerLoop.Reset();
        app = Boot();
        // A pending match result, here type 2 with rank 5, makes the shell open on the result page
        // instead.
        app.StoreManager.myTeamData.matchResult = new MatchResultData { type = 2, rank = 5 };
        Assert.Same(ShellScene.Open().resultMenu, ShellManager.instance.activeMenu);
    }
}

public class QuickGameTests : GameTest
{
    [Fact]
    public void AQuickGameGoesFromTheReadyPageToTheMatchAndBackToTheKickPageWithItsResult()
    {
        AppManager app = Boot();
        app.StoreManager.myTeamData.tutorialsData.firstMain = true;
        ShellManager shell = ShellScene.Open();
        ((KickMenu)shell.kickMenu).QuickGameAction();
        // Quick game goes through the ready page before any match starts.
        Assert.Same(shell.readyMenu, shell.activeMenu);
        ((ReadyMenu)shell.readyMenu).PlayAciton();
        // PlayAciton must make a game the app's active game and store that same object under the
        // id "QuickGame", which is checked again after the match.
        GameData game = app.ActiveGame;
        Assert.Same(game, app.StoreManager.gameDataList.GetByID("QuickGame"));

        // The game first asks for the loading scene, which must then carry on to the match scene
        // named "main".
        LoadScene("loading");
        Assert.Equal("main", Application.loadedLevelName);
        // Set on the stored game before MatchScene.Build, so the match is built from two outs, a
        // home score of 30 and a one-inning game, then played to the ShowEndOfGame state.
        game.Scoreboard.Outs = 2;
        game.Scoreboard.HomeTeamScore = 30;
        game.MatchInnings = EMatchInnings.one;
        GameControl control = MatchScene.Build();
        MatchScene.PlayUntil(control, StateID.ShowEndOfGame);
        // 120 more frames run before the end-of-game dialog is looked up under the popups root;
        // its menu button leads back through loading.
        PlayerLoop.Run(120);
        UIPlaying.instance.popupsRoot.GetComponentInChildren<DialogEndOfGame>().MenuAction();

        // Back in "menu", the kick page must be active, the finished quick game removed from the
        // stored list and quickGame[0] counting one game.
        LoadScene("loading");
        Assert.Equal("menu", Application.loadedLevelName);
        shell = ShellScene.Open();
        Assert.Same(shell.kickMenu, shell.activeMenu);
        Assert.Null(app.StoreManager.gameDataList.GetByID("QuickGame"));
        Assert.Equal(1, app.StoreManager.myTeamData.statsData.quickGame[0]);
    }

    /// <summary>Lets the engine load the scene the game asked for: the loading scene carries its script.</summary>
    static void LoadScene(string name)
    {
        // Checked first so a wrong scene fails here; one frame runs before the Loading script is
        // added and two after it.
        Assert.Equal(name, Application.loadedLevelName);
        PlayerLoop.Run(1);
        new GameObject("Loading").AddComponent<Loading>();
        PlayerLoop.Run(2);
    }
}

public class SeasonTests : GameTest
{
    /// <summary>Auto-plays the game the ready page offers and takes the end-of-game dialog's button.</summary>
    internal static void AutoPlay(ShellManager shell)
    {
        ((ReadyMenu)shell.readyMenu).AutoAction();
        // The ready page must already be showing, and AutoAction takes a ticket from autoPlayNum
        // or else gems, as AutoPlayTests shows, so callers set autoPlayNum to at least the number
        // of games they auto-play.
        ShellScene.Wait();
        ShellScene.Dialog<DialogEndOfGame>().MenuAction();
        ShellScene.Wait();
    }

    [Fact]
    public void AShortSeasonPlayedToItsEndGivesARankAndAResultWithItsReward()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        // Twenty tickets cover the eight games auto-played below, one ticket each.
        team.autoPlayNum = 20;
        ShellManager shell = ShellScene.Open();
        ((KickMenu)shell.kickMenu).SeasonAction();
        ShellScene.Wait();
        ((NewSeasonMenu)shell.newSeasonMenu).ShortSeason();
        ShellScene.Wait();
        // ShortSeason must leave the team in a season of type SHORT.
        Assert.Equal(SeasonType.SHORT, team.seasonData.type);
        MySeasonData season = team.seasonData;
        // A copy of the schedule is kept so that each game can be checked not to change it.
        int[] schedule = (int[])season.schedule.Clone();

        // A short season must run eight games; gameNum counts from 1 and must match the loop
        // before each game.
        for (int game = 1; game <= 8; game++)
        {
            Assert.Equal(game, team.seasonData.gameNum);
            shell.SeasonGameReadyPressed();
            ShellScene.Wait();
            AutoPlay(shell);
            Assert.Equal(schedule, season.schedule);
        }

        // After the eighth game season[0] holds 8, a type 0 result with a rank from 1 to 18 is
        // pending, and the result page shows.
        Assert.Equal(8, team.statsData.season[0]);
        MatchResultData result = team.matchResult;
        Assert.Equal(0, result.type);
        Assert.InRange(result.rank, 1, 18);
        Assert.Same(shell.resultMenu, shell.activeMenu);

        // Continuing from the result page leads to the reward page, whose continue clears the
        // result and pays coins; the season data is then kept only when the result is a final.
        int coins = team.money;
        ((ResultMenu)shell.resultMenu).ContinueAction();
        ShellScene.Wait();
        Assert.Same(shell.rewardMenu, shell.activeMenu);
        ((RewardMenu)shell.rewardMenu).ContinueAction();
        Assert.Null(team.matchResult);
        Assert.True(team.money > coins);
        Assert.Equal(result.isFinal, team.seasonData != null);
    }
}

public class AutoPlayTests : GameTest
{
    [Fact]
    public void AutoPlayTakesAnInningTicketOrItsPriceInGemsAndWithNeitherOffersGems()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        ShellManager shell = ShellScene.Open();
        ((KickMenu)shell.kickMenu).QuickGameAction();
        ShellScene.Wait();
        ReadyMenu ready = (ReadyMenu)shell.readyMenu;
        // GetPrice1(1) is what one auto-play costs in gems when no ticket is left, as the last
        // block shows; the blocks try too few gems with no ticket, one ticket, then exactly the
        // price.
        int price = app.StorageManager.SuppliesDataList.GetPrice1(1);

        // One gem short and no ticket: a purchase dialog is offered and no game is counted.
        team.gem = price - 1;
        ready.AutoAction();
        ShellScene.Wait();
        Assert.NotNull(ShellScene.Dialog<DialogPurchase>());
        Assert.Equal(0, team.statsData.quickGame[0]);

        // A ticket is used before gems: autoPlayNum drops to 0, gems stay at price - 1 and one
        // quick game is counted.
        team.autoPlayNum = 1;
        ready.AutoAction();
        ShellScene.Wait();
        Assert.Equal(0, team.autoPlayNum);
        Assert.Equal(price - 1, team.gem);
        Assert.Equal(1, team.statsData.quickGame[0]);

        // With no ticket and exactly the price, the gems fall to 0 and a second game is counted.
        team.gem = price;
        ready.AutoAction();
        ShellScene.Wait();
        Assert.Equal(0, team.gem);
        Assert.Equal(2, team.statsData.quickGame[0]);
    }
}

public class CupTests : GameTest
{
    [Fact]
    public void TheCupTakesItsEntryFeeAndEachWonRoundAdvancesUntilTheCupOrALossEndsIt()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        // Ten tickets for the rounds auto-played below.
        team.autoPlayNum = 10;
        int fee = app.StorageManager.TournamentDataList.GetEntryFeeNum(team.cupDiffNum);
        // Money is set to exactly the entry fee for cupDiffNum, so taking the fee must leave 0.
        team.money = fee;
        ShellManager shell = ShellScene.Open();
        ((KickMenu)shell.kickMenu).CupAction();
        ShellScene.Wait();
        Assert.Same(shell.cupMenu, shell.activeMenu);
        Assert.Equal(0, team.money);
        // The cup must start with four rosters.
        Assert.Equal(4, team.cupData.rosterData.Length);

        // Rounds are played until a match result is pending; before each, roundNum must equal the
        // rounds already played.
        int round = 0;
        while (team.matchResult == null)
        {
            Assert.Equal(round, team.cupData.roundNum);
            shell.CupGameReadyPressed();
            ShellScene.Wait();
            SeasonTests.AutoPlay(shell);
            round++;
        }
        MatchResultData result = team.matchResult;
        Assert.Equal(2, result.type);
        // A cup result is type 2. Its rank equals the rounds played, so losing the second round
        // gives 2, except that when cup[1] is 4 the expected rank is 5.
        Assert.Equal(team.statsData.cup[1] == 4 ? 5 : round, result.rank);
        Assert.Equal(round, team.statsData.cup[0]);
    }
}

public class DailyTests : GameTest
{
    [Fact]
    public void TheDailyBonusIsClaimedOnceADayAndPaysTheDaysReward()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        ShellManager shell = ShellScene.Open();
        shell.ShowDialogDailyBonus();
        DialogDailyBonus bonus = ShellScene.Dialog<DialogDailyBonus>();

        // The first claim must set money to dailyBonusNum[dailyBonusId][0], the platform's bonus
        // day count to -1 and hide the main page's first red mark; a second claim the same day
        // must leave money unchanged.
        bonus.ClaimAction();
        Assert.Equal(GlobeData.dailyBonusNum[team.dailyBonusId][0], team.money);
        Assert.Equal(-1, Platform.GetBonusDayCount());
        Assert.False(((MainMenu)shell.mainMenu).redPoint[0].active);
        bonus.ClaimAction();
        Assert.Equal(GlobeData.dailyBonusNum[team.dailyBonusId][0], team.money);
    }

    [Fact]
    public void ADailyTaskDoneInGamesIsCollectedForItsReward()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        // Daily tasks are unlocked, and two tickets cover the two auto-played games.
        team.unlockDailyTask = true;
        team.autoPlayNum = 2;
        ShellManager shell = ShellScene.Open();
        MyLevelDataAndDailyTask tasks = team.levelDataAndDailyTask;
        tasks.dailyTaskID[0] = 0;   // today's easy task: play 2 games

        ((KickMenu)shell.kickMenu).QuickGameAction();
        ShellScene.Wait();
        // After one game the task is not done; QuickGamePressed returns to the ready page for the
        // second game.
        SeasonTests.AutoPlay(shell);
        Assert.False(tasks.flagDailyTask[0]);
        shell.QuickGamePressed();
        ShellScene.Wait();
        SeasonTests.AutoPlay(shell);
        Assert.True(tasks.flagDailyTask[0]);
        // The count taken before collecting must drop by one once the first task item is
        // collected.
        int done = tasks.GetDailyCollectNum();

        RewardData reward = tasks.rewardDailyTask[0];
        int coins = team.money, gems = team.gem;
        shell.ShowDialogDailyTask();
        ShellScene.Dialog<DialogDailyTask>().GetComponentsInChildren<TaskItem>()[0].CollectAction();
        Assert.True(tasks.flagCollect[0]);
        Assert.Equal(done - 1, tasks.GetDailyCollectNum());
        // Reward type 3 must pay coins and type 2 gems; other types are not checked.
        if (reward.type == 3) Assert.Equal(coins + reward.num, team.money);
        if (reward.type == 2) Assert.Equal(gems + reward.num, team.gem);
    }
}

public class LevelUpTests : GameTest
{
    [Fact]
    public void SkippingTheLastLevelTaskForGemsLevelsUpAndTheRewardUnlocksTheSeason()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        MyLevelDataAndDailyTask level = team.levelDataAndDailyTask;
        team.tutorialsData.firstMain = true;
        // Exactly SkipGem gems, so the skip spends them all, and the first two level tasks already
        // done, so Skip3Action finishes the level's last task.
        team.gem = GlobeData.SkipGem;
        level.flagLevelTask[0] = level.flagLevelTask[1] = true;
        ShellManager shell = ShellScene.Open();

        shell.ShowDialogTeamMananger();
        ShellScene.Dialog<DialogTeamManager>().Skip3Action();
        // The skip takes gems only after a yes in the request dialog.
        ShellScene.Dialog<DialogRequest>().YesAction();
        ShellScene.Wait();
        Assert.Equal(0, team.gem);
        Assert.Same(shell.levelUpMenu, shell.activeMenu);

        // The page's tweens call on from one to the next as they finish.
        LevelUpMenu page = (LevelUpMenu)shell.levelUpMenu;
        page.LineShow();
        page.CompeteShow();
        page.RewardShow();
        ShellScene.Wait();
        // The season unlock comes with the level-up reward and must not apply before
        // ContinueAction.
        Assert.False(team.unlockSeason);
        page.ContinueAction();

        // After continuing the team is at level 2 with the season unlocked, no level-up is
        // pending, and the main page shows with a request dialog on top.
        Assert.Equal(2, level.levelNum);
        Assert.True(team.unlockSeason);
        Assert.False(app.ShouldLevelUp());
        Assert.Same(shell.mainMenu, shell.activeMenu);
        Assert.NotNull(ShellScene.Dialog<DialogRequest>());
    }
}

public class StatsTests : GameTest
{
    [Fact]
    public void AGamesStatsShowOnTheTeamPageAndItsAchievementPaysWhenCollected()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        // One ticket for the single auto-played game.
        team.autoPlayNum = 1;
        ShellManager shell = ShellScene.Open();
        ((KickMenu)shell.kickMenu).QuickGameAction();
        ShellScene.Wait();
        SeasonTests.AutoPlay(shell);
        Assert.Equal(1, team.achievementData.lockNum[1]);   // "Play games": bronze at one game

        Application.LoadLevel("menu");   // the stats pages are built when the menu scene opens
        PlayerLoop.Run(1);
        shell = ShellScene.Open();
        // After that single game, label2 of the team page's first row must read "1".
        shell.StatsTeamsPressed();
        ShellScene.Wait();
        StatsTeamItem[] rows = ((StatsTeamMenu)shell.statsTeams).GetComponentsInChildren<StatsTeamItem>();
        Assert.Equal("1", rows[0].label2.text);

        // Collecting the second achievement item must pay GetCoinNum(1, 1) coins and set
        // collcetNum[1] to 1.
        int coins = team.money;
        shell.StatsAchievementPressed();
        ShellScene.Wait();
        ((StatsAchievementsMenu)shell.statsAchievement).GetComponentsInChildren<AchievementItem>()[1].CollectAction();
        Assert.Equal(coins + app.StorageManager.AchievementDataList.GetCoinNum(1, 1), team.money);
        Assert.Equal(1, team.achievementData.collcetNum[1]);
    }
}

public class SettingsTests : GameTest
{
    [Fact]
    public void SettingsTurnNotificationsOffAndResetTheSeasonOnlyWhenConfirmed()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        // A short season and seasonDiffNum 3 give the reset something to undo.
        team.seasonData = app.StorageManager.GetMySeasonData(1, SeasonType.SHORT);
        team.seasonDiffNum = 3;
        ShellManager shell = ShellScene.Open();
        shell.ShowDialogSetting();
        DialogSetting setting = ShellScene.Dialog<DialogSetting>();

        setting.NotificationClick();
        Assert.False(app.StoreManager.settingData.notification);
        // Reset asks first: No keeps the season, while Yes clears it and puts seasonDiffNum back
        // to 1.
        setting.ResetClick();
        ShellScene.Dialog<DialogRequest>().NoAction();
        Assert.NotNull(team.seasonData);
        setting.ResetClick();
        ShellScene.Dialog<DialogRequest>().YesAction();
        Assert.Null(team.seasonData);
        Assert.Equal(1, team.seasonDiffNum);
        setting.CloseAction();

        // A new StoreManager reads what was saved, so these checks show the setting and team
        // changes reached storage by the time the dialog closed.
        SettingData saved = new StoreManager().settingData;
        Assert.False(saved.notification);
        Assert.Equal(2015, new StoreManager().myTeamData.seasonYears);
    }
}

public class BackKeyTests : GameTest
{
    [Fact]
    public void TheBackKeyClosesTheTopDialogThenGoesBackAPageAndOnTheMainPageAsksToQuit()
    {
        AppManager app = Boot();
        app.StoreManager.myTeamData.tutorialsData.firstMain = true;
        ShellManager shell = ShellScene.Open();
        shell.KickPressed();
        ShellScene.Wait();
        shell.ShowDialogRules();
        Assert.NotNull(ShellScene.Dialog<DialogRules>());

        // The first back press closes the rules dialog, checked after one frame, and stays on the
        // kick page; the second returns to the main page; the third, on the main page, opens the
        // quit dialog, whose yes requests quitting.
        BackKeyManager.Instance.BackClickInMenu();
        PlayerLoop.Run(1);
        Assert.Null(ShellScene.Dialog<DialogRules>());
        Assert.Same(shell.kickMenu, shell.activeMenu);
        BackKeyManager.Instance.BackClickInMenu();
        Assert.Same(shell.mainMenu, shell.activeMenu);
        ShellScene.Wait();
        BackKeyManager.Instance.BackClickInMenu();
        DialogExitGame exit = ShellScene.Dialog<DialogExitGame>();
        Assert.NotNull(exit);

        exit.YesAction();
        Assert.True(Application.quitRequested);
    }
}

public class LosePromptTests : GameTest
{
    [Fact]
    public void AfterALostGameTheMenuOffersTheDraftWithTheTicketsOwned()
    {
        AppManager app = Boot();
        app.StoreManager.myTeamData.tutorialsData.firstMain = true;
        // Two draft tickets in draftNum[2] must show as "X2" on the lose dialog.
        app.StoreManager.myTeamData.draftNum[2] = 2;
        // Both flags are set before the shell opens, which must then show DialogLose; GoAction
        // must open the draft store and clear isLose.
        app.isGame = app.isLose = true;
        ShellManager shell = ShellScene.Open();

        DialogLose lose = ShellScene.Dialog<DialogLose>();
        Assert.Equal("X2", lose.labelNum.text);
        lose.GoAction();
        Assert.Same(shell.storeDraftMenu, shell.activeMenu);
        Assert.False(app.isLose);
    }
}

public class ModeRuleTests : GameTest
{
    [Fact]
    public void TheSeasonRanksByWinsInEachDistrictAndSeedsTheBestWinnerAgainstTheBestRunnerUp()
    {
        AppManager app = Boot();
        MySeasonData season = app.StorageManager.GetMySeasonData(1, SeasonType.LONG);
        // Team i gets i wins, then team 0 gets 30, the most of all 18 teams.
        for (int team = 0; team < 18; team++) season.victory[team] = team;
        season.victory[0] = 30;
        season.SetRegularRank();

        Assert.Equal(1, season.GetRank(0));
        // districtNum holds a team's slot: slot / 3 is its district and slot / 9 its league, so a
        // district holds three teams and a league three districts. GetRank gives the place within
        // the district, so the third team of team 0's district ranks 3.
        Assert.Equal(3, season.GetRank(season.GetRankByDistrict(season.districtNum[0] / 3)[2]));
        Assert.True(season.SetFinalFirstArry());
        // league is the first district of team 0's league; regularRank[district][1] is that
        // district's runner-up, and the one with most wins is the best runner-up.
        int league = season.districtNum[0] / 9 * 3;
        int bestRunnerUp = new[] { 0, 1, 2 }.Select(d => season.regularRank[league + d][1]).OrderByDescending(t => season.victory[t]).First();
        // League 0's first final pairing sits at finalFirstOrder 0 and 1, league 1's at 4 and 5;
        // team 0, the best winner, must face the best runner-up.
        int[] pairing = league == 0 ? new[] { season.finalFirstOrder[0], season.finalFirstOrder[1] } : new[] { season.finalFirstOrder[4], season.finalFirstOrder[5] };
        Assert.Equal(new[] { 0, bestRunnerUp }, pairing);

        // With -1 wins team 0 falls to last of its three, and SetFinalFirstArry must then return
        // false.
        season.victory[0] = -1;
        season.SetRegularRank();
        Assert.Equal(3, season.GetRank(0));
        Assert.False(season.SetFinalFirstArry());
    }

    [Fact]
    public void TwoQuickWinsInARowRaiseTheDifficultyAndTwoLossesLowerItWithinOneToEight()
    {
        AppManager app = Boot();
        MyQuickData quick = app.StoreManager.myTeamData.quickData;
        // One win leaves difficulty at 1 and a second straight win raises it to 2.
        app.StoreMatchupGameResult(EMatchType.QuickGame, true, true, 3, 1);
        Assert.Equal(1, quick.difficulty);
        app.StoreMatchupGameResult(EMatchType.QuickGame, true, true, 3, 1);
        Assert.Equal(2, quick.difficulty);
        // A loss breaks the streak, so the win after it leaves difficulty at 2.
        app.StoreMatchupGameResult(EMatchType.QuickGame, false, true, 1, 3);
        app.StoreMatchupGameResult(EMatchType.QuickGame, true, true, 3, 1);
        Assert.Equal(2, quick.difficulty);
        // Of four losses, the first two drop 2 to 1 and the next two cannot go below 1.
        app.StoreMatchupGameResult(EMatchType.QuickGame, false, true, 1, 3);
        app.StoreMatchupGameResult(EMatchType.QuickGame, false, true, 1, 3);
        app.StoreMatchupGameResult(EMatchType.QuickGame, false, true, 1, 3);
        app.StoreMatchupGameResult(EMatchType.QuickGame, false, true, 1, 3);
        Assert.Equal(1, quick.difficulty);
        // From 8, two straight wins leave 8, the top of the range.
        quick.difficulty = 8;
        app.StoreMatchupGameResult(EMatchType.QuickGame, true, true, 3, 1);
        app.StoreMatchupGameResult(EMatchType.QuickGame, true, true, 3, 1);
        Assert.Equal(8, quick.difficulty);
    }

    [Fact]
    public void TasksCountTheirEventsOrTakeTheBestOfOneGameAsTheirTypeSays()
    {
        AppManager app = Boot();
        MyLevelDataAndDailyTask tasks = app.StoreManager.myTeamData.levelDataAndDailyTask;
        tasks.dailyTaskID = new[] { 0, 8, 13 };   // play 2 games; score 5 runs in one game; win 3 games

        // Only the first Behavior call counts toward playing games, since numDailyTask[0] is 1
        // after both. Two 4-run games leave the 5-run task undone, as it takes the best single
        // game and not the sum of 8.
        tasks.UpdateLevelUpAndDailyTask(ETask.Behavior, 1, 2, -1);
        tasks.UpdateLevelUpAndDailyTask(ETask.Behavior, 1, 3, -1);
        tasks.UpdateLevelUpAndDailyTask(ETask.ScoresPerGame, 4);
        tasks.UpdateLevelUpAndDailyTask(ETask.ScoresPerGame, 4);
        tasks.UpdateLevelUpAndDailyTask(ETask.WinGame, 1, 1, -1);
        Assert.Equal(new[] { false, false, false }, tasks.flagDailyTask);
        Assert.Equal(1, tasks.numDailyTask[0]);

        // One more counted game, a 5-run game and three wins finish all three tasks.
        tasks.UpdateLevelUpAndDailyTask(ETask.Behavior, 1, 2, -1);
        tasks.UpdateLevelUpAndDailyTask(ETask.ScoresPerGame, 5);
        for (int win = 0; win < 3; win++) tasks.UpdateLevelUpAndDailyTask(ETask.WinGame, 1, 0, -1);
        Assert.Equal(new[] { true, true, true }, tasks.flagDailyTask);
    }
}
