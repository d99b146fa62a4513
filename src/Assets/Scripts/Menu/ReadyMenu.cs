/*
 * Pre-match screen. OnEnter picks the two rosters for the current match type, asks GameManger for
 * a game, and shows both starting pitchers, the team averages, the innings choice and the ice-wrap
 * and auto-play offers. r1 and r2 are kept for the whole visit; UpdateItem and ShowEndOfGame find
 * the user by comparing roster names with GlobeData.UserName, and UpdateItem reads r1 as home.
 * From here the user either plays, which stores the game and loads the loading scene, or
 * auto-plays, which simulates a result and opens the end-of-game dialog. Items are paid from owned
 * stock first and gems second.
 */
using UnityEngine;

public class ReadyMenu : ShellMenu
{
	public UILabel matchType;					// season mode   
	public UILabel diffNum;						// the num of Difficult

	// First Player
	public UILabel name1;
	public UISprite[] stars1;
	public UILabel position1;
	public UITexture photo1;
	public UITexture team1;
	public UISprite[] playerBg1;

	//第二位选手
	public UILabel name2;
	public UISprite[] stars2;
	public UILabel position2;
	public UITexture photo2;
	public UITexture team2;
	public UISprite[] playerBg2;

	//第三位选手
	public UILabel name3;
	public UITexture photo3;
	public UISprite[] stars3;
	public UISprite[] playerBg3;
	public UILabel playLabel;

	public GameObject spriteIce;
	//局数
	public UILabel labelInning;
	//选项菜单
	public UIPopupList popupList;
	//分隔线
	public GameObject teamIcon;
	public GameObject playerIcon;

	public GameObject icePrice;
	public GameObject iceOwn;
	public GameObject autoPrice;
	public GameObject autoOwn;

	public UILabel labelArm1;
	public UILabel labelCtl1;
	public UILabel labelStf1;

	public UILabel labelArm2;
	public UILabel labelCtl2;
	public UILabel labelStf2;

	public UILabel visitName;
	public UILabel visitPitch;
	public UILabel visitBat;
	public UILabel homeName;
	public UILabel homePitch;
	public UILabel homeBat;

	/// <summary>
	/// Set in OnEnter and reused by UpdateItem and ShowEndOfGame; UpdateItem pairs r1 with the home
	/// pitcher and r2 with the visiting one.
	/// </summary>
	private RosterData r1;
	private RosterData r2;
	private GameData game;
	/// <summary>
	/// Pitcher ID the ice wrap would restore for the user's side, or -1 when the user's starter is
	/// already SP1; set in UpdateItem and used by UseIceWeap.
	/// </summary>
	private int aceNum;
	private EMatchInnings matchInnings;
	
	public override void Init()
	{
		base.Init();
	}

	public override void OnExit()
	{
		base.OnExit();
		MonoInstance<TutorialsManager>.instance.bg.SetActiveRecursively(false);
		// Hides tutorial steps 2, 3 and 4 of firstSeason, so the array needs at least five
		// entries.
		for(int i = 2; i <= 4 ; i ++)
		{
			MonoInstance<TutorialsManager>.instance.firstSeason[i].SetActiveRecursively(false);
		}
		// Drops any hint handler that UpdateTutorials subscribed.
		mainController.OnBringInComplete = null;
		
	}

