/*
 * Loads the game's static data tables from XML text assets into public fields. It then uses them
 * to grant purchases and rewards, run draft and free-agent picks, and build opponent rosters for
 * quick games, cups and seasons. Nearly every method reads or changes the one team record at
 * AppManager.instance.StoreManager.myTeamData. Most changes end with StoreManager.Save and a
 * refresh of ShellManager menus. LoadPlayerData must run before any price lookup, player lookup or
 * roster build, because all of these read the table fields it fills.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// A plain class rather than a MonoBehaviour, so it is created with new. The empty constructor
/// leaves every table field null until LoadPlayerData has run.
/// </summary>
public class StorageManager  {
	
	/// <summary>
	/// Each table field is filled once by LoadPlayerData from the text asset of the same name under
	/// Resources/Data. The upgrade tables are the exception and come from TeamUpgradeDataList and
	/// TeamUpgradeCostDataList.
	/// </summary>
	public BatterDataList BatterDataList;
	public PitcherDataList PitcherDataList;
	public UpgradeDataList UpgradeDataList;
	public UpgradeCostDataList UpgradeCostDataList;
	public BatDataList BatDataList;
	public UniformDataList UniformDataList;
	public DraftDataList DraftDataList;
	public SuppliesDataList SuppliesDataList;
	public TeamDifficultyDataList TeamDifficultyDataList;
    public RewardsPackDataList RewardsPackDataList;
    public SeasonDataList SeasonDataList;
	public TournamentDataList TournamentDataList;
	public LevelDataList LevelDataList;
    public AchievementDataList AchievementDataList;
    public DailyTaskDataList DailyTaskDataList;
    public PitchTypeDataList PitchTypeDataList;

	/// <summary>
	/// Reused scratch objects: each table gets a new stream over its asset bytes and a new
	/// serializer for its root type. Neither carries state from one table to the next.
	/// </summary>
	private MemoryStream ms; 
	private XmlSerializer xs;
	
	public StorageManager()
	{
	}
	
	
	/// <summary>
	/// Reads all sixteen tables in a fixed sequence, each with the same steps: load the asset, wrap
	/// its bytes in a stream, deserialize into the matching root type, close the stream. A table
	/// added here also needs its own field and its own serializer type.
	/// </summary>
	public void LoadPlayerData() {

        // Resources.Load returns null for a missing path, and the "as TextAsset" cast also yields
        // null for a non-text asset. Either way textAsset.bytes then throws NullReferenceException
        // and stops every later table from loading.
        TextAsset textAsset = Resources.Load("Data/BatterDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		// The serializer must be built for the exact root type, because "as BatterDataList" on a
		// different result would leave the field null without an error.
		xs = new XmlSerializer(typeof(BatterDataList));
		BatterDataList = xs.Deserialize(ms) as BatterDataList;
		ms.Close();

        textAsset = Resources.Load("Data/PitcherDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);

		xs = new XmlSerializer(typeof(PitcherDataList));
		PitcherDataList = xs.Deserialize(ms) as PitcherDataList;
		ms.Close();
		
		textAsset = Resources.Load("Data/TeamUpgradeDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(UpgradeDataList));
		UpgradeDataList = xs.Deserialize(ms) as UpgradeDataList;
		ms.Close();

        textAsset = Resources.Load("Data/TeamUpgradeCostDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(UpgradeCostDataList));
		UpgradeCostDataList = xs.Deserialize(ms) as UpgradeCostDataList;
		ms.Close();

        textAsset = Resources.Load("Data/BatDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(BatDataList));
		BatDataList = xs.Deserialize(ms) as BatDataList;
		ms.Close();

        textAsset = Resources.Load("Data/UniformDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(UniformDataList));
		UniformDataList = xs.Deserialize(ms) as UniformDataList;
		ms.Close();

        textAsset = Resources.Load("Data/DraftDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(DraftDataList));
		DraftDataList = xs.Deserialize(ms) as DraftDataList;
		ms.Close();

        textAsset = Resources.Load("Data/SuppliesDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(SuppliesDataList));
		SuppliesDataList = xs.Deserialize(ms) as SuppliesDataList;
		ms.Close();

        textAsset = Resources.Load("Data/TeamDifficultyDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(TeamDifficultyDataList));
		TeamDifficultyDataList = xs.Deserialize(ms) as TeamDifficultyDataList;
		ms.Close();

        textAsset = Resources.Load("Data/RewardsPackDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(RewardsPackDataList));
		RewardsPackDataList = xs.Deserialize(ms) as RewardsPackDataList;
		ms.Close();
		
        textAsset = Resources.Load("Data/SeasonDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(SeasonDataList));
		SeasonDataList = xs.Deserialize(ms) as SeasonDataList;
		ms.Close();

        textAsset = Resources.Load("Data/TournamentDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(TournamentDataList));
		TournamentDataList = xs.Deserialize(ms) as TournamentDataList;
		ms.Close();

        textAsset = Resources.Load("Data/LevelDataList") as TextAsset;
		ms = new MemoryStream(textAsset.bytes);
		xs = new XmlSerializer(typeof(LevelDataList));
		LevelDataList = xs.Deserialize(ms) as LevelDataList;
		ms.Close();

        textAsset = Resources.Load("Data/AchievementDataList") as TextAsset;
        ms = new MemoryStream(textAsset.bytes);
        xs = new XmlSerializer(typeof(AchievementDataList));
        AchievementDataList = xs.Deserialize(ms) as AchievementDataList;
        ms.Close();

        textAsset = Resources.Load("Data/DailyTaskDataList") as TextAsset;
        ms = new MemoryStream(textAsset.bytes);
        xs = new XmlSerializer(typeof(DailyTaskDataList));
        DailyTaskDataList = xs.Deserialize(ms) as DailyTaskDataList;
        ms.Close();

        textAsset = Resources.Load("Data/PitchTypeDataList") as TextAsset;
        ms = new MemoryStream(textAsset.bytes);
        xs = new XmlSerializer(typeof(PitchTypeDataList));
        PitchTypeDataList = xs.Deserialize(ms) as PitchTypeDataList;
        ms.Close();
		
	}

    /// <summary>
    /// Grants the reward for a watched video. With isChips set it gives one gem and bumps the ad
    /// counter; otherwise it gives 100 money and leaves the counter alone.
    /// </summary>
    public void GetAdsPurchase()
    {
        if (AppManager.instance.isChips)
        {
            AppManager.instance.StoreManager.myTeamData.gem++;
            AppManager.instance.StoreManager.myTeamData.adsData.AddAdsNum();
        }
        else
        {
            AppManager.instance.StoreManager.myTeamData.money += 100;
        }
        // The top menu is refreshed before the reward dialog opens so the new balance is already
        // shown, and Save runs last to persist both the currency and the ad count.
        ShellManager.instance.topMenu.Refresh();
        ShellManager.instance.ShowDialogVideoReward(AppManager.instance.isChips);
        AppManager.instance.StoreManager.Save();
    }

	/// <summary>
	/// Trades away every inactive player for a single draft ticket whose tier depends on their
	/// combined stars. For example, with thresholds of 30, 20 and 10, a total of 25 fails the first
	/// test and passes the second, so draftNum[1] gains one ticket.
	/// </summary>
	public void TradePlayer()
	{
        int type;
	    // The star total must be read before the inactive lists are cleared, because clearing them
	    // first would always produce the lowest tier.
	    int num = AppManager.instance.StoreManager.myTeamData.GetInactivePlayerStar();
		AppManager.instance.StoreManager.myTeamData.inactiveBatter.Clear();
		AppManager.instance.StoreManager.myTeamData.inactivePitcher.Clear();
		// The thresholds are tested from index 0 down, and the first one met wins. The resulting
		// tier number is also the value sent with the analytics event.
		if(num >= GlobeData.InactivePlayerStarNum[0])
		{
		    type = 0;
			AppManager.instance.StoreManager.myTeamData.draftNum[0] ++;
		}
		else if(num >= GlobeData.InactivePlayerStarNum[1])
		{
            type = 1;
			AppManager.instance.StoreManager.myTeamData.draftNum[1] ++;
		}
        else if (num >= GlobeData.InactivePlayerStarNum[2])
        {
            type = 2;
            AppManager.instance.StoreManager.myTeamData.draftNum[2]++;
        }
        else
        {
            type = 3;
            AppManager.instance.StoreManager.myTeamData.draftNum[3]++;
        }

        // Logs the trade tier through Platform.FlurryLogEvent. Then showTrade is cleared and the
        // draft and roster menus are refreshed so they stop showing the inactive players.
        Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftTrade, type);

		AppManager.instance.StoreManager.myTeamData.showTrade = false;
        ShellManager.instance.storeDraftMenu.Refresh();
        ShellManager.instance.teamBatterMenu.Refresh();
        ShellManager.instance.teamPitcherMenu.Refresh();
		AppManager.instance.StoreManager.Save();
	}
    /// <summary>
    /// Credits a completed store purchase. Ids 0 to 5 are coin packs and any higher id is a gem
    /// pack; both kinds read their amount from the same Platform.coinNum array.
    /// </summary>
    public void GetPurchase(int id, Action callBack)
    {
        if (id < 6)
        {
            Platform.FlurryLogEvent(Flurry.Charge, FlurryType.coin_buy, id);
            AppManager.instance.StoreManager.myTeamData.money += Platform.coinNum[id];
        }
        else
        {
            // Gem packs are logged from zero. For example, id 7 is logged as 1, yet its amount is
            // still read from coinNum[7].
            Platform.FlurryLogEvent(Flurry.Charge, FlurryType.diamond_buy, (id - 6));
            AppManager.instance.StoreManager.myTeamData.gem += Platform.coinNum[id];
        }
        AppManager.instance.StoreManager.Save();
        if (callBack != null)
        {
            callBack();
        }
    }
	/// <summary>
	/// Turns the level-up row for the given level into a concrete reward. Item rewards carry a
	/// packed id; the other reward types set a feature flag, set the coach level, or go through
	/// GetReward as currency.
	/// </summary>
	public void GetLevelUpReward(int level)
	{

        int type = LevelDataList.GetType(level);
        int id = LevelDataList.GetId(level);
        int num = LevelDataList.GetNum(level);



        RewardData data = new RewardData();

	    if (type == 0)
	    {
            // The packed id keeps its category above the fourth digit and its item number in the
            // last two digits. For example, 40010203 gives m = 4001 and j = 3.
            int m = id / 10000;
            int j = id % 100;
            // Category 4004 is a bat: it becomes reward type -1 with id j and quantity 1, and
            // GetReward's final branch sets batItem[j]. Categories 4001 and 4002 keep the full id
            // so that GetReward can take its last two digits again.
            if (m == 4004)
            {
                data.type = -1;
                data.id = j;
                data.num = 1;
            }
            else if (m == 4001)
            {
                data.type = 0;
                data.id = id;
                data.num = num;
            }
            else if (m == 4002)
            {
                data.type = 1;
                data.id = id;
                data.num = num;
            }
            GetReward(data);
        }
        else if (type == 1)
        {
            // Ids 0 to 3 each unlock one named feature. Any other id unlocks the field, so a new
            // unlock id needs its own branch above the final else.
            if(id == 0)
                AppManager.instance.StoreManager.myTeamData.unlockSeason = true;
            else if (id == 1)
                AppManager.instance.StoreManager.myTeamData.unlockDailyTask = true;
            else if (id == 2)
                AppManager.instance.StoreManager.myTeamData.unlockCup = true;
            else if (id == 3)
                AppManager.instance.StoreManager.myTeamData.unlockBatterChallenge = true;
            else
                AppManager.instance.StoreManager.myTeamData.unlockField = true;
            //add unlock
        }
        else if (type == 2)
        {
            // The id field of this row is stored directly as the coach level rather than being
            // added to it.
            AppManager.instance.StoreManager.myTeamData.coachLevel = id;
            //add coach
        }
        else if (type == 3)
        {
            // Level type 3 pays money and type 4 pays gems; the mapping to GetReward's types 3 and
            // 2 is crossed. data.id stays unset, which is fine because those GetReward branches
            // never read it.
            data.type = 3;
            data.num = num;
            GetReward(data);
        }
        else if (type == 4)
        {
            data.type = 2;
            data.num = num;
            GetReward(data);
        }
	}
    /// <summary>
    /// Adds a single reward to the team record without saving. Callers that need the change kept
    /// must call StoreManager.Save themselves.
    /// </summary>
    public void GetReward(RewardData reward)
    {
        MyTeamData data = AppManager.instance.StoreManager.myTeamData;
        // Only the last two digits of the id choose the item or draft tier. For example, 40020003
        // gives id 3.
        int id = reward.id % 100;
        if (reward.type == 0)
        {
            // Item ids 1 and 2 are auto-play and ice wrap. Every other item id falls through to
            // energy, and the analytics code offsets item ids by 200.
            Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemObtain, 200 + id);

            if (id == 1)
                data.autoPlayNum += reward.num;
            else if (id == 2)
                data.iceWrapNum += reward.num;
            else
                data.energyNum += reward.num;
        }
        else if (reward.type == 1)
        {
            // Draft tiers are 1-based in the reward id and 0-based in draftNum. For example, id 3
            // adds to draftNum[2] and is logged as 2.
            Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftObtain, id - 1);
            data.draftNum[id - 1] += reward.num;
        }
        else if (reward.type == 2)
        {
            data.gem += reward.num;
        }
        else if (reward.type == 3)
        {
            data.money += reward.num;
        }
        else
        {
            // Any type other than 0 to 3, including the -1 bat rewards built by GetLevelUpReward,
            // marks batItem at the full reward id.
            data.batItem[reward.id] = true;
        }
        // The null check lets this run before the shell UI exists, for example while rewards are
        // granted outside the menu scene.
        if (ShellManager.instance != null)
            ShellManager.instance.topMenu.Refresh();
    }
    /// <summary>
    /// Grants the field purchase. It replaces any existing stadium data with a fresh level 1
    /// stadium whose getTime is 0, then adds 125 gems, saves, and runs the optional callback.
    /// </summary>
    public void GetField(Action callBack)
    {
        AppManager.instance.StoreManager.myTeamData.stadiumData = new StadiumData();
        AppManager.instance.StoreManager.myTeamData.stadiumData.level = 1;
        AppManager.instance.StoreManager.myTeamData.stadiumData.getTime = 0;
        AppManager.instance.StoreManager.myTeamData.gem += 125;
        AppManager.instance.StoreManager.Save();
        ShellManager.instance.topMenu.Refresh();
        if (callBack != null)
        {
            callBack();
        }
    }
    /// <summary>
    /// Applies one monthly sale bundle. The id selects matching entries in the three
    /// GlobeData.saleNum arrays for gems, money and tier-2 draft tickets, and monthTimes is
    /// decremented here without checking that any uses remain.
    /// </summary>
    public void GetMonthSale(int id, Action callBack)
    {
        AppManager.instance.StoreManager.myTeamData.saleData.monthTimes--;
        AppManager.instance.StoreManager.myTeamData.gem += GlobeData.saleNum1[id];
        AppManager.instance.StoreManager.myTeamData.money += GlobeData.saleNum2[id];
        AppManager.instance.StoreManager.myTeamData.draftNum[1] += GlobeData.saleNum3[id];
        AppManager.instance.StoreManager.Save();
        ShellManager.instance.topMenu.Refresh();
               
        if (callBack != null)
        {
            callBack();
        }
    }
    /// <summary>
    /// Applies the fixed weekly bundle: 150 gems, 10000 money, 3 ice wraps, 3 energy and 3 tier-1
    /// draft tickets. It also uses up one weekTimes.
    /// </summary>
    public void GetWeekSale(Action callBack)
    {
        AppManager.instance.StoreManager.myTeamData.gem += 150;
        AppManager.instance.StoreManager.myTeamData.money += 10000;
        AppManager.instance.StoreManager.myTeamData.iceWrapNum += 3;
        AppManager.instance.StoreManager.myTeamData.energyNum += 3;
        AppManager.instance.StoreManager.myTeamData.saleData.weekTimes--;
        AppManager.instance.StoreManager.myTeamData.draftNum[0] += 3;
        AppManager.instance.StoreManager.Save();
        ShellManager.instance.topMenu.Refresh();
        if (callBack != null)
        {
            callBack();
        }
    }

	/// <summary>
	/// Buys a bat and equips it at once. A bat type of 1 charges gems and any other type charges
	/// money.
	/// </summary>
	public void PurchaseBat(int id, Action<bool> callback)
	{
		int price = BatDataList.GetPrice(id);
		int type = BatDataList.GetType(id);
        // When funds are short, only the purchase dialog for the missing currency is shown. The
        // callback is never called with false, so callers act only on success.
        if (type == 1)//HARD
        {
            if (AppManager.instance.StoreManager.myTeamData.gem >= price)
            {
                Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemPurchase, 100 + id);
                AppManager.instance.StoreManager.myTeamData.gem -= price;
                AppManager.instance.StoreManager.myTeamData.bat = id;
                AppManager.instance.StoreManager.myTeamData.batItem[id] = true;
                // The callback runs before Save, so any changes it makes to the team data are
                // saved along with the purchase.
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
            }
        }
        else
        {
            if (AppManager.instance.StoreManager.myTeamData.money >= price)
            {
                Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemPurchase, 100 + id);
                AppManager.instance.StoreManager.myTeamData.money -= price;
                AppManager.instance.StoreManager.myTeamData.bat = id;
                AppManager.instance.StoreManager.myTeamData.batItem[id] = true;
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(ECurrencyType.SOFT);
            }
        }
        
	}

    /// <summary>
    /// Charges the free-agent price for the player with this id in the chosen currency. The player
    /// is not added to any roster here; the callback is told about the success.
    /// </summary>
    public void PurchaseFreePlayer(int id, ECurrencyType type, Action<bool> callback)
    {
        int star = (GetPlayerByID(id)).OverallRating;
        if (type == ECurrencyType.HARD)
        {
            // Prices are listed from highest rating down, so index 10 - star maps 10 stars to
            // entry 0 and 1 star to entry 9. A rating outside 1 to 10 falls outside that range.
            int price = GlobeData.FreePlayerGemPrice[10 - star];
            if (AppManager.instance.StoreManager.myTeamData.gem >= price)
            {
                Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftFreeAgent, star);
                AppManager.instance.StoreManager.myTeamData.gem -= price;
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(type);
            }
        }
        else
        {
            int price = GlobeData.FreePlayerMoneyPrice[10 - star];
            if (AppManager.instance.StoreManager.myTeamData.money >= price)
            {
                Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftFreeAgent, star);
                AppManager.instance.StoreManager.myTeamData.money -= price;
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(type);
            }
        }
    }

    /// <summary>
    /// Buys and equips a uniform with the same gem-or-money rule as PurchaseBat, keyed by the
    /// uniform table's type and price.
    /// </summary>
    public void PurchaseUniform(int id, Action<bool> callback)
    {
		int type = UniformDataList.GetType(id);
        int price = UniformDataList.GetPrice(id);
        if (type == 1)//HARD
        {
            if (AppManager.instance.StoreManager.myTeamData.gem >= price)
            {
                // Uniform ids are logged without an offset, while bats use 100 + id and boosts use
                // 200 + id, which keeps the three ranges separate in analytics.
                Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemPurchase, id);
                AppManager.instance.StoreManager.myTeamData.gem -= price;
                AppManager.instance.StoreManager.myTeamData.uniform = id;
                AppManager.instance.StoreManager.myTeamData.uniformItem[id] = true;
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
            }
        }
        else
        {
            if (AppManager.instance.StoreManager.myTeamData.money >= price)
            {
                Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemPurchase, id);
                AppManager.instance.StoreManager.myTeamData.money -= price;
                AppManager.instance.StoreManager.myTeamData.uniform = id;
                AppManager.instance.StoreManager.myTeamData.uniformItem[id] = true;
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(ECurrencyType.SOFT);
            }
        }
        
    }

	/// <summary>
	/// Buys a pack of one boost, always paid in gems. The type picks the pack size and its price
	/// column: 1 for a single unit, 2 for three, 3 for ten.
	/// </summary>
	public void PurchaseBoosts(int id, int type, Action<bool> callback)
	{
		int price = 0;
        int num = 0;
        // Any other type leaves both price and quantity at 0. The purchase then passes the gem
        // check, charges nothing, grants nothing, and still reports success and saves.
        switch (type)
        {
            case 1:
                {
                    price = SuppliesDataList.GetPrice1(id);
                    num = 1;
                    break;
                }
            case 2:
                {
                    price = SuppliesDataList.GetPrice2(id);
                    num = 3;
                    break;
                }
            case 3:
                {
                    num = 10;
                    price = SuppliesDataList.GetPrice3(id);
                    break;
                }
        }
        if (AppManager.instance.StoreManager.myTeamData.gem >= price)
        {
            Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemPurchase, 200 + id);
            AppManager.instance.StoreManager.myTeamData.gem -= price;
            // Boost ids follow the same mapping as GetReward: 1 is auto-play, 2 is ice wrap, and
            // anything else is energy.
            if (id == 1)
            {
                AppManager.instance.StoreManager.myTeamData.autoPlayNum += num;
            }
            else if(id == 2)
            {
                AppManager.instance.StoreManager.myTeamData.iceWrapNum += num;
			}
            else
            {
                AppManager.instance.StoreManager.myTeamData.energyNum += num;
            }
            callback(true);
            AppManager.instance.StoreManager.Save();
        }
        else
        {
            ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
        }

	}

	/// <summary>
	/// Raises one of the nine team upgrades by one level, paid in the chosen currency. The cost
	/// comes from the cost table row for the level being bought.
	/// </summary>
	public void PurchaseUpgrade(int id, ECurrencyType currencyType, Action<bool> callback)
	{
		bool bHard = (currencyType == ECurrencyType.HARD);
		// Upgrade ids are 1-based while EUpgradeCategory is 0-based, so id 1 reads category 0.
		int level = AppManager.instance.StoreManager.myTeamData.rosterData.GetUpgradeLevel((EUpgradeCategory) (id - 1));
		if (bHard)
		{
		   // The cost is looked up for level + 1, the level about to be bought. The same lookup is
		   // repeated for the deduction, so both reads must agree.
		   if (AppManager.instance.StoreManager.myTeamData.gem >= UpgradeCostDataList.GetGem(level + 1))
		   {
                // The analytics value packs id and current level together. For example, id 3
                // bought at level 4 logs 304.
                Platform.FlurryLogEvent(Flurry.TeamCoach, FlurryType.TeamUpgradeId, id * 100 + level);
               AppManager.instance.StoreManager.myTeamData.gem -= UpgradeCostDataList.GetGem(level + 1);
			   UpdateUpgrade(id);
			   callback(true);
			   AppManager.instance.StoreManager.Save();
		   }
           else
           {
               ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
           }
        }
        else
        {
            if (AppManager.instance.StoreManager.myTeamData.money >= UpgradeCostDataList.GetMoney(level + 1))
            {
				Platform.FlurryLogEvent(Flurry.TeamCoach, FlurryType.TeamUpgradeId, id*100 + level);
                AppManager.instance.StoreManager.myTeamData.money -= UpgradeCostDataList.GetMoney(level + 1);
                UpdateUpgrade(id);
                callback(true);
                AppManager.instance.StoreManager.Save();
            }
            else
            {
                ShellManager.instance.ShowDialogPurchase(ECurrencyType.SOFT);
            }
        }
	}

	/// <summary>
	/// Spends a draft pick of tier id (1-based). An owned ticket is used first; otherwise the price
	/// is charged in the currency the draft table gives for that tier. Either path opens the draft
	/// spin dialog.
	/// </summary>
	public void PurchaseDraft(int id, Action<bool> callback)
	{
		int type = DraftDataList.GetType(id);
		int price = DraftDataList.GetPrice(id);

        // A ticket is used whatever the tier's currency type, and this path sends no DraftPurchase
        // event, only the one-time first-pick event.
        if (AppManager.instance.StoreManager.myTeamData.draftNum[id - 1] > 0)
        {
            AppManager.instance.StoreManager.myTeamData.draftNum[id - 1] --;
            // FirstDraftPick is set before the event is logged, so FirstDraftPick fires once in
            // total across all three paths. The flag lives in settingData and is saved by the same
            // Save call.
            if (!AppManager.instance.StoreManager.settingData.FirstDraftPick)
            {
                AppManager.instance.StoreManager.settingData.FirstDraftPick = true;
                Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstDraftPick, 0);
            }
            ShellManager.instance.ShowDialogDraftSpin(id);
            callback(true);
            AppManager.instance.StoreManager.Save();
        }
        else
        {
		    // The paid path follows the same type 1 gem, otherwise money rule as bats and
		    // uniforms. When funds are short it only opens the purchase dialog.
		    if (type == 1)//HARD
		    {
		        if (AppManager.instance.StoreManager.myTeamData.gem >= price)
		        {
		            if (!AppManager.instance.StoreManager.settingData.FirstDraftPick)
		            {
		                AppManager.instance.StoreManager.settingData.FirstDraftPick = true;
		                Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstDraftPick, 0);
		            }
                    Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftPurchase, id - 1);
                    AppManager.instance.StoreManager.myTeamData.gem -= price;

                    ShellManager.instance.ShowDialogDraftSpin(id);

		            callback(true);
		            AppManager.instance.StoreManager.Save();
		        }
		        else
		        {
		            ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
		        }
		    }
			else
			{
				if (AppManager.instance.StoreManager.myTeamData.money >= price)
				{
					if (!AppManager.instance.StoreManager.settingData.FirstDraftPick)
					{
						AppManager.instance.StoreManager.settingData.FirstDraftPick = true;
						Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstDraftPick, 0);
					}
                    Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftPurchase, id - 1);
                    AppManager.instance.StoreManager.myTeamData.money -= price;

                    ShellManager.instance.ShowDialogDraftSpin(id);

					callback(true);
					AppManager.instance.StoreManager.Save();
				}
				else
				{
					ShellManager.instance.ShowDialogPurchase(ECurrencyType.SOFT);
				}
			}
		   
		}
	}

    /// <summary>
    /// Maps a 1-based upgrade id to its roster field and adds one level. Ids outside 1 to 9 change
    /// nothing, even though PurchaseUpgrade has already charged for them.
    /// </summary>
    private void UpdateUpgrade(int id)
    {
        switch (id)
        {
            case 1:
                AppManager.instance.StoreManager.myTeamData.rosterData.HittingCoach++;
                break;
            case 2:
                AppManager.instance.StoreManager.myTeamData.rosterData.BaseCoach++;
                break;
            case 3:
                AppManager.instance.StoreManager.myTeamData.rosterData.Trainer++;
                break;
            case 4:
                AppManager.instance.StoreManager.myTeamData.rosterData.PitchingCoach++;
                break;
            case 5:
                AppManager.instance.StoreManager.myTeamData.rosterData.PitchCalling++;
                break;
            case 6:
                AppManager.instance.StoreManager.myTeamData.rosterData.CatcherArm++;
                break;
            case 7:
                AppManager.instance.StoreManager.myTeamData.rosterData.InfieldHands++;
                break;
            case 8:
                AppManager.instance.StoreManager.myTeamData.rosterData.OutfieldHands++;
                break;
            case 9:
                AppManager.instance.StoreManager.myTeamData.rosterData.OutfieldArms++;
                break;
        }
    }

    /// <summary>
    /// Rolls a star rating from a table of probabilities using cumulative sums. By default index 0
    /// is 10 stars and each later entry is one star less; with isOrder set, index 0 is 1 star.
    /// </summary>
    private int GetDraftStar(float[] num, bool isOrder = false)
    {
        // The roll is uniform over 0 to 1. For example, with [0.1, 0.3, 0.6] and a roll of 0.35,
        // the sum reaches 0.4 at j = 1, which gives 9 stars, or 2 in order mode.
        float i = UnityEngine.Random.RandomRange(0.0f, 1.0f);
        float total = 0.0f;
        for (int j = 0; j < num.Length; j++)
        {
            total += num[j];
            if (total >= i)
            {
                if (isOrder)
                    return j + 1;
                return 10 - j;
            }
        }
        // This is reached only when the probabilities add up to less than the roll. The result is
        // then the last rating: 1 star by default, or 10 in order mode.
        if (isOrder)
            return 10;
        return 1;
    }

    /// <summary>
    /// Returns the highest star this table can produce: the first nonzero entry from the top. For
    /// example, [0, 0, 0.2, ...] gives 8. An all-zero table gives 1.
    /// </summary>
    private int GetDraftMaxStar(float[] num)
    {
        for (int i = 0; i < num.Length; i++)
        {
            if (num[i] > 0)
                return 10 - i;
        }
        return 1;
    }

    /// <summary>
    /// Returns the lowest star this table can produce: the last nonzero entry, scanning from index
    /// 9 down. The table therefore needs at least ten entries. For example, a last nonzero entry at
    /// index 6 gives 4. An all-zero table gives 10.
    /// </summary>
    private int GetDraftMinStar(float[] num)
    {
        for (int i = 9; i >= 0; i--)
        {
            if (num[i] > 0)
                return 10 - i;
        }
        return 10;
    }

    /// <summary>
    /// Draws a player for tier id (1-based) using the probability table that matches the team's
    /// current draft style. A style with no case here leaves the star at 1.
    /// </summary>
    public PlayerData GetPlayerFromDraftPick(int id, List<int> playerExclusionList)
    {
        EDraftStyle style = AppManager.instance.StoreManager.myTeamData.draftTypeData.GetDraftStyle();

        int star = 1;

        switch (style)
        {
            case EDraftStyle.first:
                star = GetDraftStar(DraftDataList.Drafts[id - 1].firstProbability);
                break;
            case EDraftStyle.threeDay:
                star = GetDraftStar(DraftDataList.Drafts[id - 1].threeDaysProbability);
                break;
            case EDraftStyle.dayFirst:
                star = GetDraftStar(DraftDataList.Drafts[id - 1].dayFirstProbability);
                break;
            case EDraftStyle.normal:
                star = GetDraftStar(DraftDataList.Drafts[id - 1].normalProbability);
                break;
        }

        return GetRandomPlayerWithGivenStarRating(star, playerExclusionList);
    }

    /// <summary>
    /// Gathers every pitcher and batter with exactly this rating who is not on the user's roster
    /// and not in the exclusion list, then returns one at random. A null exclusion list disables
    /// that filter.
    /// </summary>
    private PlayerData GetRandomPlayerWithGivenStarRating(int star, List<int> playerExclusionList)
    {
        int cnt = PitcherDataList.Players.Length;
        List<int> playerIDList = new List<int>();

        for (int i = 0; i < cnt; i++)
        {
            PlayerData data = PitcherDataList.Players[i];
            if (data.OverallRating == star)
            {
                // The roster check rescans all 22 roster slots and both inactive lists for every
                // matching player, so its cost grows with table size times roster size.
                if (IsPlayerAlreadyOnThisUsersRoster(data.ID))
                    continue;

                if (playerExclusionList != null && playerExclusionList.Contains(data.ID))
                    continue;

                playerIDList.Add(data.ID);
            }
        }

        cnt = BatterDataList.Players.Length;
        for (int i = 0; i < cnt; i++)
        {
            PlayerData data = BatterDataList.Players[i];
            if (data.OverallRating == star)
            {
                if (IsPlayerAlreadyOnThisUsersRoster(data.ID))
                    continue;

                if (playerExclusionList != null && playerExclusionList.Contains(data.ID))
                    continue;

                playerIDList.Add(data.ID);
            }
        }

        cnt = playerIDList.Count;
        // When no candidate is left, it moves down one star and searches again. For example, an
        // empty 7-star pool retries at 6. The recursion ends once a pool is non-empty or the
        // search reaches 1 star.
        if (cnt == 0 && star > 1)
            return GetRandomPlayerWithGivenStarRating(star - 1, playerExclusionList);
        int m = UnityEngine.Random.Range(0, cnt);

        return GetPlayerByID(playerIDList[m]);
    }

    /// <summary>
    /// Like GetPlayerFromDraftPick, but always uses the lowest star the style's table can produce
    /// instead of rolling.
    /// </summary>
    public PlayerData GetLowestRatingPlayerFromDraftPick(int id, List<int> playerExclusionList)
    {
        EDraftStyle style = AppManager.instance.StoreManager.myTeamData.draftTypeData.GetDraftStyle();

        int star = 1;

        switch (style)
        {
            case EDraftStyle.first:
                star = GetDraftMinStar(DraftDataList.Drafts[id - 1].firstProbability);
                break;
            case EDraftStyle.threeDay:
                star = GetDraftMinStar(DraftDataList.Drafts[id - 1].threeDaysProbability);
                break;
            case EDraftStyle.dayFirst:
                star = GetDraftMinStar(DraftDataList.Drafts[id - 1].dayFirstProbability);
                break;
            case EDraftStyle.normal:
                star = GetDraftMinStar(DraftDataList.Drafts[id - 1].normalProbability);
                break;
        }

        return GetRandomPlayerWithGivenStarRating(star, playerExclusionList);
    }

    /// <summary>
    /// Like GetPlayerFromDraftPick, but always uses the highest star the style's table can produce,
    /// which gives the best possible pick for that tier.
    /// </summary>
    public PlayerData GetHighestRatingPlayerFromDraftPick(int id, List<int> playerExclusionList)
    {
        EDraftStyle style = AppManager.instance.StoreManager.myTeamData.draftTypeData.GetDraftStyle();

        int star = 1;

        switch (style)
        {
            case EDraftStyle.first:
                star = GetDraftMaxStar(DraftDataList.Drafts[id - 1].firstProbability);
                break;
            case EDraftStyle.threeDay:
                star = GetDraftMaxStar(DraftDataList.Drafts[id - 1].threeDaysProbability);
                break;
            case EDraftStyle.dayFirst:
                star = GetDraftMaxStar(DraftDataList.Drafts[id - 1].dayFirstProbability);
                break;
            case EDraftStyle.normal:
                star = GetDraftMaxStar(DraftDataList.Drafts[id - 1].normalProbability);
                break;
        }

        return GetRandomPlayerWithGivenStarRating(star, playerExclusionList);
    }

    /// <summary>
    /// Reports whether the id is anywhere the user owns a player: one of the 22 roster slots, or
    /// either inactive list. A null roster means nothing is owned yet.
    /// </summary>
    public bool IsPlayerAlreadyOnThisUsersRoster(int id)
    {

        // First check on roster
        int iMaxSize = 22;

        if (AppManager.instance.StoreManager.myTeamData.rosterData == null)
            return false;

        // Slots are read by casting 0 to 21 to ERosterPositionType, so this count has to match the
        // number of roster positions.
        for (int i = 0; i < iMaxSize; ++i)
        {
            if (AppManager.instance.StoreManager.myTeamData.rosterData.GetRosterPositionType((ERosterPositionType)i) == id)
                return true;
        }

        // Now check inactiveBatters
        if (AppManager.instance.StoreManager.myTeamData.inactiveBatter != null)
        {
            // Either inactive list may be null and is then skipped, while an empty list just runs
            // no iterations.
            iMaxSize = AppManager.instance.StoreManager.myTeamData.inactiveBatter.Count;
            for (int i = 0; i < iMaxSize; ++i)
            {
                if (AppManager.instance.StoreManager.myTeamData.inactiveBatter[i] == id)
                    return true;
            }
        }
        // Now check inactivePitchers
        if (AppManager.instance.StoreManager.myTeamData.inactivePitcher != null)
        {
            iMaxSize = AppManager.instance.StoreManager.myTeamData.inactivePitcher.Count;
            for (int i = 0; i < iMaxSize; ++i)
            {
                if (AppManager.instance.StoreManager.myTeamData.inactivePitcher[i] == id)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks a random unowned batter at the given star level, excluding one id. isOut chooses the
    /// four outfield positions and otherwise the four infield positions; catchers and designated
    /// hitters are never chosen here.
    /// </summary>
    public int FindRandomFreeAgentHitterAtGivenPositionAndStarLevel(bool isOut, int fStars, int strIDPlayerToExclude)
    {

        // Ratings above 10 are clamped because callers ask for the current star + 1 or + 3. For
        // example, 11 becomes 10.
        if (fStars > 10)
            fStars = 10;

        int iMaxSize;

        List<int> playerIDList = new List<int>();

        iMaxSize = BatterDataList.Players.Length;
        for (int i = 0; i < iMaxSize; ++i)
        {
            PlayerData playerEntry = BatterDataList.Players[i];
            if (playerEntry.OverallRating == fStars && strIDPlayerToExclude != playerEntry.ID)
            {
                if (isOut)
                {
                    if (playerEntry.PlayerPosition == EPlayerPosition.LeftField ||
                        playerEntry.PlayerPosition == EPlayerPosition.CenterField ||
                        playerEntry.PlayerPosition == EPlayerPosition.RightField ||
                        playerEntry.PlayerPosition == EPlayerPosition.Outfield
                        )
                        if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID)) 
                            playerIDList.Add(playerEntry.ID);
                }
                else
                {
                    if (playerEntry.PlayerPosition == EPlayerPosition.FirstBase ||
                        playerEntry.PlayerPosition == EPlayerPosition.SecondBase ||
                        playerEntry.PlayerPosition == EPlayerPosition.ThirdBase ||
                        playerEntry.PlayerPosition == EPlayerPosition.Shortstop
                        )
                        if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                            playerIDList.Add(playerEntry.ID);
                }
            }
        }

        //Pick one
        iMaxSize = playerIDList.Count;
        // With no match, the search drops one star and keeps both the position group and the
        // excluded id, the same fallback used by the draft search.
        if (iMaxSize == 0 && fStars > 1)
            return FindRandomFreeAgentHitterAtGivenPositionAndStarLevel(isOut, fStars - 1, strIDPlayerToExclude);
        int m = UnityEngine.Random.Range(0, iMaxSize);
        return (playerIDList[m]);
    }


    /// <summary>
    /// Picks a random unowned pitcher at the given star level, excluding one id. bStarter chooses
    /// starters; otherwise it chooses any of the three relief roles.
    /// </summary>
    public int FindRandomFreeAgentPitcherAtGivenStarLevel(int fStars, bool bStarter, int strIDPlayerToExclude)
    {

        if (fStars > 10)
            fStars = 10;

        int iMaxSize;

        List<int> playerIDList = new List<int>();

        iMaxSize = PitcherDataList.Players.Length;
        for (int i = 0; i < iMaxSize; ++i)
        {
            PlayerData playerEntry = PitcherDataList.Players[i];
            if (playerEntry.OverallRating == fStars && strIDPlayerToExclude != playerEntry.ID)
            {
                if (bStarter)
                {
                    if (playerEntry.PlayerPosition == EPlayerPosition.Starter)
                        if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                            playerIDList.Add(playerEntry.ID);
                }
                else
                {
                    if (playerEntry.PlayerPosition == EPlayerPosition.LongRelief ||
                        playerEntry.PlayerPosition == EPlayerPosition.MiddleRelief ||
                        playerEntry.PlayerPosition == EPlayerPosition.ShortRelief
                        )
                        if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                            playerIDList.Add(playerEntry.ID);
                }
            }
        }

        //Pick one
        iMaxSize = playerIDList.Count;
        if (iMaxSize == 0 && fStars > 1)
            return FindRandomFreeAgentPitcherAtGivenStarLevel(fStars - 1, bStarter, strIDPlayerToExclude);
        int m = UnityEngine.Random.Range(0, iMaxSize);
        return (playerIDList[m]);
    }

    /// <summary>
    /// Treats any position outside the four pitching roles as a batter, so a new pitching role must
    /// be added here as well.
    /// </summary>
    public bool IsBatter(EPlayerPosition position)
    {
        switch (position)
        {
            case EPlayerPosition.Starter:
            case EPlayerPosition.LongRelief:
            case EPlayerPosition.MiddleRelief:
            case EPlayerPosition.ShortRelief:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// Roster-slot version of IsBatter: the five starter slots and the five relief slots count as
    /// pitchers, and every other slot counts as a batter.
    /// </summary>
    public bool IsBatter(ERosterPositionType position)
    {
        switch (position)
        {
            case ERosterPositionType.SP1:
            case ERosterPositionType.SP2:
            case ERosterPositionType.SP3:
            case ERosterPositionType.SP4:
            case ERosterPositionType.SP5:
            case ERosterPositionType.LongRelief:
            case ERosterPositionType.RP1:
            case ERosterPositionType.RP2:
            case ERosterPositionType.SetupMan:
            case ERosterPositionType.Closer:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// Picks a random unowned player whose position equals the requested one exactly. Pitcher or
    /// batter decides which table is searched, with the same clamp and downward fallback as the
    /// other free-agent searches.
    /// </summary>
    public int FindRandomFreeAgentPositionAtGivenStarLevel(int fStars, EPlayerPosition position)
    {

        if (fStars > 10)
            fStars = 10;

        int iMaxSize;

        List<int> playerIDList = new List<int>();

        if (!IsBatter(position))
        {
            iMaxSize = PitcherDataList.Players.Length;
            for (int i = 0; i < iMaxSize; ++i)
            {
                PlayerData playerEntry = PitcherDataList.Players[i];
                if (playerEntry.OverallRating == fStars && playerEntry.PlayerPosition == position)
                {
                    if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                        playerIDList.Add(playerEntry.ID);
                }
            }
        }
        else
        {
            iMaxSize = BatterDataList.Players.Length;
            for (int i = 0; i < iMaxSize; ++i)
            {
                PlayerData playerEntry = BatterDataList.Players[i];
                if (playerEntry.OverallRating == fStars && playerEntry.PlayerPosition == position)
                {
                    if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                        playerIDList.Add(playerEntry.ID);
                }
            }
        }

        //Pick one
        iMaxSize = playerIDList.Count;
        if (iMaxSize == 0 && fStars > 1)
            return FindRandomFreeAgentPositionAtGivenStarLevel(fStars - 1, position);
        int m = UnityEngine.Random.Range(0, iMaxSize);
        return (playerIDList[m]);

    }

    /// <summary>
    /// Picks a random unowned player who fits a roster slot at exactly this star level. Unlike the
    /// free-agent searches, it has no fallback to a lower star.
    /// </summary>
    public int FindRandomPlayerAtStarLevel(int fStars, ERosterPositionType position)
    {

        if (fStars > 10)
            fStars = 10;

        int iMaxSize;

        List<int> playerIDList = new List<int>();

        // A player fits a slot when any bit of their position value is set in the slot's mask from
        // GlobeData.RosterPositionNum. This means EPlayerPosition values are used as bit flags
        // here.
        int playerType = GlobeData.RosterPositionNum[(int)position];

        if (!IsBatter(position))
        {
            iMaxSize = PitcherDataList.Players.Length;
            for (int i = 0; i < iMaxSize; ++i)
            {
                PlayerData playerEntry = PitcherDataList.Players[i];
                if (playerEntry.OverallRating == fStars && ((int)playerEntry.PlayerPosition & playerType) != 0)
                {
                    if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                        playerIDList.Add(playerEntry.ID);
                }
            }
        }
        else
        {
            iMaxSize = BatterDataList.Players.Length;
            for (int i = 0; i < iMaxSize; ++i)
            {
                PlayerData playerEntry = BatterDataList.Players[i];
                if (playerEntry.OverallRating == fStars && ((int)playerEntry.PlayerPosition & playerType) != 0)
                {
                    if (!IsPlayerAlreadyOnThisUsersRoster(playerEntry.ID))
                        playerIDList.Add(playerEntry.ID);
                }
            }
        }

        //Pick one
        iMaxSize = playerIDList.Count;
        int m = UnityEngine.Random.Range(0, iMaxSize);
        return (playerIDList[m]);

    }

    /// <summary>
    /// Finds the lowest-rated player across the 22 roster slots. It returns that player's own
    /// position and passes their rating out through star.
    /// </summary>
    public EPlayerPosition GetMinStarPosition(out int star)
    {
        int iMaxSize = 22;
        EPlayerPosition position = EPlayerPosition.Catcher;
        // The starting value of 100 is above any rating, so the first slot always replaces it.
        // Catcher is returned only if no slot has a player.
        int minStar = 100;

        for (int i = 0; i < iMaxSize; ++i)
        {
            int id = AppManager.instance.StoreManager.myTeamData.rosterData.GetRosterPositionType((ERosterPositionType)i);

            PlayerData data = GetPlayerByID(id);
            // The comparison is strict, so on a tie the earliest slot wins.
            if (data.OverallRating < minStar)
            {
                minStar = data.OverallRating;
                position = data.PlayerPosition;
            }
        }
        star = minStar;
        return position;
    }

    /// <summary>
    /// Returns the star rating of the player in one roster slot. The slot must hold an id that
    /// GetPlayerByID can resolve.
    /// </summary>
    public int GetStarPosition(ERosterPositionType position)
    {
        int id = AppManager.instance.StoreManager.myTeamData.rosterData.GetRosterPositionType(position);
        int star = GetPlayerByID(id).OverallRating;

        return star;
    }

    /// <summary>
    /// Builds the free-agent offer list from the user's roster. Each pick is rated one star above
    /// the player it would replace, and one extra pick aims at the roster's weakest position.
    /// </summary>
    private List<int> GetFreePlayer()
    {
        int newPitcherID, newPitcherID2;
        List<int> ids = new List<int>();

        int star;
        EPlayerPosition minPosition = GetMinStarPosition(out star);
        // The weakest position gets a larger jump of three stars. For example, a 4-star weakest
        // player leads to a search at 7 stars.
        star += 3;
        int newPositionID = FindRandomFreeAgentPositionAtGivenStarLevel(star, minPosition);

        // For example, a 9-star SP1 gives a 10-star search, and a 10-star SP1 asks for 11, which
        // the search clamps to 10.
        star = GetStarPosition(ERosterPositionType.SP1);
        star += 1;
        newPitcherID = FindRandomFreeAgentPitcherAtGivenStarLevel(star, true, 0);
        ids.Add(newPitcherID);

        star = GetStarPosition(ERosterPositionType.SP2);
        star += 1;
        // The second pick in each pair passes the first pick's id as the exclusion so the pair
        // holds two different players. Single picks pass 0 for no exclusion.
        newPitcherID2 = FindRandomFreeAgentPitcherAtGivenStarLevel(star, true, newPitcherID);
        ids.Add(newPitcherID2);

        //RP1
        star = GetStarPosition(ERosterPositionType.RP1);
        star += 1;
        // Relief pick based on RP1's rating, using the non-starter branch of the pitcher search.
        newPitcherID2 = FindRandomFreeAgentPitcherAtGivenStarLevel(star, false, 0);
        ids.Add(newPitcherID2);


        star = GetStarPosition(ERosterPositionType.FirstBase);
        star += 1;
        newPitcherID = FindRandomFreeAgentHitterAtGivenPositionAndStarLevel(false, star, 0);
        ids.Add(newPitcherID);

        star = GetStarPosition(ERosterPositionType.SecondBase);
        star += 1;
        newPitcherID2 = FindRandomFreeAgentHitterAtGivenPositionAndStarLevel(false, star, newPitcherID);
        ids.Add(newPitcherID2);

        
        star = GetStarPosition(ERosterPositionType.LeftField);
        star += 1;
        newPitcherID = FindRandomFreeAgentHitterAtGivenPositionAndStarLevel(true, star, 0);
        ids.Add(newPitcherID);

        star = GetStarPosition(ERosterPositionType.CenterField);
        star += 1;
        newPitcherID2 = FindRandomFreeAgentHitterAtGivenPositionAndStarLevel(true, star, newPitcherID);
        ids.Add(newPitcherID2);

        // An even coin flip chooses either a catcher or a designated hitter, so one of those two
        // appears in each offer list.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        {
            star = GetStarPosition(ERosterPositionType.Catcher);
            star += 1;
            newPitcherID = FindRandomFreeAgentPositionAtGivenStarLevel(star, EPlayerPosition.Catcher);
            ids.Add(newPitcherID);
        }
        else
        {
            star = GetStarPosition(ERosterPositionType.DesignatedHitter);
            star += 1;
            newPitcherID = FindRandomFreeAgentPositionAtGivenStarLevel(star, EPlayerPosition.DesignatedHitter);
            ids.Add(newPitcherID);
        }
        bool check = true;

        // Only the weakest-position pick is checked against the list; it is appended at the end
        // only if no earlier pick already has that id.
        for (int j = 0; j < ids.Count; j++)
        {
            if (ids[j] == newPositionID)
            {
                check = false;
                break;
            }
        }

        if (check)
            ids.Add(newPositionID);

        return ids;
    }

    /// <summary>
    /// Returns the current free-agent offers. The list is regenerated and saved when none exists or
    /// its refresh time has passed; players the user already owns are removed from the returned
    /// copy.
    /// </summary>
    public List<int> GetFreeAgentIds()
    {
        List<int> ids = new List<int>();
        bool bRefresh = false;
        // The current time in DateTime ticks is compared with nextUpdated, so
        // Utils.GetNextFreeTime must return a value in the same tick units.
        long now = System.DateTime.Now.Ticks;

        FreeAgentData data = AppManager.instance.StoreManager.myTeamData.freeAgentData;
        if (data == null)
        {
            bRefresh = true;

            AppManager.instance.StoreManager.myTeamData.freeAgentData = new FreeAgentData();
        }
        else if (now >= data.nextUpdated)
        {
            bRefresh = true;
        }

        // When regenerated, both the new ids and the next refresh time are saved at once, so the
        // list stays the same across sessions until it expires.
        if (bRefresh)
        {
            AppManager.instance.StoreManager.myTeamData.freeAgentData.PlayerIds = GetFreePlayer();
            AppManager.instance.StoreManager.myTeamData.freeAgentData.nextUpdated = Utils.GetNextFreeTime();
            AppManager.instance.StoreManager.Save();
        }

        ids.AddRange(AppManager.instance.StoreManager.myTeamData.freeAgentData.PlayerIds);

        if (ids != null)
        {
            // The loop runs backward so removing an entry does not shift the indices still to be
            // checked. Only the returned copy shrinks; the saved list keeps every id.
            for (int i = ids.Count - 1; i >= 0; i--)
            {
                if (IsPlayerAlreadyOnThisUsersRoster(ids[i]))
                {
                    ids.Remove(ids[i]);
                }
            }
        }

        return ids;
    }

    /// <summary>
    /// Utils.isBatter decides from the id alone which table to search, so batter and pitcher ids
    /// must come from ranges it can tell apart.
    /// </summary>
    public PlayerData GetPlayerByID(int id)
    {
        if (Utils.isBatter(id))
        {
            return BatterDataList.getByID(id);
        }
        return PitcherDataList.getByID(id);
    }

    /// <summary>
    /// Builds a 22-slot roster whose star ratings are drawn from the difficulty table for the given
    /// level. A level of -1 means the user's starting roster: it reads level 21 and avoids
    /// duplicate players.
    /// </summary>
    public RosterData GetRosterData(int level)
    {
        bool bDoInit = false;

        if (level == -1)
        {
            level = 21;
            bDoInit = true;
        }

        RosterData data = new RosterData();

        // Figure out how many slots we have
        int iMaxSize = 22;  // The number of slots in the roster on
        // Each slot rolls its own rating in order mode, where table index j means j + 1 stars. For
        // example, [0.2, 0.5, 0.3] with a roll of 0.6 gives 2 stars.
        float[] star = TeamDifficultyDataList.GetTeamDifficultyLevel(level);

        if (bDoInit)
        {
            int[] starHistory = new int[iMaxSize];

            for (int i = 0; i < iMaxSize; ++i)
            {
                int desiredPlayerStar = GetDraftStar(star, true);
                int iIDPlayer;
                // Counts attempts for the current slot. The check after each attempt stops at the
                // fifth try, and the last id found is used even if it is a duplicate.
                int iMaxLoopcount = 0;
                bool bValidLoopFound;

                do
                {
                    iMaxLoopcount++;
                    bValidLoopFound = true;

                    iIDPlayer = FindRandomPlayerAtStarLevel(desiredPlayerStar, (ERosterPositionType)i);

                    // Now comare lock with other players we've loaded...
                    for (int j = 0; j < i; ++j)
                    {
                        // starHistory holds the player ids already placed in earlier slots, not
                        // star values. A repeat id forces another draw at the same star.
                        if (starHistory[j] == iIDPlayer)
                        {
                            // Need to search another player
                            bValidLoopFound = false;
                            break;
                        }
                    }

                    if (bValidLoopFound)
                        break;

                    if (iMaxLoopcount > 4)
                        break;

                }
                while (!bValidLoopFound);
                
                starHistory[i] = iIDPlayer;
                data.SetRosterPositionPlayer(iIDPlayer, (ERosterPositionType)i);
            }

        }
        else
        {

            // Opponent rosters skip the duplicate check, so one player may fill more than one
            // slot.
            for (int i = 0; i < iMaxSize; ++i)
            {
                int desiredPlayerStar = GetDraftStar(star, true);

                int iIDPlayer = FindRandomPlayerAtStarLevel(desiredPlayerStar, (ERosterPositionType)i);
                data.SetRosterPositionPlayer(iIDPlayer, (ERosterPositionType)i);
            }
        }

        return data;
    }

    /// <summary>
    /// Builds a quick-match opponent. It picks a random difficulty column from 0 to 16 at the
    /// user's chosen level, then gives the team a random ID from 1 to 17 with that team's name and
    /// art from season 1.
    /// </summary>
    public RosterData GetQucikGameRoster()
    {
        
        int level = AppManager.instance.StoreManager.myTeamData.quickData.difficulty;

        int dif = UnityEngine.Random.Range(0, 17);
        int d = SeasonDataList.GetDifficulty(level, dif);

        Platform.FlurryLogEvent(Flurry.QuickMacth, FlurryType.GameStart, level);
      
        RosterData data = GetRosterData(d);
        // Integer Random.Range excludes its upper bound, so this gives IDs 1 to 17, and ID - 1
        // indexes the 17 season-1 teams.
        data.ID = UnityEngine.Random.Range(1, 18);
        data.Name = SeasonDataList.GetSeasonTeamName(1, data.ID - 1);
        data.ArtId = SeasonDataList.GetArtId(1, data.ID - 1);

        return data;
    }

    /// <summary>
    /// The user's starting team: a duplicate-free level 21 roster adjusted by InitAdjust. It takes
    /// the global user name and ID 0, which season data also uses for the user's team.
    /// </summary>
    public RosterData GetInitRoster()
    {
        RosterData data = GetRosterData(-1);
        data.InitAdjust();
        data.Name = GlobeData.UserName;
        data.ID = 0;
        data.ArtId = 0;
        return data;
    }

    /// <summary>
    /// Builds four cup opponents. Each one's strength is drawn from that round's difficulty range,
    /// and its name and art come from a season-1 team that no other opponent uses.
    /// </summary>
    public MyCupData GetMyCupData(int level)
    {
        MyCupData data = new MyCupData();
        data.Init();

        data.rosterData = new RosterData[4];

        List<int> teamIdList = new List<int>();

        // A pool of the 17 season-1 team indices; taken entries are removed so no two opponents
        // share a team.
        for (int i = 0; i < 17; i++)
        {
            teamIdList.Add(i);
        }

        for (int i = 0; i < 4; i++)
        {
            int minDiff = TournamentDataList.GetMinDifficulty(level, i);
            int maxDiff = TournamentDataList.GetMaxDifficulty(level, i);

            // Integer Random.Range excludes its upper bound, so the + 1 lets the maximum
            // difficulty be chosen.
            int dif = UnityEngine.Random.Range(minDiff, maxDiff + 1);

            data.rosterData[i] = GetRosterData(dif);

            // The upper bound 17 - i follows the pool as it shrinks. For example, after the first
            // removal 16 teams remain and the draw is Range(0, 16).
            dif = UnityEngine.Random.Range(0, 17 - i);
            data.rosterData[i].Name = SeasonDataList.GetSeasonTeamName(1, teamIdList[dif]);
            data.rosterData[i].ArtId = SeasonDataList.GetArtId(1, teamIdList[dif]);
            data.rosterData[i].ID = teamIdList[dif];

            teamIdList.Remove(teamIdList[dif]);
        }

        return data;
    }
	
	/// <summary>
	/// Builds a season: 17 computer teams with IDs 1 to 17, each with its own difficulty, upgrade
	/// levels, name, art and division. The user's team 0 takes the one free place, and then the
	/// ranking and schedule are set up.
	/// </summary>
	public MySeasonData GetMySeasonData(int level, SeasonType type)
	{
        Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonStart, level);
	    
        MySeasonData data = new MySeasonData();
		data.Init(type);
		
		data.rosterData = new RosterData[17];
		
		
		// Counts the teams placed in each of the six divisions of three places, 18 in all. With 17
		// computer teams, exactly one place stays free for the user.
		int[] teamInDistrict = new int[6];
		
		for (int i = 0; i < 17; i++)
		{
			int d = SeasonDataList.GetDifficulty(level, i);
			data.rosterData[i] = GetRosterData(d);
			
			// Sets all nine upgrade categories, the same nine that UpdateUpgrade raises for the
			// user, from the season table.
			for (int j = 0; j < 9; j++)
			{
				data.rosterData[i].SetUpgradeLevel((EUpgradeCategory)j, SeasonDataList.GetUpgradeLevel(level, i, (EUpgradeCategory)j));
			}
			
			data.rosterData[i].Name = SeasonDataList.GetSeasonTeamName(level, i);
			data.rosterData[i].ID = i + 1;
            data.rosterData[i].ArtId = SeasonDataList.GetArtId(level, i);
			// Place number = division * 3 + arrival order within the division. For example, the
			// second team in division 4 gets place 13, and hashNum[13] records that team's ID.
			data.districtNum[i + 1] = SeasonDataList.GetDistrict(level, i) * 3 +teamInDistrict[SeasonDataList.GetDistrict(level, i)];
			data.hashNum[data.districtNum[i + 1]] = i + 1;
			teamInDistrict[SeasonDataList.GetDistrict(level, i)]++;
		}
		// Puts the user in the last place (i * 3 + 2) of a division that has fewer than three
		// teams. If several divisions qualify, the last one checked wins.
		for (int i = 0; i < 6; i++)
		{
			if (teamInDistrict[i] != 3)
			{
				data.districtNum[0] = i * 3 + 2;
				data.hashNum[data.districtNum[0]] = 0;
			}
		}
		// SetSchedule receives the user's place, so the user's districtNum[0] and hashNum entries
		// must be set before this point.
		data.SetRegularRank();
		data.SetSchedule(data.districtNum[0]);
			
		return data;
	}
}
