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
