/*
 * Checks that StoreManager.Save writes the team so that a second StoreManager built afterwards
 * reads the same values, and what a StoreManager holds when nothing has been saved.
 */
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void SavedTeamComesBackWholeInANewStoreManager()
    {
        StoreManager store = new StoreManager();
        MyTeamData team = store.myTeamData;
        team.money = 1234;
        team.rosterData = new RosterData { Name = "Universe", Catcher = 10001, SP1 = 20001 };
        team.inactiveBatter.Add(10007);
        team.statsData.playerStats.AddTo(10001, EStats.HomeRuns, 3);
        team.statsData.team.AddTo(EStats.Hits, 9);
        team.quickData.SetReslut(true);
        store.Save();

        MyTeamData loaded = new StoreManager().myTeamData;

        Assert.Equal(1234, loaded.money);
        Assert.Equal(10001, loaded.rosterData.Catcher);
        Assert.Equal(20001, loaded.rosterData.SP1);
        Assert.Equal(new[] { 10007 }, loaded.inactiveBatter);
        Assert.Equal(3, loaded.statsData.playerStats.Get(10001, EStats.HomeRuns));
        Assert.Equal(9, loaded.statsData.team.Get(EStats.Hits));
        // The saved quick data keeps its one-win streak: one more win after loading must raise
        // difficulty to 2, as two straight wins do in ModeRuleTests.
        loaded.quickData.SetReslut(true);
        Assert.Equal(2, loaded.quickData.difficulty);
    }

    [Fact]
    public void NothingSavedGivesANewTeam()
    {
        StoreManager store = new StoreManager();
        Assert.False(store.myTeamData.isFirst);
        Assert.Equal(1, store.myTeamData.uniform);
        Assert.Empty(store.gameDataList.dataList);
        Assert.Equal((int)EMatchInnings.three, store.settingData.gameInnings);
    }
}
