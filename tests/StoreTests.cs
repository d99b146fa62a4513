/*
 * Tests the team pages and the store by booting the app, opening the menu scene and calling each
 * page's or row's button handler directly, then checking the team data and the labels those
 * handlers set. Every shown test calls Boot, sets the currencies or roster it needs on MyTeamData,
 * opens the menu, and works through the page's table rows by player or item id. Presses that
 * follow one another are spaced with ShellScene.Wait or PlayerLoop.Run, so the shell does not drop
 * them and dialogs have frames to appear. Platform.paid and Platform.unityAdsReady decide whether
 * a paid pack or a video goes through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The team pages and the store, driven through the buttons' own methods in the menu scene.
/// </summary>
public class StoreTests : GameTest
{
    /// <summary>The menu scene, with what the dialog prefabs carry besides their scripts.</summary>
    static ShellManager OpenMenu()
    {
        ShellManager shell = ShellScene.Open();
        // The tests below open DialogGetPlayer and press the sale dialogs' BuyAction, which reach
        // these objects, so the components are added on the prefab objects the shell holds.
        shell.dialogGetPlayer.GetComponent<DialogGetPlayer>().controller.gameObject.AddComponent<TweenAlpha>();
        shell.dialogWeekSale.GetComponent<DialogWeekSale>().button.gameObject.AddComponent<UIButton>();
        shell.dialogMonthSale.GetComponent<DialogMonthSale>().button.gameObject.AddComponent<UIButton>();
        return shell;
    }

    /// <summary>
    /// The id is cast to object because that is the form in which the table keys its items, as the
    /// OfType&lt;int&gt; filter in Rows shows.
    /// </summary>
    static T Row<T>(UIVTable table, int id) where T : Component
    {
        return table.GetItemInstance((object)id).GetComponent<T>();
    }

    static List<int> Rows(UIVTable table)
    {
        // The ids come back in table order, and any id that is not an int is dropped.
        return Enumerable.Range(0, table.GetItemsCount()).Select(table.GetItemId).OfType<int>().ToList();
    }

    static List<int> Team(MyTeamData team)
    {
        // Slots 0 to 11 are the batting slots and 12 to 21 the pitching slots, as the first test
        // checks, so this gives every rostered id followed by the inactive batters and pitchers.
        // Tests take the new id with Except(before).Single().
        return Enumerable.Range(0, 22).Select(i => team.rosterData.GetRosterPositionType((ERosterPositionType)i))
            .Concat(team.inactiveBatter).Concat(team.inactivePitcher).ToList();
    }

    static List<int> FreeBatters(AppManager app, EPlayerPosition position)
    {
        // The batters come in list order. Tests take [0] and [1], so at least two batters must be
        // free at a position they index twice.
        return app.StorageManager.BatterDataList.Players
            .Where(p => p.PlayerPosition == position && !app.StorageManager.IsPlayerAlreadyOnThisUsersRoster(p.ID))
            .Select(p => p.ID).ToList();
    }

    [Fact]
    public void TheBattersAndPitchersPagesListTheRosterAndARowShowsThePlayersInfo()
    {
        AppManager app = Boot();
        ShellManager shell = OpenMenu();
        RosterData roster = app.StoreManager.myTeamData.rosterData;

        shell.TeamBatterPressed();
        Assert.Same(shell.teamBatterMenu, shell.activeMenu);
        // The batter page lists slots 0 to 11 in slot order. The pitcher page lists 10 slots
        // starting at 12.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => roster.GetRosterPositionType((ERosterPositionType)i)), Rows(((TeamMenu)shell.teamBatterMenu).table));
        // The pitcher press comes after this pause so that it falls outside the one-click spacing
        // and is not ignored.
        ShellScene.Wait();
        shell.TeamPitcherPressed();
        Assert.Same(shell.teamPitcherMenu, shell.activeMenu);
        UIVTable pitchers = ((TeamMenu)shell.teamPitcherMenu).table;
        Assert.Equal(Enumerable.Range(12, 10).Select(i => roster.GetRosterPositionType((ERosterPositionType)i)), Rows(pitchers));

        Row<TeamRosterItem>(pitchers, roster.SP1).InfoAction();
        PlayerData ace = app.StorageManager.GetPlayerByID(roster.SP1);
        DialogPlayerInfo info = ShellScene.Dialog<DialogPlayerInfo>();
        Assert.Equal(ace.PlayerName, info.playerName.text);
        // The expected text joins, with commas and in the ace's order, the name of the first
        // pitchData entry for each of his pitch types.
        Assert.Equal(string.Join(",", ace.PitchTypes.Select(t => TrajectoryManager.pitchData.First(d => d.pitchType == t).name)), info.pitchType.text);
    }

    [Fact]
    public void ASubSwappedIntoAStartersSlotBenchesTheStarterAndAnInactiveSwappedInSendsTheStarterToTheInactives()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        List<int> catchers = FreeBatters(app, EPlayerPosition.Catcher);
        // The starter is whoever holds the Catcher slot. The sub and the inactive player are two
        // catchers who are not on the roster, so a catcher-for-catcher swap is valid.
        int starter = team.rosterData.Catcher, sub = catchers[0], inactive = catchers[1];
        team.rosterData.Sub1 = sub;
        team.inactiveBatter.Add(inactive);
        // The menu opens only after the roster is changed, so the batter table is built with the
        // sub in it.
        ShellManager shell = OpenMenu();
        shell.TeamBatterPressed();
        UIVTable rows = ((TeamMenu)shell.teamBatterMenu).table;

        // Pressing swap on the sub's row opens DialogSwapPlayer, whose table lists the players he
        // may trade slots with. Picking the starter puts each player in the other's slot, and the
        // rows, keyed by id, show the new names.
        Row<TeamRosterItem>(rows, sub).SwapAction();
        DialogSwapPlayer swap = ShellScene.Dialog<DialogSwapPlayer>();
        Assert.Contains(starter, Rows(swap.table));
        Row<PlayerSwapItem>(swap.table, starter).SwapAction();
        Assert.Equal(sub, team.rosterData.Catcher);
        Assert.Equal(starter, team.rosterData.Sub1);
        Assert.Equal(app.StorageManager.GetPlayerByID(sub).PlayerName, Row<TeamRosterItem>(rows, sub).playerName.text);
        Assert.Equal(app.StorageManager.GetPlayerByID(starter).PlayerName, Row<TeamRosterItem>(rows, starter).playerName.text);
        // These 30 frames space out the next click the same way Wait does.
        PlayerLoop.Run(30);

        // The inactive catcher takes the Catcher slot from the sub. The sub leaves the roster and
        // becomes the only inactive batter.
        Row<TeamRosterItem>(rows, inactive).SwapAction();
        swap = ShellScene.Dialog<DialogSwapPlayer>();
        Row<PlayerSwapItem>(swap.table, sub).SwapAction();
        Assert.Equal(inactive, team.rosterData.Catcher);
        Assert.Equal(new[] { sub }, team.inactiveBatter);
    }

    [Fact]
    public void TradingTheInactivesForAPickGivesTheTicketTheirStarsEarn()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        // Five rating-10 batters who are not on the roster are made inactive. Opening the batter
        // page then brings up a DialogRequest, and its YesAction is the trade.
        team.inactiveBatter.AddRange(app.StorageManager.BatterDataList.Players
            .Where(p => p.OverallRating == 10 && !app.StorageManager.IsPlayerAlreadyOnThisUsersRoster(p.ID)).Take(5).Select(p => p.ID));
        ShellManager shell = OpenMenu();

        shell.TeamBatterPressed();
        ShellScene.Dialog<DialogRequest>().YesAction();

        // The trade gives one ticket at draftNum index 1, the ticket that draft row 1 spends, and
        // clears the inactives. The batter table is left with only its 12 slots.
        Assert.Equal(new[] { 0, 1, 0, 0 }, team.draftNum);
        Assert.Empty(team.inactiveBatter);
        Assert.Equal(12, Rows(((TeamMenu)shell.teamBatterMenu).table).Count);
    }

    [Fact]
    public void ASwapIsValidOnlyWhenEachPlayerCanPlayTheOthersSlot()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        RosterData roster = team.rosterData;
        List<int> catchers = FreeBatters(app, EPlayerPosition.Catcher);
        // The bench holds a catcher, a shortstop and an outfielder, the DH slot holds a DH, and
        // the inactives are a second catcher and a first baseman.
        roster.Sub1 = catchers[0];
        roster.Sub2 = FreeBatters(app, EPlayerPosition.Shortstop)[0];
        roster.Sub3 = FreeBatters(app, EPlayerPosition.Outfield)[0];
        roster.DesignatedHitter = FreeBatters(app, EPlayerPosition.DesignatedHitter)[0];
        team.inactiveBatter.Add(catchers[1]);
        team.inactiveBatter.Add(FreeBatters(app, EPlayerPosition.FirstBase)[0]);
        int reliever = app.StorageManager.PitcherDataList.Players.First(p => p.PlayerPosition == EPlayerPosition.ShortRelief).ID;

        // A swap holds only if each player can fill the other's slot. Catcher and Sub1 are both
        // catchers, and a DH slot takes the shortstop. The outfielder fits center field but not
        // first base, and a starter never trades with a batting sub. For inactives, a short
        // reliever fits Closer but not SP1, and SP1's starter does not fit LongRelief.
        Assert.True(roster.ValidateSwap(ERosterPositionType.Catcher, ERosterPositionType.Sub1));
        Assert.False(roster.ValidateSwap(ERosterPositionType.Catcher, ERosterPositionType.Sub2));
        Assert.True(roster.ValidateSwap(ERosterPositionType.Sub2, ERosterPositionType.DesignatedHitter));
        Assert.True(roster.ValidateSwap(ERosterPositionType.Sub3, ERosterPositionType.CenterField));
        Assert.False(roster.ValidateSwap(ERosterPositionType.Sub3, ERosterPositionType.FirstBase));
        Assert.False(roster.ValidateSwap(ERosterPositionType.SP1, ERosterPositionType.Sub1));
        Assert.True(roster.ValidateInactiveSwap(reliever, ERosterPositionType.Closer));
        Assert.False(roster.ValidateInactiveSwap(reliever, ERosterPositionType.SP1));
        Assert.False(roster.ValidateInactiveSwap(roster.SP1, ERosterPositionType.LongRelief));
        // For the Catcher slot, the eligible players are the bench catcher and the inactive
        // catcher, in that order.
        Assert.Equal(new[] { catchers[0], catchers[1] }, roster.GetListOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot(ERosterPositionType.Catcher, roster.Catcher));
        // Each id found for the inactive catcher is mapped back to its slot. He may replace the
        // catcher, the DH or any of the three subs, and no other slot.
        Assert.Equal(new[] { ERosterPositionType.Catcher, ERosterPositionType.DesignatedHitter, ERosterPositionType.Sub1, ERosterPositionType.Sub2, ERosterPositionType.Sub3 },
            roster.GetListOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot(ERosterPositionType.Inactive, catchers[1]).Select(roster.GetPosition));
    }

    [Fact]
    public void ACoachLevelIsBoughtWithCoinsOrGemsUntilTheCoachLevelLocksIt()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();
        shell.TeamUpgradePressed();
        // Upgrade table ids are the EUpgradeCategory value plus one.
        UpgradeItem hitting = Row<UpgradeItem>(((TeamUpgradesMenu)shell.teamUpgradeMenu).table, (int)EUpgradeCategory.HittingCoach + 1);

        // At 499 coins the first level is not bought. The coins are kept and the purchase dialog
        // opens instead.
        team.money = 499;
        hitting.BuyWithSoftCurrency();
        Assert.Equal(0, team.rosterData.HittingCoach);
        Assert.Equal(499, team.money);
        Assert.NotNull(ShellScene.Dialog<DialogPurchase>());

        // 500 coins buy level 1 and 5 gems buy level 2, each spent exactly, so both currencies end
        // at zero and coachLevel reaches 2.
        team.money = 500;
        hitting.BuyWithSoftCurrency();
        team.gem = 5;
        hitting.BuyWithHardCurrency();

        Assert.Equal(2, team.rosterData.HittingCoach);
        Assert.Equal(0, team.money);
        Assert.Equal(0, team.gem);
        Assert.Equal(2, team.coachLevel);
        // After level 2, the row shows its lock and hides both price buttons, and the lock label
        // names the level needed to go on.
        Assert.True(hitting.lockObj.active);
        Assert.False(hitting.money1.active || hitting.money2.active);
        Assert.Equal("LV.9\nto unlock", hitting.labelLock.text);
    }

    [Fact]
    public void EachCoachLevelCostsTheNextRowOfTheCostListAndTheTwentiethClosesTheCoach()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        // coachLevel is raised to the cap so no level is locked and all levels can be bought in
        // one run.
        team.coachLevel = GlobeData.UpgradeLevel;
        ShellManager shell = OpenMenu();
        shell.TeamUpgradePressed();
        UpgradeItem arms = Row<UpgradeItem>(((TeamUpgradesMenu)shell.teamUpgradeMenu).table, (int)EUpgradeCategory.OutfieldArms + 1);

        int last = 0;
        for (int level = 0; level < GlobeData.UpgradeLevel; level++)
        {
            // Each pass reads the price from the row's label, checks it against the cost list row
            // for the next level, checks that it rises above the last price, and pays exactly that
            // amount.
            int price = int.Parse(arms.money.text);
            Assert.Equal(app.StorageManager.UpgradeCostDataList.GetMoney(level + 1), price);
            Assert.True(price > last);
            team.money = price;
            arms.BuyWithSoftCurrency();
            Assert.Equal(0, team.money);
            last = price;
        }

        Assert.Equal(GlobeData.UpgradeLevel, team.rosterData.OutfieldArms);
        // After the last level the label reads full and the buy and lock buttons are all hidden.
        Assert.Equal("20/20", arms.level.text);
        Assert.False(arms.money1.active || arms.money2.active || arms.lockObj.active);
    }

    [Fact]
    public void AUniformOrBatIsBoughtAtItsPriceAndWornAndTheRewardBatsStayLockedBelowTheirLevel()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();
        shell.TeamUniformPressed();
        TeamUniformMenu menu = (TeamUniformMenu)shell.teamUniformMenu;

        // Stepping right shows uniform 2, priced at 3000. At 2999 the buy fails, and at 3000 it is
        // owned, worn and paid exactly. Stepping back left and pressing Wear puts on uniform 1.
        menu.OnRightClick();
        team.money = 2999;
        menu.BuyClick();
        Assert.False(team.uniformItem[2]);
        team.money = 3000;
        menu.BuyClick();
        Assert.True(team.uniformItem[2]);
        Assert.Equal(2, team.uniform);
        Assert.Equal(0, team.money);
        Assert.True(menu.CurrentButton.active);
        menu.OnLeftClick();
        menu.WearClick();
        Assert.Equal(1, team.uniform);

        // On the bat page, the first bat to the right is locked behind level 7 and cannot be
        // bought.
        ShellScene.Wait();
        menu.BatClick();
        menu.OnRightClick();
        Assert.True(menu.LockButton.active);
        Assert.False(menu.BuyButton.active);
        Assert.Equal("LV.7 TO GET", menu.labelLock.text);
        // After the team level is raised, the page steps left and back right so the lock is
        // checked again and disappears.
        team.levelDataAndDailyTask.levelNum = 7;
        menu.OnLeftClick();
        menu.OnRightClick();
        Assert.False(menu.LockButton.active);

        // One more step right reaches bat 3. Buying it at exactly 8000 owns it, equips it and
        // empties the coins.
        menu.OnRightClick();
        team.money = 8000;
        menu.BuyClick();
        Assert.True(team.batItem[3]);
        Assert.Equal(3, team.bat);
        Assert.Equal(0, team.money);
    }

    [Fact]
    public void AFreeAgentIsBoughtAtHisStarPriceOntoTheTeam()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();
        shell.StoreFreeAgentsPressed();
        UIVTable table = ((StoreFreeAgentsMenu)shell.storeFreeAgentsMenu).table;
        // The first listed free agent is used. His price arrays are indexed by 10 minus his
        // rating, so a rating of 10 reads index 0 and a rating of 7 reads index 3.
        int id = (int)table.GetItemId(0);
        PlayerData agent = app.StorageManager.GetPlayerByID(id);

        // With coins one short the coin buy fails. The gem buy at the exact price then succeeds,
        // and the coins are not touched.
        team.money = GlobeData.FreePlayerMoneyPrice[10 - agent.OverallRating] - 1;
        Row<FreePlayerItem>(table, id).BuyWithSoftCurrency();
        Assert.DoesNotContain(id, Team(team));
        team.gem = GlobeData.FreePlayerGemPrice[10 - agent.OverallRating];
        Row<FreePlayerItem>(table, id).BuyWithHardCurrency();

        Assert.Contains(id, Team(team));
        Assert.Equal(0, team.gem);
        Assert.Equal(GlobeData.FreePlayerMoneyPrice[10 - agent.OverallRating] - 1, team.money);
        Assert.DoesNotContain(id, Rows(table));
        // After 40 frames the get-player dialog is up and shows the new player's name.
        PlayerLoop.Run(40);
        Assert.Equal(agent.PlayerName, ShellScene.Dialog<DialogGetPlayer>().playerName.text);
    }

    [Fact]
    public void TheFreeAgentListHoldsUntilTheNextDaysRefreshAndDropsWhoeverJoinsTheTeam()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        StorageManager storage = app.StorageManager;

        // Repeated calls return the same list until the refresh. The next refresh falls after now
        // and within one day, at the same offset into the day, freeTime ticks past a multiple of
        // dayTime.
        List<int> today = storage.GetFreeAgentIds();
        Assert.Equal(today, storage.GetFreeAgentIds());
        DateTime next = new DateTime(team.freeAgentData.nextUpdated);
        Assert.True(next > DateTime.Now && next <= DateTime.Now.AddDays(1));
        Assert.Equal(GlobeData.freeTime, next.Ticks % GlobeData.dayTime);
        PlayerData first = storage.GetPlayerByID(today[0]);
        Assert.Equal(EPlayerPosition.Starter, first.PlayerPosition);
        // The first free agent is a starting pitcher rated one above the SP1 star value, capped at
        // 10.
        Assert.Equal(Math.Min(10, storage.GetStarPosition(ERosterPositionType.SP1) + 1), first.OverallRating);

        // A free agent who joins the team drops out of the returned list, though the stored list
        // still holds him.
        team.AddInactivePlayer(today[1]);
        Assert.Equal(today.Where(id => id != today[1]), storage.GetFreeAgentIds());
        Assert.Contains(today[1], team.freeAgentData.PlayerIds);

        // Once the refresh time has passed, the next call rebuilds the stored list without him and
        // sets the next refresh time to the same value as before.
        team.freeAgentData.nextUpdated = DateTime.Now.Ticks - 1;
        storage.GetFreeAgentIds();
        Assert.DoesNotContain(today[1], team.freeAgentData.PlayerIds);
        Assert.Equal(next, new DateTime(team.freeAgentData.nextUpdated));
    }

    [Fact]
    public void ADraftSpendsATicketOrItsGemsAndPlacesAPlayerOfThePicksStarsOnTheTeam()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();
        shell.StoreDraftPressed();
        UIVTable table = ((StoreDraftMenu)shell.storeDraftMenu).table;

        // Draft row 0 costs 120 gems, as the last part of the test shows. At 119 gems nothing
        // happens: no spin dialog opens and no gems are spent.
        team.gem = 119;
        Row<DraftItem>(table, 0).BuyAction();
        Assert.Null(ShellScene.Dialog<DialogDraftSpin>());
        Assert.Equal(119, team.gem);

        // A pro pick gives 2 to 5 stars (ratings 4-10), a legend pick 3 to 5 stars (ratings 6-10).
        team.draftNum[1] = 1;
        // With a ticket in draftNum[1], row 1 uses the ticket instead of gems and adds exactly one
        // player to the team.
        List<int> before = Team(team);
        Row<DraftItem>(table, 1).BuyAction();
        int pro = Team(team).Except(before).Single();
        Assert.InRange(app.StorageManager.GetPlayerByID(pro).OverallRating, 4, 10);
        Assert.Equal(0, team.draftNum[1]);
        Assert.Equal(119, team.gem);
        // The spin dialog must be closed, and 40 frames run, before the get-player dialog shows
        // the drafted player.
        ShellScene.Dialog<DialogDraftSpin>().Close();
        PlayerLoop.Run(40);
        Assert.Equal(app.StorageManager.GetPlayerByID(pro).PlayerName, ShellScene.Dialog<DialogGetPlayer>().playerName.text);

        // At exactly 120 gems, row 0 drafts one player rated 6 to 10 and leaves no gems.
        team.gem = 120;
        before = Team(team);
        Row<DraftItem>(table, 0).BuyAction();
        Assert.InRange(app.StorageManager.GetPlayerByID(Team(team).Except(before).Single()).OverallRating, 6, 10);
        Assert.Equal(0, team.gem);
    }

    [Fact]
    public void BoostsCostTheirGemPriceForOneThreeOrTen()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        SuppliesDataList prices = app.StorageManager.SuppliesDataList;
        ShellManager shell = OpenMenu();
        shell.StoreBoostsPressed();
        StoreBoostsItem[] boosts = ((StoreBoostsMenu)shell.storeBoostsMenu).boost;

        // One gem short of the single price, the buy grants nothing and opens the purchase dialog
        // instead.
        team.gem = prices.GetPrice1(1) - 1;
        boosts[0].BuySingle();
        Assert.Equal(0, team.autoPlayNum);
        Assert.Equal(prices.GetPrice1(1) - 1, team.gem);
        Assert.NotNull(ShellScene.Dialog<DialogPurchase>());

        // The gems equal the exact sum of the three prices. Boost 0 bought once, boost 1 three
        // times and boost 2 ten times add to the autoplay, ice-wrap and energy counts in that
        // order.
        team.gem = prices.GetPrice1(1) + prices.GetPrice2(2) + prices.GetPrice3(3);
        boosts[0].BuySingle();
        boosts[1].BuyTriple();
        boosts[2].BuyTen();

        Assert.Equal(new[] { 1, 3, 10 }, new[] { team.autoPlayNum, team.iceWrapNum, team.energyNum });
        Assert.Equal(0, team.gem);
        Assert.Equal("YOU OWN:10", boosts[2].ownNum.text);
    }

    [Fact]
    public void APackIsGrantedOnlyWhenTheStoreChargesForIt()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();
        shell.ShowDialogPurchase(ECurrencyType.HARD);
        DialogPurchase chips = ShellScene.Dialog<DialogPurchase>();

        // Without Platform.paid, the pack grants nothing.
        chips.buttonBuy[1].GetComponent<MoneyItem>().BuyAction();
        Assert.Equal(0, team.gem);

        // After the pause, the paid buy from button 1 of the gem dialog grants coinNum[7] gems.
        Platform.paid = true;
        ShellScene.Wait();
        chips.buttonBuy[1].GetComponent<MoneyItem>().BuyAction();
        Assert.Equal(Platform.coinNum[7], team.gem);

        chips.CloseAction();
        ShellScene.Wait();
        // Button 0 of the coin dialog grants coinNum[0] coins and leaves the gems alone.
        shell.ShowDialogPurchase(ECurrencyType.SOFT);
        ShellScene.Dialog<DialogPurchase>().buttonBuy[0].GetComponent<MoneyItem>().BuyAction();
        Assert.Equal(Platform.coinNum[0], team.money);
        Assert.Equal(Platform.coinNum[7], team.gem);
    }

    [Fact]
    public void TheWeeklyAndMonthlySalesGrantTheirPacksWhenPaidWhileTheyLast()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();

        shell.ShowDialogWeekSale();
        // The unpaid buy grants nothing. The paid one adds 150 gems, 10000 coins, 3 ice wraps, 3
        // energy and 3 tickets at draftNum[0], and weekTimes reads 2.
        ShellScene.Dialog<DialogWeekSale>().BuyAction();
        Assert.Equal(0, team.gem);
        Platform.paid = true;
        ShellScene.Dialog<DialogWeekSale>().BuyAction();
        Assert.Equal(new[] { 150, 10000, 3, 3, 3, 2 }, new[] { team.gem, team.money, team.iceWrapNum, team.energyNum, team.draftNum[0], team.saleData.weekTimes });
        ShellScene.Wait();

        // With weekTimes at 0, a further week-sale buy adds no gems.
        team.saleData.weekTimes = 0;
        shell.ShowDialogWeekSale();
        ShellScene.Dialog<DialogWeekSale>().BuyAction();
        Assert.Equal(150, team.gem);

        shell.ShowDialogMonthSale();
        DialogMonthSale month = ShellScene.Dialog<DialogMonthSale>();
        // Tab 3 sells the third entry of each saleNum array: gems, coins and pro tickets.
        // monthTimes reads 9 afterwards.
        month.Tab3Action();
        month.BuyAction();
        Assert.Equal(new[] { 150 + GlobeData.saleNum1[2], 10000 + GlobeData.saleNum2[2], GlobeData.saleNum3[2], 9 },
            new[] { team.gem, team.money, team.draftNum[1], team.saleData.monthTimes });
    }

    [Fact]
    public void AVideoGivesAChipSixTimesADayThenCoins()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        // Ads are marked ready before the menu opens. With them unready, a video grants nothing.
        Platform.unityAdsReady = true;
        ShellManager shell = OpenMenu();
        AdsItem video = ((MainMenu)shell.mainMenu).adItem;

        Platform.unityAdsReady = false;
        video.ShowAds();
        Assert.Equal(0, team.gem);

        Platform.unityAdsReady = true;
        // Each of six videos, spaced out by a pause, grants one gem, and the reward dialog opens.
        for (int i = 0; i < 6; i++)
        {
            ShellScene.Wait();
            video.ShowAds();
        }
        Assert.Equal(6, team.gem);
        Assert.NotNull(ShellScene.Dialog<DialogVideoReward>());

        // A seventh video that day grants 100 coins and no gem.
        ShellScene.Wait(2.1f);
        video.ShowAds();
        Assert.Equal(6, team.gem);
        Assert.Equal(100, team.money);

        // Clearing adsData.updateTime starts a new daily count, so the next video grants a gem
        // again.
        team.adsData.updateTime = 0;
        ShellScene.Wait(2.1f);
        video.ShowAds();
        Assert.Equal(7, team.gem);
    }

    [Fact]
    public void TheFieldIsBoughtLevelledWithGemsAndPaysItsGemsOnceADay()
    {
        AppManager app = Boot();
        MyTeamData team = app.StoreManager.myTeamData;
        ShellManager shell = OpenMenu();
        shell.ShowField();
        DialogField field = ShellScene.Dialog<DialogField>();

        // Without payment no stadium is created. Once paid, the field starts at level 1 and adds
        // 125 gems.
        field.BuyAction();
        Assert.Null(team.stadiumData);
        Platform.paid = true;
        field.BuyAction();
        Assert.Equal(1, team.stadiumData.level);
        Assert.Equal(125, team.gem);

        // A second daily claim adds nothing. The next claim time falls on a multiple of dayTime,
        // from 1 to dayTime ticks after the server time.
        field.GetDailyAction();
        field.GetDailyAction();
        Assert.Equal(125 + GlobeData.fieldGet[1], team.gem);
        Assert.False(team.stadiumData.IsReady());
        Assert.Equal(0, team.stadiumData.getTime % GlobeData.dayTime);
        Assert.InRange(team.stadiumData.getTime - Platform.GetServerTime(), 1, GlobeData.dayTime);

        // A level-up costs fieldGem[1], so one gem short leaves level 1. The exact price raises
        // the field to level 2, and the label then shows fieldGem[2], the next level's cost.
        team.gem = GlobeData.fieldGem[1] - 1;
        field.LevelUpAction();
        Assert.Equal(1, team.stadiumData.level);
        team.gem = GlobeData.fieldGem[1];
        field.LevelUpAction();
        Assert.Equal(2, team.stadiumData.level);
        Assert.Equal(0, team.gem);
        Assert.Equal("X" + GlobeData.fieldGem[2], field.labelLevelUp.text);
    }
}