	public override void OnEnter()
	{
		base.OnEnter();
		GameDataList list = AppManager.instance.StoreManager.gameDataList;
		// game is cleared before SetInnings, so the saved innings only set matchInnings here; the
		// new game receives them through CreateGame.
		game = null;
		
		//获得局数
		SetInnings(AppManager.instance.StoreManager.settingData.gameInnings);

		// create game route
		if(ShellManager.instance.gameMatchType == EMatchType.QuickGame)
		{
			// 随机生成位置
			if( ( Random.Range( 0 , 2 ) == 0 ) || MonoInstance<TutorialsManager>.instance.bg.active)		// 玩家先攻
			{
				// While the tutorial background is up the user always gets r2; otherwise
				// Random.Range(0, 2) returns 0 or 1 as a coin flip.
				r2 = AppManager.instance.StoreManager.myTeamData.rosterData;
				r1 = AppManager.instance.StorageManager.GetQucikGameRoster();
			}
			else					// 玩家后攻
			{
				r1 = AppManager.instance.StoreManager.myTeamData.rosterData;
				r2 = AppManager.instance.StorageManager.GetQucikGameRoster();
			}
			game = AppManager.instance.GameManger.CreateGame(EMatchType.QuickGame,matchInnings,r1,r2);
			matchType.text = "Quick Game";
		}
		else if(ShellManager.instance.gameMatchType == EMatchType.LeagueGame)
		{
			MySeasonData season = AppManager.instance.StoreManager.myTeamData.seasonData;
			// finalNum 0 uses the regular-season home check and any other value uses the finals
			// check; in both cases the user's roster goes to r1 when at home.
			if(season.finalNum == 0)
			{
				if(season.IsHomeTeam())
				{
					r1 = AppManager.instance.StoreManager.myTeamData.rosterData;
					r2 = season.GetRosterData();
				}
				else
				{
					r2 = AppManager.instance.StoreManager.myTeamData.rosterData;
					r1 = season.GetRosterData();
				}
			}
			else if(season.IsHomeTeamInFinal())
			{
				r1 = AppManager.instance.StoreManager.myTeamData.rosterData;
				r2 = season.GetRosterData();
			}
			else
			{
				r2 = AppManager.instance.StoreManager.myTeamData.rosterData;
				r1 = season.GetRosterData();
			}
			game = AppManager.instance.GameManger.CreateGame(EMatchType.LeagueGame,matchInnings,r1,r2);
			matchType.text = "Season Game";
		}
		else if(ShellManager.instance.gameMatchType == EMatchType.CupGame)
		{
			MyCupData cup = AppManager.instance.StoreManager.myTeamData.cupData;
			if(Random.Range( 0 , 2 ) == 0 )		// if home team
			{
				r1 = AppManager.instance.StoreManager.myTeamData.rosterData;
				// The opponent is the cup roster for the current round, so roundNum must be a
				// valid index into cup.rosterData.
				r2 = cup.rosterData[cup.roundNum];
			}
			else
			{
				r2 = AppManager.instance.StoreManager.myTeamData.rosterData;
				r1 = cup.rosterData[cup.roundNum];
			}
			game = AppManager.instance.GameManger.CreateGame(EMatchType.CupGame,matchInnings,r1,r2);
			matchType.text = "Cup Game";
		}
		// UpdateItem reads game, so it runs after the match branches.
		UpdateItem();

		// Runs after UpdateItem because the heat-wrap hint checks spriteIce, which UpdateItem
		// shows or hides.
		UpdateTutorials();
	}

	private void UpdateTutorials()
	{
		MyTutorials tutorials = AppManager.instance.StoreManager.myTeamData.tutorialsData;
		// Only the first matching hint is subscribed: the main tutorial, then season play at
		// tutorial step 2 in a league game, then heat wrap for league or cup while the ice panel
		// is up.
		if(!tutorials.firstMain)
		{
			mainController.OnBringInComplete += MonoInstance<TutorialsManager>.instance.SetFirstMain;
		}
		else if(!tutorials.firstSeasonPlay 
			&& MonoInstance<TutorialsManager>.instance.id == 2
			&& ShellManager.instance.gameMatchType == EMatchType.LeagueGame)
		{
			mainController.OnBringInComplete += MonoInstance<TutorialsManager>.instance.SetSeason;
		}
		else if(!tutorials.firstHeatWrapReady 
			&& (ShellManager.instance.gameMatchType == EMatchType.LeagueGame ||         //season  
				ShellManager.instance.gameMatchType == EMatchType.CupGame)              //cup
			&& spriteIce.active == true)
		{
			mainController.OnBringInComplete += MonoInstance<TutorialsManager>.instance.SetHeatWrap;	
		}
	}
		
