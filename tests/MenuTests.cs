using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheMenuOpensOnTheMainPageWithTheLevelAndTheMarksOrWhereTheLastGameLeftOff()
    {
        AppManager app = Boot();
        ShellManager shell = MenuScene.Open();
        MainMenu main = (MainMenu)shell.mainMenu;
        Assert.Same(main, shell.activeMenu);
        Assert.Equal("lv.1", main.labelLevel.text);
        Assert.True(main.redPoint[0].active, "the daily bonus waits");
        Assert.True(app.StoreManager.myTeamData.levelDataAndDailyTask.dailyTaskID.All(id => id >= 0 && id < 20));

        PlayerLoop.Reset();
        app = Boot();
        GlobeData.nextMenu = 1;
        Assert.Same(MenuScene.Open().kickMenu, ShellManager.instance.activeMenu);

        PlayerLoop.Reset();
        app = Boot();
        app.StoreManager.myTeamData.matchResult = new MatchResultData { type = 2, rank = 5 };
        Assert.Same(MenuScene.Open().resultMenu, ShellManager.instance.activeMenu);
    }
}

public class QuickGameTests : GameTest
{
    [Fact]
    public void AQuickGameGoesFromTheReadyPageToTheMatchAndBackToTheKickPageWithItsResult()
    {
        AppManager app = Boot();
        app.StoreManager.myTeamData.tutorialsData.firstMain = true;
        ShellManager shell = MenuScene.Open();
        ((KickMenu)shell.kickMenu).QuickGameAction();
        Assert.Same(shell.readyMenu, shell.activeMenu);
        ((ReadyMenu)shell.readyMenu).PlayAciton();
        GameData game = app.ActiveGame;
        Assert.Same(game, app.StoreManager.gameDataList.GetByID("QuickGame"));

        LoadScene("loading");
        Assert.Equal("main", Application.loadedLevelName);
        game.Scoreboard.Outs = 2;
        game.Scoreboard.HomeTeamScore = 30;
        game.MatchInnings = EMatchInnings.one;
        GameControl control = MatchScene.Build();
        MatchScene.PlayUntil(control, StateID.ShowEndOfGame);
        PlayerLoop.Run(120);
        UIPlaying.instance.popupsRoot.GetComponentInChildren<DialogEndOfGame>().MenuAction();

        LoadScene("loading");
        Assert.Equal("menu", Application.loadedLevelName);
        shell = MenuScene.Open();
        Assert.Same(shell.kickMenu, shell.activeMenu);
        Assert.Null(app.StoreManager.gameDataList.GetByID("QuickGame"));
        Assert.Equal(1, app.StoreManager.myTeamData.statsData.quickGame[0]);
    }

    /// <summary>Lets the engine load the scene the game asked for: the loading scene carries its script.</summary>
    static void LoadScene(string name)
    {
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
        MenuScene.Wait();
        MenuScene.Dialog<DialogEndOfGame>().MenuAction();
        MenuScene.Wait();
    }

    [Fact]
    public void AShortSeasonPlayedToItsEndGivesARankAndAResultWithItsReward()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        team.tutorialsData.firstMain = true;
        team.autoPlayNum = 20;
        ShellManager shell = MenuScene.Open();
        ((KickMenu)shell.kickMenu).SeasonAction();
        MenuScene.Wait();
        ((NewSeasonMenu)shell.newSeasonMenu).ShortSeason();
        MenuScene.Wait();
        Assert.Equal(SeasonType.SHORT, team.seasonData.type);

        for (int game = 1; game <= 8; game++)
        {
            Assert.Equal(game, team.seasonData.gameNum);
            shell.SeasonGameReadyPressed();
            MenuScene.Wait();
            AutoPlay(shell);
        }

        Assert.Equal(8, team.statsData.season[0]);
        MatchResultData result = team.matchResult;
        Assert.Equal(0, result.type);
        Assert.InRange(result.rank, 1, 18);
        Assert.Same(shell.resultMenu, shell.activeMenu);
    }
}
