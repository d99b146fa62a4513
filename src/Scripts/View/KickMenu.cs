/*
 * Builds the mode-select screen. On entering, it chooses start or resume controls for quick game,
 * season, cup and challenge from saved data, sets the lock overlays from the unlock flags, and
 * queues at most one tutorial handler to run when the screen finishes bringing in. The cup tile
 * shows a prize drawn from the current difficulty's reward pack that expires after a stored
 * interval. The expiry is checked each frame while the countdown label is visible, and the prize
 * is redrawn and saved once it passes. The action methods route taps to ShellManager, and the
 * entry fee is charged only when a new cup starts.
 */
using UnityEngine;

public class KickMenu : ShellMenu 
{
	public GameObject startGame;
	public GameObject resumeGame;
	public UILabel labelScore;
	
	public GameObject startSeason;
	public GameObject resumeSeason;
	public UILabel seasonYear;
	public UILabel seasonGameNum;
	
	public GameObject startCup;
	public GameObject resumeCup;
	public UILabel cupRound;
	public UILabel cupPrice;
	public RewardItem reward;
	public UILabel labelRewardTime;
	
	public GameObject lockBatter;
	public GameObject lockSeason;
	public GameObject lockCup;
 	
	public GameObject startChallenge;
	public UILabel labelRecord;
	
	public override void Init ()
	{
		base.Init ();
	}
	/// <summary>
	/// While the tutorial background is visible, a tap always goes through QuickGamePressed, even
	/// when a saved quick game exists. Otherwise a saved game becomes the active game and the
	/// loading scene is loaded.
	/// </summary>
	public void QuickGameAction()
	{
		GameDataList list = AppManager.instance.StoreManager.gameDataList;
		GameData data = list.GetByID("QuickGame");
		if(MonoInstance<TutorialsManager>.instance.bg.active)
		{
			ShellManager.instance.QuickGamePressed();
			return ;
		}
		if(data != null)
		{
			AppManager.instance.ActiveGame = data;
			GlobeData.nextScene =  1;
			Application.LoadLevel("loading");
		}
		
		else {
			ShellManager.instance.QuickGamePressed();
		}
	}
	
	public void RestartAction()
	{
		// Restarting asks for confirmation first, and QuickGamePressed runs only on confirm.
		ShellManager.instance.ShowDialogRequest(RequestType.Restart,ShellManager.instance.QuickGamePressed ,null);
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
		MonoInstance<TutorialsManager>.instance.ExitKick();
		// UpdateTutorials combines a handler onto OnBringInComplete on every entry. Clearing it
		// here stops handlers from earlier visits from piling up and firing again.
		mainController.OnBringInComplete = null;
	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		UpdateItem();
		if(AppManager.instance.StoreManager.myTeamData.unlockSeason)
		{
			lockSeason.gameObject.SetActiveRecursively(false);
		}
		
		else {
			lockSeason.gameObject.SetActiveRecursively(true);
		}
		
		if(AppManager.instance.StoreManager.myTeamData.unlockCup)
		{
			lockCup.gameObject.SetActiveRecursively(false);
		}
		
		else {
			lockCup.gameObject.SetActiveRecursively(true);
		} 
		
		if(AppManager.instance.StoreManager.myTeamData.unlockBatterChallenge)
		{
			lockBatter.gameObject.SetActiveRecursively(false);
		}
		
		else {
			lockBatter.gameObject.SetActiveRecursively(true);
		}
		
		UpdateTutorials();
	}
	