	private void SetIce()
	{
		int ownIce = AppManager.instance.StoreManager.myTeamData.iceWrapNum;
		if(ownIce == 0)
		{
			iceOwn.SetActiveRecursively(false);
			icePrice.SetActiveRecursively(true);
		}
		else
		{
			// With stock left the label shows "OWN:n" and the price is hidden; with none, the
			// price is shown instead.
			iceOwn.GetComponent<UILabel>().text = "OWN:" + ownIce;
			icePrice.SetActiveRecursively(false);
		}
	}

	private void SetAuto()
	{
		int num = AppManager.instance.StoreManager.myTeamData.autoPlayNum;
		if(num == 0)
		{
			autoOwn.SetActiveRecursively(false);
			autoPrice.SetActiveRecursively(true);
		}
		else
		{
			autoOwn.GetComponent<UILabel>().text = num.ToString();
			autoPrice.SetActiveRecursively(false);
		}
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public void PlayAciton() //Click button of play
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		GameDataList list = AppManager.instance.StoreManager.gameDataList;
		
		PitchingRotationData rotation = AppManager.instance.StoreManager.myTeamData.rotationData;
		
		// The rotation is given the starting pitcher of whichever side the user plays, along with
		// the matchup.
		if(game.IsCurrentUserVisitingTeam() == true)
		{
			rotation.Set(game.VisitingTeam.Pitcher,game.Matchup);
		}
		else
		{
			rotation.Set(game.HomeTeam.Pitcher,game.Matchup);
		}
		// Outside the tutorial the game is stored in gameDataList and read back under the match
		// type's name as ActiveGame; during the tutorial the unstored game object is used
		// directly.
		if(MonoInstance<TutorialsManager>.instance.bg.active == false)
		{
			list.Store(game);		
			AppManager.instance.ActiveGame = list.GetByID(ShellManager.instance.gameMatchType.ToString());	
		}
		else
		{
			AppManager.instance.ActiveGame = game;
		}
		
		// The chosen innings becomes the default for the next visit, which OnEnter reads through
		// SetInnings.
		AppManager.instance.StoreManager.settingData.gameInnings = (int)matchInnings;
		
		GlobeData.nextScene = 1;
		AppManager.instance.StoreManager.Save();
		Application.LoadLevel("loading");
	}

	public void AutoAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		MyTeamData data = AppManager.instance.StoreManager.myTeamData;
		bool canAuto = false;
		// Owned auto-plays are spent first, and gems only when none are left; with too few gems
		// nothing is spent and the purchase dialog opens instead.
		if(data.autoPlayNum > 0)
		{
			data.autoPlayNum --;
			canAuto = true;
		}
		else 
		{
			int price = AppManager.instance.StorageManager.SuppliesDataList.GetPrice1(1);
			if(data.gem >= price)
			{
				Platform.FlurryLogEvent(Flurry.Item,FlurryType.ItemPurchase,201);
				canAuto = true;
				data.gem -= price;
				ShellManager.instance.topMenu.Refresh();
			}
			else // tip
			{
				ShellManager.instance.ShowDialogPurchase( ECurrencyType.HARD );
			}
		}

