/*
 * Boots the game through the player's start program and checks what a first start leaves: every
 * public list of StorageManager filled, a full 22-slot roster and a starter kit, all of it saved
 * so that a restart reads the same first-start time and catcher back. The second test boots under
 * German number formatting, where 0.1 is written 0,1, and checks that the config lists still read
 * their dot decimals.
 */
using System.Globalization;
using System.Reflection;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstStartBuildsAndSavesATeamThatTheNextStartLoads()
    {
        AppManager app = Boot();
        StorageManager data = app.StorageManager;
        FieldInfo[] lists = typeof(StorageManager).GetFields(BindingFlags.Public | BindingFlags.Instance);
        // The count pins StorageManager's public instance fields, so adding or removing one fails
        // here until the number is changed.
        Assert.Equal(16, lists.Length);
        Assert.All(lists, list => Assert.NotNull(list.GetValue(data)));

        MyTeamData team = app.StoreManager.myTeamData;
        Assert.True(team.isFirst);
        for (int slot = 0; slot < 22; slot++)
        {
            PlayerData player = data.GetPlayerByID(team.rosterData.GetRosterPositionType((ERosterPositionType)slot));
            Assert.NotNull(player);
            // Slots below 12 must hold batters and slots 12 to 21 must not.
            Assert.Equal(slot < 12, player.IsBatter());
        }
        Assert.True(team.uniformItem[1] && team.batItem[1]);

        long firstTime = team.firstTime;
        int catcher = team.rosterData.Catcher;
        MyTeamData loaded = Restart().StoreManager.myTeamData;
        Assert.Equal(firstTime, loaded.firstTime);
        Assert.Equal(catcher, loaded.rosterData.Catcher);
    }

    [Fact]
    public void ConfigListsReadTheirDotDecimalsAlsoOnADeviceThatWritesCommas()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            StorageManager data = Boot().StorageManager;
            Assert.Equal(0.1f, data.DraftDataList.Drafts[0].firstProbability[0]);
            Assert.Equal(0.75f, data.TeamDifficultyDataList.GetTeamDifficultyLevel(1)[0]);
            Assert.Equal(1.1f, data.PitchTypeDataList.GetTimePct(1));
            Assert.Equal(0.3f, data.RewardsPackDataList.RewardsPackData[0].itemProb[0]);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