	/// <summary>
	/// The checks run in priority order: first-main, season, cup, then challenge. Each one returns
	/// after adding its handler, so one entry adds at most one handler. The later steps also
	/// require their mode to be unlocked.
	/// </summary>
	void UpdateTutorials()
	{
		MyTeamData team = AppManager.instance.StoreManager.myTeamData;
		if(!team.tutorialsData.firstMain)
		{
			mainController.OnBringInComplete  = 
				(System.Action<ControlStateController>)System.Delegate.Combine(
					mainController.OnBringInComplete,new System.Action<ControlStateController>(MonoInstance<TutorialsManager>.instance.SetFirstMain));
			return ;
		}
		
		if(!team.tutorialsData.firstSeasonKick && team.unlockSeason)
		{
			mainController.OnBringInComplete  = 
				(System.Action<ControlStateController>)System.Delegate.Combine(
					mainController.OnBringInComplete,new System.Action<ControlStateController>(MonoInstance<TutorialsManager>.instance.SetSeasonKick));
			return ;
		}
		
		if(!team.tutorialsData.firstCupKick && team.unlockCup)
		{
			mainController.OnBringInComplete  = 
				(System.Action<ControlStateController>)System.Delegate.Combine(
					mainController.OnBringInComplete,new System.Action<ControlStateController>(MonoInstance<TutorialsManager>.instance.SetCupKick));
			return ;
		}
		
		if(!team.tutorialsData.firstChallengeKick && team.unlockBatterChallenge)
		{
			mainController.OnBringInComplete  = 
				(System.Action<ControlStateController>)System.Delegate.Combine(
					mainController.OnBringInComplete,new System.Action<ControlStateController>(MonoInstance<TutorialsManager>.instance.SetChallengeKick));
		}
	}
	
	void UpdateItem()
	{
		GameDataList list = AppManager.instance.StoreManager.gameDataList;
		GameData data = list.GetByID("QuickGame"); 
		
		if(data == null)
		{
			startGame.SetActiveRecursively(true);
			resumeGame.SetActiveRecursively(false);
		}
		
		else {
			// The score label reads visiting name, coloured visiting:home score, then home name.
			labelScore.text = data.VisitingTeam.UserName + " [dfff2c]" + data.Scoreboard.VisitingTeamScore + ":" + 
			data.Scoreboard.HomeTeamScore + "[-] " + data.HomeTeam.UserName;
			startGame.SetActiveRecursively(false);
			resumeGame.SetActiveRecursively(true);
		}
		
		MySeasonData season = AppManager.instance.StoreManager.myTeamData.seasonData;
		
		if(season == null)
		{
			startSeason.SetActiveRecursively(true);
			resumeSeason.SetActiveRecursively(false);
		}
		
		else {
			seasonYear.text = AppManager.instance.StoreManager.myTeamData.seasonYears + " Season";
			// A finalNum of 0 shows the ordinal game number with a total of 30 games for REGULAR
			// seasons and 8 otherwise, for example "(3/30)". Any other finalNum shows PlayOffs.
			if(season.finalNum == 0)
			{
				int num;
				if(season.type == SeasonType.REGULAR)
				{
					num = 30;
				}
				
				else {
					num = 8;
				}
				seasonGameNum.text = Utils.Ordinalize(season.gameNum) + " Game(" + season.gameNum + "/" + num +")";
			}
			
			else {
				seasonGameNum.text = "PlayOffs";
			}
			startSeason.SetActiveRecursively(false);
			resumeSeason.SetActiveRecursively(true);
		}
		
		MyCupData cup = AppManager.instance.StoreManager.myTeamData.cupData;
		int diff = AppManager.instance.StoreManager.myTeamData.cupDiffNum;
		
		if(cup == null)
		{
			// With no cup running, the first visit draws a prize and sets its expiry; later visits
			// only check whether it has expired. The entry fee for the current difficulty is
			// shown.
			if(AppManager.instance.StoreManager.myTeamData.cupReward == null)
			{
				int packId = AppManager.instance.StorageManager.TournamentDataList.GetRewardPack(diff);
				AppManager.instance.StoreManager.myTeamData.cupReward = AppManager.instance.StorageManager.RewardsPackDataList.GetReward(packId);
				AppManager.instance.StoreManager.myTeamData.cupUpdateTime = System.DateTime.Now.Ticks + GlobeData.hourTime;
				AppManager.instance.StoreManager.Save();
			}
			
			else {
				JudgeRewardTime();
			}
			UpdateReward();
			cupPrice.text = AppManager.instance.StorageManager.TournamentDataList.GetEntryFeeNum(diff).ToString();
			startCup.SetActiveRecursively(true);
			resumeCup.SetActiveRecursively(false);
		}
		
		else { 
			UpdateReward();
			// Hiding the countdown during a cup also stops Update from checking expiry, so the
			// prize stays fixed until the cup ends.
			labelRewardTime.gameObject.SetActiveRecursively(false);
			cupRound.text = Utils.GetCupRound(cup.roundNum);
			startCup.SetActiveRecursively(false);
			cupPrice.gameObject.SetActiveRecursively(false);
			resumeCup.SetActiveRecursively(true);
		}
		
		// A record of 0 is treated as no challenge played.
		if(AppManager.instance.StoreManager.myTeamData.ChallengeRecrod == 0)
		{
			startChallenge.SetActiveRecursively(true);
			labelRecord.gameObject.SetActiveRecursively(false);
		}
		
		else {
			startChallenge.SetActiveRecursively(false);
			labelRecord.text = "Record: [e9fe00]" + AppManager.instance.StoreManager.myTeamData.ChallengeRecrod + "[-]";
		}
	}
	