		if(canAuto == true)
		{
			if(ShellManager.instance.gameMatchType == EMatchType.LeagueGame)
			{
				Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonAutoPlay,0);
			}
			else if(ShellManager.instance.gameMatchType == EMatchType.CupGame)
			{
				int type = data.cupDiffNum;
				int curNum = data.cupData.roundNum;
				// The cup event value packs difficulty and round, e.g. difficulty 2 in round 3
				// logs 23.
				Platform.FlurryLogEvent(Flurry.Cup, FlurryType.CupAutoPlay, type * 10 + curNum);
			}
			Platform.FlurryLogEvent(Flurry.Item,FlurryType.ItemUse,201);
			ShellManager.instance.ShowAutoLoading(ShowEndOfGame);
		}
		// Saves on every path, including when nothing was spent.
		AppManager.instance.StoreManager.Save();
	}
	
	public void ShowEndOfGame()
	{
		int score1,score2;
		// The win flag from AutoGame is inverted below when r1 is not the user, and the user's
		// scores are then taken from r2's side.
		bool isWin = AppManager.instance.AutoGame(r1, r2,out score1, out score2);
		int myScore, otherScore, myNewScore;
		int newScore1, newScore2, number1, number2;
		// Random.Range with ints excludes the upper bound, so each new score is 3 to 9 above its
		// base and number1 and number2 are 0 to 4.
		newScore1 = score1 + Random.Range(3,10);
		newScore2 = score2 + Random.Range(3,10);
		number1 = Random.Range(0,5);
		number2 = Random.Range(0,5);

		// If AutoGame returns true with score1 5 and score2 3 and the user is r2, the result is a
		// loss with myScore 3 and otherScore 5.
		if(r1.Name != GlobeData.UserName)
		{
			isWin = !isWin;
			myScore = score2;
			otherScore = score1;
			myNewScore = newScore2;
		}
		else {
			myScore = score1;
			otherScore = score2;
			myNewScore = newScore1;
		}
		
		string txt;
		if(isWin)
			txt = "You Win!";
		else
			txt = "You Lost!";

		AppManager.instance.StoreMatchupGameResult( ShellManager.instance.gameMatchType , isWin , true , myScore , otherScore , myNewScore);

		Achievements.UpdateUserAchievementDataAtEndOfGame(null,false);
		// The dialog always lists r1 first, whichever side the user is on.
		ShellManager.instance.ShowEndOfGame(txt,r1.Name,score1.ToString(),newScore1.ToString(),number1.ToString(),r2.Name,score2.ToString(),newScore2.ToString(),number2.ToString());
	}

	private void SetInnings(int type)
	{
		// The cast happens before the checks, so any value other than one, three or six shows "9
		// innings" while matchInnings keeps the cast value.
		matchInnings = (EMatchInnings)type;
		if(type == (int)EMatchInnings.one)
		{
			popupList.value = "1 innings";
		}
		else if(type == (int)EMatchInnings.three)
		{
			popupList.value = "3 innings";
		}
		else if(type == (int)EMatchInnings.six)
		{
			popupList.value = "6 innings";
		}
		else 
		{
			popupList.value = "9 innings";
		}
		labelInning.text = popupList.value;
		// game is still null during OnEnter; later calls from InningChange update the existing
		// game.
		if(game != null)
		{
			game.MatchInnings = matchInnings;
		}
	}

	//局数变化
	public void InningChange()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		// Maps the popup text back to the enum; any text other than the first three counts as
		// nine.
		if(popupList.value == "1 innings")
		{
			SetInnings( (int)EMatchInnings.one);
		}
		else if(popupList.value == "3 innings")
		{
			SetInnings((int)EMatchInnings.three);
		}
		else if(popupList.value == "6 innings")
		{
			SetInnings((int)EMatchInnings.six);
		}
		else
		{
			SetInnings((int)EMatchInnings.nine);
		}
	}

	//使用冰袋
	public void UseIceWeap()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		MyTeamData data = AppManager.instance.StoreManager.myTeamData;
		bool canUse = false;
		
		// Uses the same stock-then-gems rule as AutoAction, with supplies price index 2; UseIce is
		// called in both paying branches.
		if(data.iceWrapNum > 0)
		{
			data.iceWrapNum --;
			canUse = true;
			data.rotationData.UseIce(aceNum,ShellManager.instance.gameMatchType);
		}
		else 
		{
			int price = AppManager.instance.StorageManager.SuppliesDataList.GetPrice1(2);
			if(data.gem >= price)
			{
				Platform.FlurryLogEvent(Flurry.Item,FlurryType.ItemPurchase,202);
				canUse = true;
				data.gem -= price;
				data.rotationData.UseIce(aceNum,ShellManager.instance.gameMatchType);
				ShellManager.instance.topMenu.Refresh();
			}
			else // tip
			{
				ShellManager.instance.ShowDialogPurchase( ECurrencyType.HARD );
			}
		}
		
		if(canUse == true)
		{
			Platform.FlurryLogEvent(Flurry.Item,FlurryType.ItemUse,202);
			// The user's side, found by the home team's user name, gets SP1 as its pitcher along
			// with that pitcher's vitality, so the refresh below shows the swap.
			if(game.HomeTeam.UserName == GlobeData.UserName)
			{
				game.HomeTeam.Pitcher = game.HomeTeam.RosterData.SP1;
				game.HomeTeam.CurrentPitcherVitality = AppManager.instance.GetVitality(game.HomeTeam.Pitcher);
			}
			else
			{
				game.VisitingTeam.Pitcher = game.VisitingTeam.RosterData.SP1;
				game.VisitingTeam.CurrentPitcherVitality = AppManager.instance.GetVitality(game.VisitingTeam.Pitcher);
			}
		}
		// Runs even when nothing was used, redrawing both panels.
		UpdateItem();
	}

	private void UpdateItem()
	{
		PlayerData visitPitcher = AppManager.instance.StorageManager.PitcherDataList.getByID(game.VisitingTeam.Pitcher);
		PlayerData homePitcher = AppManager.instance.StorageManager.PitcherDataList.getByID(game.HomeTeam.Pitcher);

		visitName.text = game.VisitingTeam.UserName;
		visitBat.text = ((int)game.VisitingTeam.RosterData.GetAvgBat()).ToString();
		visitPitch.text = ((int)game.VisitingTeam.RosterData.GetAvgPitch()).ToString();
		homeName.text = game.HomeTeam.UserName;
		homeBat.text = ((int)game.HomeTeam.RosterData.GetAvgBat()).ToString();
		homePitch.text = ((int)game.HomeTeam.RosterData.GetAvgPitch()).ToString();

		
		labelArm1.text = visitPitcher.ArmRating.ToString();
		labelCtl1.text = visitPitcher.ControlRating.ToString();
		labelStf1.text = visitPitcher.StuffRating.ToString();

		labelArm2.text = homePitcher.ArmRating.ToString();
		labelCtl2.text = homePitcher.ControlRating.ToString();
		labelStf2.text = homePitcher.StuffRating.ToString();
		
		int artId1 = game.VisitingTeam.RosterData.ArtId;
		int artId2 = game.HomeTeam.RosterData.ArtId;
		
		name1.text = visitPitcher.PlayerName;
		Utils.SetPlayerBg(playerBg1,visitPitcher.OverallRating);
		Utils.SetStar(stars1,visitPitcher.OverallRating);
		photo1.mainTexture = Resources.Load("Player/" + visitPitcher.Photo) as Texture;
		team1.mainTexture = Resources.Load ("Logo/logo" + artId1) as Texture;
		
		name2.text = homePitcher.PlayerName;
		Utils.SetPlayerBg(playerBg2,homePitcher.OverallRating);
		Utils.SetStar(stars2,homePitcher.OverallRating);
		photo2.mainTexture = Resources.Load("Player/" + homePitcher.Photo) as Texture;
		team2.mainTexture = Resources.Load ("Logo/logo" + artId2) as Texture;
		
		//ace pitcher
		aceNum = -1;
		if(r1.Name == GlobeData.UserName)
		{
			if(homePitcher.ID != r1.SP1)
				aceNum = r1.SP1;
		}
		else if(visitPitcher.ID != r2.SP1)
		{
			aceNum = r2.SP1;
		}
				
		if(aceNum != -1)
		{
			PlayerData acePitch = AppManager.instance.StorageManager.PitcherDataList.getByID(aceNum);
			name3.text = acePitch.PlayerName;
			Utils.SetPlayerBg(playerBg3,acePitch.OverallRating);
			Utils.SetStar(stars3,acePitch.OverallRating);
			photo3.mainTexture = Resources.Load("Player/" + acePitch.Photo) as Texture;
			spriteIce.SetActiveRecursively(true);
			SetIce();
		}
		else
		{
			spriteIce.SetActiveRecursively(false);
		}
		
		SetAuto();
	
		// The player icon sits at y -46 while the ice panel is visible and moves down to y -86
		// when it is hidden.
		if(spriteIce.active)
		{
			playerIcon.transform.localPosition = new Vector3(0,-46.0f,0);
		}
		else
		{
			playerIcon.transform.localPosition = new Vector3(0,-86.0f,0);
		}
		// Saves after every refresh, which also commits any counts or gems changed by UseIceWeap.
		AppManager.instance.StoreManager.Save();
	}
}