	/// <summary>
	/// Uses the same slot rule as the cup menu: shoes give id%10-1, gloves add 3, chips use slot 8
	/// and anything else uses slot 7.
	/// </summary>
	void UpdateReward()
	{
		RewardData re = AppManager.instance.StoreManager.myTeamData.cupReward;
		int dataId;
		
		if(re.type == (int)RewardType.SHOES)
		{
			dataId = re.id%10 -1;
		}
		
		else if(re.type == (int)RewardType.GLOVE)
		{
			dataId = re.id%10 -1 + 3;
		}
		
		else if(re.type == (int)RewardType.CHIP)
		{
			dataId = 8;
		}
		
		else {
			dataId = 7;
		}
		
		for(int i = 0; i < 9; i++)
		{
			if(i != dataId)
			{
				reward.obj[i].SetActiveRecursively(false);
			}
		}
		
		reward.obj[dataId].SetActiveRecursively(true);
		reward.labelNum.text = "X"+ re.num;
	}
	
	public void SeasonAction()
	{
		MySeasonData season = AppManager.instance.StoreManager.myTeamData.seasonData;
		if(season == null)
		{
			ShellManager.instance.NewSeasonPressed();
		}
		
		else {
			ShellManager.instance.SeasonPressed();
		}
	}
	
	void Update()
	{
		if(labelRewardTime.gameObject.active)
		{
			JudgeRewardTime();
			// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds; for example,
			// 18,000,000,000 ticks left gives 1800. JudgeRewardTime runs first, so an expired
			// prize is replaced before the new remaining time is read.
			int num = (int)((AppManager.instance.StoreManager.myTeamData.cupUpdateTime -System.DateTime.Now.Ticks) / 10000000L);
			labelRewardTime.text = Utils.getSpeTime(num);
		}
	}
	
	/// <summary>
	/// Once the current time passes the expiry, a new prize is drawn from the current difficulty's
	/// pack, the expiry moves one interval ahead from now, and the data is saved and redrawn.
	/// </summary>
	void JudgeRewardTime()
	{
		if(System.DateTime.Now.Ticks > AppManager.instance.StoreManager.myTeamData.cupUpdateTime)
		{
			int diff = AppManager.instance.StoreManager.myTeamData.cupDiffNum;
			int packId = AppManager.instance.StorageManager.TournamentDataList.GetRewardPack(diff);
			AppManager.instance.StoreManager.myTeamData.cupReward = AppManager.instance.StorageManager.RewardsPackDataList.GetReward(packId);
			AppManager.instance.StoreManager.myTeamData.cupUpdateTime = System.DateTime.Now.Ticks + GlobeData.hourTime;
			AppManager.instance.StoreManager.Save();
			UpdateReward();
		}
	}
	
	/// <summary>
	/// Starting a new cup deducts the entry fee, saves, and refreshes the top bar before switching
	/// screens. If money is short, the soft-currency purchase dialog opens instead. A cup already
	/// in progress resumes without a charge.
	/// </summary>
	public void CupAction()
	{
		MyCupData cup = AppManager.instance.StoreManager.myTeamData.cupData;
		if(cup == null)
		{
			int diff = AppManager.instance.StoreManager.myTeamData.cupDiffNum;
			int num = AppManager.instance.StorageManager.TournamentDataList.GetEntryFeeNum(diff);
			if(AppManager.instance.StoreManager.myTeamData.money >= num)
			{
				AppManager.instance.StoreManager.myTeamData.money -= num;
				AppManager.instance.StoreManager.Save();
				ShellManager.instance.topMenu.Refresh();
				ShellManager.instance.CupPressed();
            }
			
			else {
				ShellManager.instance.ShowDialogPurchase(ECurrencyType.SOFT);
			}
		}
		
		else {
			ShellManager.instance.CupPressed();
		}
	}
}
