/*
 * Drives the main-menu scene's navigation. It keeps one active ShellMenu along with its header and
 * sub-header, a sliding secondary menu, and the popup dialogs spawned from prefabs. On start it
 * picks the first menu from the stored match result, the level-up state or GlobeData.nextMenu,
 * then initialises every other menu and hides it. Button handlers pass through the shared
 * ProposeClick time gate before calling SetActiveMenu, which swaps menu, header and sub-header and
 * shows or hides the platform feature view depending on whether a buy menu was entered or left.
 * Each Show method instantiates a dialog prefab, parents it under popupsRoot and calls the dialog
 * component's setup and Show.
 */
using UnityEngine;

public class ShellManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first ShellManager to run Awake; any later copy destroys its own GameObject.
	/// </summary>
	public static ShellManager instance;
	
	// dialogs
	public GameObject dialogRate;
	public GameObject dialogDailyBonus;
	public GameObject dialogExitGame;
	public GameObject dialogMonthSale;
	public GameObject dialogWeekSale;
	public GameObject dialogDailyTask;
	public GameObject dialogRequest;
	public GameObject dialogRules;
	public GameObject dialogFieldLevel;
	public GameObject dialogNewSeason;
	public GameObject dialogSetting;
	public GameObject dialogField;
	public GameObject dialogGetLevelUp;
	public GameObject dialogSwapPlayer;
	public GameObject dialogGetPlayer;
	public GameObject dialogPlayerInfo;
	public GameObject dialogPurchase;
	public GameObject dialogDraftSpin;
	public GameObject dialogTeamManager;
	public GameObject dialogSeasonRank;
	public GameObject dialogEndOfGame;
	public GameObject dialogAutoLoading;
	public GameObject dialogVideoReward;
	public GameObject dialogLose;
	
	public ShellMenu levelUpMenu;
	public ShellMenu rewardMenu;
	public ShellMenu newSeasonMenu;
	public ShellMenu resultMenu;
	public ShellMenu topMenu;
	public ShellMenu sideMenu;
	public ShellMenu kickMenu;
	public ShellMenu mainMenu;
	public ShellMenu readyMenu;
	public ShellMenu cupMenu;
	public ShellMenu seasonMenu;
	public ShellMenu teamBatterMenu;
	public ShellMenu teamPitcherMenu;
	public ShellMenu teamUpgradeMenu;
	public ShellMenu teamUniformMenu;
	public ShellMenu storeFreeAgentsMenu;
	public ShellMenu storeDraftMenu;
	public ShellMenu storeBoostsMenu;
	public ShellMenu storeUpgradeMenu;
	public ShellMenu storeUniformMenu;
	public ShellMenu statsAchievement;
	public ShellMenu statsTeams;
	public ShellMenu statsBatters;
	public ShellMenu statsPitchers;

    /// <summary>
    /// The menu currently shown. It stays null until InitActiveMenu assigns it, and SetActiveMenu
    /// replaces it.
    /// </summary>
    public ShellMenu activeMenu = null;
    public ShellHeader activeHeader = null;
    public ShellHeader activeSubHeader = null;
    /// <summary>
    /// Tracks whether slidingController is currently brought in. Every path that dismisses or
    /// brings in the slider also updates this flag, so ToggleSecondaryMenu knows which way to go.
    /// </summary>
    public bool SecondaryMenuOn = false;
    public ControlStateController slidingController;

	/// <summary>
	/// -1 marks "no click accepted yet", so ProposeClick always lets the first click through.
	/// </summary>
	private float lastClickTime = -1.0f;
	/// <summary>
	/// Minimum seconds between accepted clicks, measured in real time since startup, so it is
	/// unaffected by Time.timeScale.
	/// </summary>
	public float MinumumClickDelay = 1.0f;
	private Collider lastClickCollider;
    
	/// <summary>
	/// Set by the three ready handlers. BackPressed reads it to pick the menu to return to, and
	/// ShowEndOfGame reads it to pick the dialog's close callback.
	/// </summary>
	public EMatchType gameMatchType;
	
	public Transform popupsRoot;
    /// <summary>
    /// Every menu that MenuInit initialises. Under Excellent quality the positions 4, 8 to 11 and
    /// 14 to 17 are skipped, so the order of entries in the inspector matters.
    /// </summary>
    public ShellMenu[] allMenu;
    
    public bool isBat;
    public bool isRate;
    public SeasonType seasonType;
    public bool nextHide;
    
	/// <summary>
	/// Keeps only the first instance. DestroyImmediate removes a duplicate at once, before its
	/// Start could run Init a second time.
	/// </summary>
	void Awake () {
		if (instance == null)
		{	
			instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	/// <summary>
	/// Init must run before ShowFeatureView, because ShowFeatureView tests activeMenu, and
	/// InitActiveMenu is what sets it.
	/// </summary>
	void Start()
	{
		Init();
        if(!GlobeData.isFirst){
            ShowFeatureView();
        }
        AppManager.instance.isTutorials = false;
	}
    
    /// <summary>
    /// Calls Platform.ShowFeatureView except in three cases, checked in order: the level-up menu is
    /// showing at level 1, the firstMain tutorial flag is still false, or isRate is set.
    /// </summary>
    void ShowFeatureView()
    {
        if(activeMenu == levelUpMenu && AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.levelNum == 1)
        {
            
        }else if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstMain)
        {
            
        }else if(isRate)
        {
            
        }else
        {
            Platform.ShowFeatureView();
        }
    }
    
	/// <summary>
	/// Polls each frame only while GlobeData.isFirst holds. Clearing the flag as soon as the time
	/// left reaches zero makes the block run once: it hides the fake loading, shows the small
	/// full-screen view and the feature view, and cancels notifications.
	/// </summary>
	void Update()
	{
        if(GlobeData.isFirst)
        {
            if(Platform.GetTimeLeft () <= 0)
            {
                GlobeData.isFirst = false;
                Platform.HideFakeLoading();
                Platform.ShowFullScreenSmall();
                ShowFeatureView();
                Platform.cancleAllNotification();
            }
        }
	}
    
	/// <summary>
	/// Chooses the first menu by priority. A stored match result wins, then a pending level-up, and
	/// otherwise GlobeData.nextMenu values 0 to 3 select main, kick, season or cup. Any other value
	/// leaves activeMenu as it was.
	/// </summary>
	void InitActiveMenu()
	{
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BgmMenu);
		// Result and level-up screens are full menus, so the sliding secondary menu is closed at
		// once without animation before they are chosen.
		if(AppManager.instance.StoreManager.myTeamData.matchResult != null)
		{
            SecondaryMenuOn = false;
            slidingController.DismissImmediate();
			activeMenu = resultMenu;
		}else if(AppManager.instance.ShouldLevelUp())
		{
            SecondaryMenuOn = false;
            slidingController.DismissImmediate();
			activeMenu = levelUpMenu;
		}else
		{
            // Only on the first menu load after a game. isGame is cleared so the lose dialog is
            // not offered again. A recorded loss always shows it; otherwise Random.Range(0, 10)
            // returns one of 0 to 9, and 0, 1 or 2 pass, so it appears 3 times in 10.
            if(AppManager.instance.isGame)
            {
                AppManager.instance.isGame = false;
                if(AppManager.instance.isLose)
                {
                    AppManager.instance.isLose = false;
                    ShowDialogLose();
                }else if(Random.Range(0, 10) < 3)
                {
                    ShowDialogLose();
                }
            }
            // The main menu keeps the secondary slider in whatever state it was. The other three
            // targets close it first.
            if(GlobeData.nextMenu == 0)
            {
                activeMenu = mainMenu;
            }else if(GlobeData.nextMenu == 1)
            {
                SecondaryMenuOn = false;
                slidingController.DismissImmediate();
                activeMenu = kickMenu;
            }else if(GlobeData.nextMenu == 2)
            {
                SecondaryMenuOn = false;
                slidingController.DismissImmediate();
                activeMenu = seasonMenu;
            }else if(GlobeData.nextMenu == 3)
            {
                SecondaryMenuOn = false;
                slidingController.DismissImmediate();
                activeMenu = cupMenu;
            }
		}
        // Reset so the next scene load falls back to the main menu unless something sets nextMenu
        // again.
        GlobeData.nextMenu = 0;
	}
    
	/// <summary>
	/// InitActiveMenu runs before MenuInit so that MenuInit can skip the active menu. It is then
	/// shown animated if it is the level-up menu and instantly otherwise.
	/// </summary>
	void Init()
	{
		InitActiveMenu();
		
		MenuInit();
		
        if(activeMenu == levelUpMenu)
        {
            activeMenu.Controller.BringIn();
            activeMenu.OnEnter();
        }else
        {
            activeMenu.Controller.BringInImmediate();
        	activeMenu.OnEnter();
        }
	}
  
    /// <summary>
    /// Initialises and hides every menu in allMenu except the active one. Under Excellent quality,
    /// index 4 and the ranges 8 to 11 and 14 to 17 are skipped, so those menus never get Init here.
    /// </summary>
    void MenuInit()
    {
        for(int i = 0; i < allMenu.Length; i++)
        {
            if(QualityManager.CurrentQuality == QualityManager.Quality.Excellent)
            {
                if(i == 4)
                    continue;
                
                if(i <= 11 && i >= 8)
                    continue;
                    
                if(i <= 17 && i >= 14)
                    continue;
                    
            }
            if(activeMenu != allMenu[i])
                InitMenu(allMenu[i]);
        }
    }
    /// <summary>
    /// Brings the menu in instantly so its objects are active while Init runs, then dismisses it
    /// instantly. A null menu is ignored. A menu without a Controller still gets Init, but nothing
    /// is shown or hidden.
    /// </summary>
    private void InitMenu(ShellMenu menu)
    {
    	if(menu != null)
    	{
            if(menu.Controller != null)
            {
	    		menu.Controller.BringInImmediate();
            }
	    	menu.Init();
            if(menu.Controller != null)
            {
	            menu.Controller.DismissImmediate();
            }
    	}
    }
	
	/// <summary>
	/// Switches from the current menu to newActive, running OnExit before OnEnter. A null newActive
	/// does nothing. With dontSlide true the old menu is dismissed and the new one brought in with
	/// animation. With dontSlide false both happen immediately and the secondary menu is toggled at
	/// the end. Every caller in this class passes true.
	/// </summary>
	public void SetActiveMenu(ShellMenu newActive, bool dontSlide = false)
	{
        // Captured before activeMenu changes, so the feature-view decision below can compare
        // buy-menu state before and after.
        bool tempBuyMenu = IsBuyMenu();
        
		if(newActive != null)
		{
			if(activeMenu != null)
			{
				activeMenu.OnExit();
                if(activeMenu.Controller != null)
                {
                    if(dontSlide)
                        activeMenu.Controller.Dismiss ();
                    else
                        activeMenu.Controller.DismissImmediate ();
                }
			}
		
			activeMenu = newActive;

            bool tempBuyMenu1_ = IsBuyMenu();
            // Entering a buy menu hides the feature view, and leaving one shows it. Moving between
            // two non-buy menus shows it again, and moving between two buy menus leaves it alone.
            // For example, going from storeBoostsMenu to mainMenu gives true then false, so
            // ShowFeatureView runs.
            if(tempBuyMenu != tempBuyMenu1_)
            {
                if(tempBuyMenu1_)
                    Platform.HideFeatureView();
                else
                    ShowFeatureView();
            }else if(!tempBuyMenu1_)
            {
                ShowFeatureView();
            }
			if(activeMenu != null)
			{
                if(activeMenu.Controller != null)
                {
                    if(dontSlide)
    					activeMenu.Controller.BringIn();
                    else
                        activeMenu.Controller.BringInImmediate ();
                }
				activeMenu.OnEnter();
			}           
		
			// Headers are swapped only when the new menu uses a different one, so menus that share
			// a header keep it on screen without an exit and enter.
			if(activeHeader != activeMenu.header)
			{
				if(activeHeader != null)
				{
					activeHeader.OnExit();
					if(activeHeader.Controller != null)
						activeHeader.Controller.Dismiss ();
				}
			
				activeHeader = activeMenu.header;
            
				if(activeHeader != null)
				{
					activeHeader.OnEnter();
					if(activeHeader.Controller != null)
						activeHeader.Controller.BringIn ();
				}
			}
		
			if(activeSubHeader != activeMenu.subHeader)
			{
				if(activeSubHeader != null)
				{
					activeSubHeader.OnExit();
					if(activeSubHeader.Controller != null)
						activeSubHeader.Controller.Dismiss ();
				}
			
				activeSubHeader = activeMenu.subHeader;
            
				if(activeSubHeader != null)
				{
					activeSubHeader.OnEnter();
					if(activeSubHeader.Controller != null)
						activeSubHeader.Controller.BringIn();
				}
			}
		
			// The tab index is set even when the header did not change, so moving between menus
			// under one header still moves the highlighted tab.
			if(activeHeader != null)
			{
				activeHeader.SetActiveTabIndex(activeMenu.headerIndex);
			}
		
			if(activeSubHeader != null)
			{
				activeSubHeader.SetActiveTabIndex(activeMenu.subHeaderIndex);
			}
		
            if(!dontSlide)
			    ToggleSecondaryMenu();
		}
	} 
    /// <summary>
    /// Flips the sliding secondary menu and SecondaryMenuOn together, and moves the tutorial
    /// pointer hands along with it. Callers that need the slider closed without touching the hands
    /// call slidingController.Dismiss directly and clear the flag instead.
    /// </summary>
    public void ToggleSecondaryMenu()
    {
        if(SecondaryMenuOn)
        {
            // When closing while the draft or stats hand is showing, the pointer moves back to the
            // menu hand, which prompts the player to reopen the slider.
            if(MonoInstance<TutorialsManager>.instance.handDraft.active || 
            	MonoInstance<TutorialsManager>.instance.handStats.active)
            {
            	MonoInstance<TutorialsManager>.instance.handMenu.SetActiveRecursively(true);
            	MonoInstance<TutorialsManager>.instance.handDraft.SetActiveRecursively(false);
            	MonoInstance<TutorialsManager>.instance.handStats.SetActiveRecursively(false);
            }
            slidingController.Dismiss();
            SecondaryMenuOn = false;
        }else
        {
            // When opening while the menu hand is showing, the menu hand is replaced by the draft
            // hand if the firstDraftMain tutorial is pending and draftNum[1] is non-zero.
            // Otherwise it is replaced by the stats hand if firstStatsMain is pending. The stats
            // check reads handDraft.active after the draft line, which is why the two hands never
            // both turn on.
            if(MonoInstance<TutorialsManager>.instance.handMenu.active)
            {
                MonoInstance<TutorialsManager>.instance.handMenu.SetActiveRecursively(false);
                if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDraftMain && 
                	AppManager.instance.StoreManager.myTeamData.draftNum[1] != 0)
                {
                    MonoInstance<TutorialsManager>.instance.handDraft.SetActiveRecursively(true);
                }
                if(!MonoInstance<TutorialsManager>.instance.handDraft.active &&  !AppManager.instance.StoreManager.myTeamData.tutorialsData.firstStatsMain)
                {
                    MonoInstance<TutorialsManager>.instance.handStats.SetActiveRecursively(true);
                }
            }
            slidingController.BringIn();
            SecondaryMenuOn = true;
        }
    }
    
	/// <summary>
	/// Toggles the slider with no menu change. Like every handler here it passes a null collider to
	/// ProposeClick, so only the time delay gates it.
	/// </summary>
	public void MenuPressed()
	{
		if(ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			ToggleSecondaryMenu();
		}
	}
	
	public void KickPressed()
	{
		// The slider is closed only if open before switching. SetActiveMenu with true does not
		// toggle it again.
		if(kickMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            if(SecondaryMenuOn)
				ToggleSecondaryMenu();
			
            SetActiveMenu(kickMenu, true);
		}
	}
    
    
	public void TeamPressd()
	{
        // Under Excellent quality the team screens are refused with a platform notice, and no
        // click is consumed.
        if(QualityManager.CurrentQuality == QualityManager.Quality.Excellent)
        {
            Platform.showNotSupport();
            return;
        }
		if(teamBatterMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			// Toggles without checking SecondaryMenuOn, so a closed slider opens and an open one
			// closes.
			ToggleSecondaryMenu();
			SetActiveMenu(teamBatterMenu, true);
			
		}
	}
  	
	public void TeamPitcherPressed()
	{
		if(teamPitcherMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(teamPitcherMenu, true);
		}
	}
    public void TeamUpgradePressed()
    {
        if(teamUpgradeMenu != activeMenu && ProposeClick(null))
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            SetActiveMenu(teamUpgradeMenu, true);
        }
    }
	public void TeamBatterPressed()
	{
		if(teamBatterMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(teamBatterMenu, true);
		}
	}
    public void TeamUniformPressed()
    {
        if(teamUniformMenu != activeMenu && ProposeClick(null))
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            SetActiveMenu(teamUniformMenu, true);
        }
    }
    
    public void StoreUpgradePressed()
    {
        if(storeUpgradeMenu != activeMenu && ProposeClick(null))
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            SetActiveMenu(storeUpgradeMenu, true);
        }
    }
    
    
    public void StoreUniformPressed()
    {
        if(storeUniformMenu != activeMenu && ProposeClick(null))
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            SetActiveMenu(storeUniformMenu, true);
        }
    }
    /// <summary>
    /// Opens the same storeUniformMenu as StoreUniformPressed and also sets isBat, which this class
    /// only ever sets to true.
    /// </summary>
    public void StoreBatPressed()
    {
        if(storeUniformMenu != activeMenu && ProposeClick(null))
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            isBat = true;
            SetActiveMenu(storeUniformMenu, true);
        }
    }
    /// <summary>
    /// Same target as StoreDraftPressed, but first closes the slider if open. StoreDraftPressed is
    /// for switching while already inside the store and leaves the slider alone.
    /// </summary>
    public void DraftPressed()
	{
		if(storeDraftMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            if(SecondaryMenuOn)
				ToggleSecondaryMenu();
            
			SetActiveMenu(storeDraftMenu, true);
            
		}
	}
    public void StoreDraftPressed()
    {
        if(storeDraftMenu != activeMenu && ProposeClick(null))
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            SetActiveMenu(storeDraftMenu, true);
        }
    }
	public void StoreFreeAgentsPressed()
	{
		if(storeFreeAgentsMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(storeFreeAgentsMenu, true);
		}
	}
	public void StoreBoostsPressed()
	{
		if(storeBoostsMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(storeBoostsMenu, true);
		}
	}
	/// <summary>
	/// Toggles the slider unconditionally before opening storeBoostsMenu, unlike
	/// StoreBoostsPressed, which leaves it as is.
	/// </summary>
	public void StorePressed()
	{
		if(storeBoostsMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			ToggleSecondaryMenu();
			
			SetActiveMenu(storeBoostsMenu, true);
		}
	}
	public void CupPressed()
	{
		if(cupMenu != activeMenu && ProposeClick(null))
		{
            if(SecondaryMenuOn)
				ToggleSecondaryMenu();
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(cupMenu, true);
        }
	}
	public void SeasonPressed()
	{
		if(seasonMenu != activeMenu && ProposeClick(null))
		{
            if(SecondaryMenuOn)
				ToggleSecondaryMenu();
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(seasonMenu, true);
        }
	}
    /// <summary>
    /// The Set methods switch menus without the click gate or sound, for code paths that are not
    /// button presses, such as the end-of-game dialog callbacks.
    /// </summary>
    public void SetCup()
    {
        SetActiveMenu(cupMenu, true);
    }
    public void SetSeason()
    {
        SetActiveMenu(seasonMenu, true);
    }
    public void SetKick()
    {
        SetActiveMenu(kickMenu, true);
    }
    public void SetReward()
    {
        SetActiveMenu(rewardMenu, true);
    }
	/// <summary>
	/// Closes the slider directly rather than through ToggleSecondaryMenu, so the tutorial hands
	/// are not changed.
	/// </summary>
	public void SetMain()
	{
        if(SecondaryMenuOn)
        {
			slidingController.Dismiss();
            SecondaryMenuOn = false;
        }
        SetActiveMenu(mainMenu, true);
	}
    
    public void SetLevelUp()
    {
        SetActiveMenu(levelUpMenu, true);
    }
    
    public void NewSeasonPressed()
	{
		if(newSeasonMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            if(SecondaryMenuOn)
				ToggleSecondaryMenu();
            
			SetActiveMenu(newSeasonMenu, true);
            
		}
	}
    
    /// <summary>
    /// Leaves the menu scene for the loading scene, with GlobeData.nextScene set first so the
    /// loading scene can read where to go. No sound is played.
    /// </summary>
    public void ChallengePressed()
    {
        if(ProposeClick(null))
        {
        	GlobeData.nextScene = 2;
        	Application.LoadLevel("loading");
        }
    }
    /// <summary>
    /// The three ready handlers share readyMenu and differ only in gameMatchType. That value later
    /// decides where Back and the end-of-game dialog return.
    /// </summary>
    public void QuickGamePressed()
	{
		if(readyMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            if(SecondaryMenuOn)
            {
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
            gameMatchType = EMatchType.QuickGame;
			SetActiveMenu(readyMenu, true);
		}
	}
	public void SeasonGameReadyPressed()
	{
		if(readyMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			if(SecondaryMenuOn)
            {
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
    
            gameMatchType = EMatchType.LeagueGame;
			SetActiveMenu(readyMenu, true);
		}
	}
	public void CupGameReadyPressed()
	{
		if(readyMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            if(SecondaryMenuOn)
            {
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
            gameMatchType = EMatchType.CupGame;
			SetActiveMenu(readyMenu, true);
		}
	}
	public void StatsPressed()
	{
		// Refused under Excellent quality, as TeamPressd is.
		if(QualityManager.CurrentQuality == QualityManager.Quality.Excellent)
        {
            Platform.showNotSupport();
            return;
        }
		if(statsAchievement != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			ToggleSecondaryMenu();
			SetActiveMenu(statsAchievement, true);
		}
	}
	
	public void ResultPressed()
	{
		if(resultMenu != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			SetActiveMenu(resultMenu, true);
		}
	}
	
	public void StatsAchievementPressed()
	{
		if(statsAchievement != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			if(SecondaryMenuOn)
			{
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
			SetActiveMenu(statsAchievement, true);
		}
	}
	public void StatsTeamsPressed()
	{
		if(statsTeams != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            if(SecondaryMenuOn)
			{
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
			SetActiveMenu(statsTeams, true);
		}
	}
	public void StatsBattersPressed()
	{
		if(statsBatters != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			if(SecondaryMenuOn)
			{
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
			SetActiveMenu(statsBatters, true);
		}
	}
	public void StatsPitchersPressed()
	{
		if(statsPitchers != activeMenu && ProposeClick(null))
		{
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
			if(SecondaryMenuOn)
			{
				slidingController.Dismiss();
				SecondaryMenuOn = false;
			}
			SetActiveMenu(statsPitchers, true);
		}
	}
	
	/// <summary>
	/// Blocked entirely while the tutorial background is active. From readyMenu it returns to the
	/// kick, season or cup menu that matches gameMatchType, and from season or cup it returns to
	/// kick. Any other non-main menu returns to main. On the main menu it opens the exit dialog,
	/// which skips the click gate.
	/// </summary>
	public void BackPressed()
	{
        if(MonoInstance<TutorialsManager>.instance.bg.active)
            return;
        
		if(activeMenu != mainMenu)
		{
			if(ProposeClick(null))
			{
                MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonBack);
				if(activeMenu == readyMenu)
				{
                    if(SecondaryMenuOn)
                    {
                        slidingController.Dismiss();
                        SecondaryMenuOn = false;
                    }
                    // If gameMatchType matches none of the three, Back only closes the slider and
                    // stays on readyMenu.
                    if(gameMatchType == EMatchType.QuickGame)
                        SetActiveMenu(kickMenu, true);
                    else if(gameMatchType == EMatchType.LeagueGame)
                        SetActiveMenu(seasonMenu, true);
                    else if(gameMatchType == EMatchType.CupGame)
                        SetActiveMenu(cupMenu, true);
				}
				else if(activeMenu == seasonMenu || activeMenu == cupMenu)
				{
					if(SecondaryMenuOn)
					{
						slidingController.Dismiss();
						SecondaryMenuOn = false;
					}
					SetActiveMenu(kickMenu, true);
				}
				else
				{
					if(SecondaryMenuOn)
					{
						slidingController.Dismiss();
						SecondaryMenuOn = false;
					}
					SetActiveMenu(mainMenu, true);
				}

			}
		}
		else
		{
			ShowDialogExitGame();
		}
	}
	
	/// <summary>
	/// Accepts a click if none has been accepted yet, if at least MinumumClickDelay seconds have
	/// passed since the last accepted one, or if it comes from the same non-null collider as last
	/// time. Only accepted clicks update lastClickTime, so rapid rejected taps do not push the
	/// window forward. With a delay of 1.0 and a last click at 5.0, a click at 5.4 is rejected and
	/// one at 6.0 is accepted, because the comparison is &lt;=.
	/// </summary>
	public bool ProposeClick (Collider collider)
	{
		bool allowClick = false;
		
		float currentClickTime = Time.realtimeSinceStartup;
		
		if(lastClickTime == -1.0f || lastClickTime + MinumumClickDelay <= currentClickTime ||
			(collider == lastClickCollider && collider != null))
		{
			allowClick = true;
			lastClickTime = currentClickTime;
			lastClickCollider = collider;
			return allowClick;
		}
		else
		{
			Debug.Log("This click was too fast, skipping...");
		}
		
		return allowClick;
	}
    
    /// <summary>
    /// Each Show method follows the same steps: play a sound, instantiate the prefab, place it
    /// under popupsRoot, then set up and show its dialog component. If the prefab lacks that
    /// component, the instance stays in the scene without Setup or Show being called.
    /// </summary>
    public void ShowPlayerInfo(int playerID)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);

        GameObject newScore = (GameObject) GameObject.Instantiate(dialogPlayerInfo);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogPlayerInfo scoreUI = newScore.GetComponent<DialogPlayerInfo>();
        if(scoreUI != null){
            scoreUI.Setup(playerID);
            scoreUI.Show();
        }
    }
    public void ShowDialogDraftSpin(int id)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.DraftProceed);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogDraftSpin);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogDraftSpin scoreUI = newScore.GetComponent<DialogDraftSpin>();
        if(scoreUI != null){
            scoreUI.Set(id);
            scoreUI.Show();
        }
    }
    public void ShowDialogPurchase(ECurrencyType currencyType)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogPurchase);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogPurchase scoreUI = newScore.GetComponent<DialogPurchase>();
        if(scoreUI != null){
            scoreUI.Setup(currencyType);
            scoreUI.Show();
        }
    }
    
    public void ShowDialogGetPlayer(PlayerData data, ERosterPositionType type)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.GetNewPlayer);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogGetPlayer);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogGetPlayer scoreUI = newScore.GetComponent<DialogGetPlayer>();
        if(scoreUI != null){
            scoreUI.Set(data, type);
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// The callback is passed to the dialog; the two ints it receives are decided by
    /// DialogSwapPlayer.
    /// </summary>
    public void ShowDialogSwapPlayer(int id, System.Action<int,int> callback)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogSwapPlayer);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogSwapPlayer scoreUI = newScore.GetComponent<DialogSwapPlayer>();
        if(scoreUI != null){
            scoreUI.Set(id, callback);
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// At GlobeData.MaxLevel, a platform notice is shown instead and no dialog is created.
    /// </summary>
    public void ShowDialogTeamMananger()
    {
		if(AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.levelNum == GlobeData.MaxLevel)
		{
			Platform.showMaxLevel();
			return;
		}
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogTeamManager);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogTeamManager scoreUI = newScore.GetComponent<DialogTeamManager>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowDialogSeasonRank()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogSeasonRank);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogSeasonRank scoreUI = newScore.GetComponent<DialogSeasonRank>();
        if(scoreUI != null){
            scoreUI.Set();
            scoreUI.Show();
        }
    }
    /// <summary>
    /// The close callback follows the same priority as InitActiveMenu: result menu if a match
    /// result is stored, then level-up, then the kick, season or cup handler for gameMatchType. If
    /// no match type applies, Setup is skipped but Show still runs.
    /// </summary>
    public void ShowEndOfGame(string ans, 
        string hName, string hR, string hH, string hE, 
        string vName, string vR, string vH, string vE)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogEndOfGame);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogEndOfGame scoreUI = newScore.GetComponent<DialogEndOfGame>();
        if(scoreUI != null){
			if(AppManager.instance.StoreManager.myTeamData.matchResult != null)
			{
                scoreUI.Setup(ans, hName, hR, hH, hE, vName, vR, vH, vE, ResultPressed);
			}else if(AppManager.instance.ShouldLevelUp())
			{
                scoreUI.Setup(ans, hName, hR, hH, hE, vName, vR, vH, vE, SetLevelUp);
            }else
            {
                if(gameMatchType == EMatchType.QuickGame)
                    scoreUI.Setup(ans, hName, hR, hH, hE, vName, vR, vH, vE, KickPressed);
                else if(gameMatchType == EMatchType.LeagueGame)
                    scoreUI.Setup(ans, hName, hR, hH, hE, vName, vR, vH, vE, SeasonPressed);
                else if(gameMatchType == EMatchType.CupGame)
                    scoreUI.Setup(ans, hName, hR, hH, hE, vName, vR, vH, vE, CupPressed);
            }
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// The action is handed to the dialog unchanged. When it runs is decided by DialogAutoLoading.
    /// </summary>
    public void ShowAutoLoading(System.Action action)
    {
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogAutoLoading);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogAutoLoading scoreUI = newScore.GetComponent<DialogAutoLoading>();
        if(scoreUI != null){
            scoreUI.Setup(action);
            scoreUI.Show();
        }
    }
    
    public void ShowDialogFieldLevel()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogFieldLevel);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogFieldLevel scoreUI = newScore.GetComponent<DialogFieldLevel>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowField()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogField);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogField scoreUI = newScore.GetComponent<DialogField>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowDialogSetting()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogSetting);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogSetting scoreUI = newScore.GetComponent<DialogSetting>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowDialogRules()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogRules);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogRules scoreUI = newScore.GetComponent<DialogRules>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowDialogRequest(RequestType type, System.Action yes, System.Action no)
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogRequest);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogRequest scoreUI = newScore.GetComponent<DialogRequest>();
        if(scoreUI != null){
            scoreUI.Setup(type, yes, no);
            scoreUI.Show();
        }
    }
    
    public void ShowDialogDailyTask()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogDailyTask);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogDailyTask scoreUI = newScore.GetComponent<DialogDailyTask>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// The weekly and monthly sale dialogs log the same analytics event before showing, with last
    /// argument 0 for weekly and 1 for monthly.
    /// </summary>
    public void ShowDialogWeekSale()
    {
        Platform.FlurryLogEvent(Flurry.LTO, FlurryType.LTO_show, 0);
        
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogWeekSale);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogWeekSale scoreUI = newScore.GetComponent<DialogWeekSale>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowDialogMonthSale()
    {
        Platform.FlurryLogEvent(Flurry.LTO, FlurryType.LTO_show, 1);
        
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogMonthSale);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogMonthSale scoreUI = newScore.GetComponent<DialogMonthSale>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    public void ShowDialogExitGame()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogExitGame);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogExitGame scoreUI = newScore.GetComponent<DialogExitGame>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// The click sound plays before the server-time check. A server time of -1 shows a notice
    /// instead of the bonus dialog.
    /// </summary>
    public void ShowDialogDailyBonus()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        if(Platform.GetServerTime() == -1)
        {
            Platform.showNotDaily();
            return;
        }
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogDailyBonus);
        
        InitPopupObj(newScore, popupsRoot);
        
        DialogDailyBonus scoreUI = newScore.GetComponent<DialogDailyBonus>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// Uses the dialogRate prefab but drives it through the DialogRequest component, with the same
    /// arguments as ShowDialogRequest. No sound is played.
    /// </summary>
    public void ShowDialogRate(RequestType type, System.Action yes, System.Action no)
    {
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogRate);
        
        InitPopupObj(newScore, popupsRoot);
        
        DialogRequest scoreUI = newScore.GetComponent<DialogRequest>();
        if(scoreUI != null){
            scoreUI.Setup(type, yes, no);
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// The video-reward and lose dialogs play no sound, because ShowDialogLose is also called
    /// automatically from InitActiveMenu rather than from a button.
    /// </summary>
    public void ShowDialogVideoReward(bool isChips)
    {
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogVideoReward);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogVideoReward scoreUI = newScore.GetComponent<DialogVideoReward>();
        if(scoreUI != null){
            scoreUI.Setup(isChips);
            scoreUI.Show();
        }
    }
    
    public void ShowDialogLose()
    {
        GameObject newScore = (GameObject) GameObject.Instantiate(dialogLose);
        
        InitPopupObj(newScore, popupsRoot);
        
        
        DialogLose scoreUI = newScore.GetComponent<DialogLose>();
        if(scoreUI != null){
            scoreUI.Setup();
            scoreUI.Show();
        }
    }
    
    /// <summary>
    /// Setting transform.parent keeps the world position, so local position and rotation are reset
    /// right after to place the popup at the root's origin.
    /// </summary>
    void InitPopupObj(GameObject obj,  Transform ts)
    {
        obj.transform.parent = ts;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        // A popup carrying AdjustPositionX has its Awake run again now that it is under the new
        // parent, and its scale is left to that component. Other popups get unit local scale.
        if(obj.GetComponent<AdjustPositionX>() != null)
        {
            obj.GetComponent<AdjustPositionX>().Awake();
        }else
        {
            obj.transform.localScale = Vector3.one;
        }
    }
    
    /// <summary>
    /// Refreshes the team batter and pitcher menus and then deactivates their controller objects.
    /// The free-agents menu's active state is saved before its refresh and restored afterwards, so
    /// it stays visible if it was on screen. The main menu is refreshed in place.
    /// </summary>
    public void UpdateMenusAfterPlayerBought ()
    {
        teamBatterMenu.Refresh ();
		teamBatterMenu.Controller.gameObject.SetActiveRecursively(false);
        teamPitcherMenu.Refresh ();
		teamPitcherMenu.Controller.gameObject.SetActiveRecursively(false);
        bool logicalState = storeFreeAgentsMenu.Controller.gameObject.active;
        storeFreeAgentsMenu.Refresh ();
		storeFreeAgentsMenu.Controller.gameObject.SetActiveRecursively(logicalState);
        mainMenu.Refresh();
	}
    
    /// <summary>
    /// True for the five store menus and the team upgrade and uniform menus. SetActiveMenu uses it
    /// to decide whether the feature view is shown.
    /// </summary>
    public bool IsBuyMenu()
    {
		if(activeMenu == storeDraftMenu || activeMenu == storeBoostsMenu || 
			activeMenu == storeFreeAgentsMenu ||
            activeMenu == storeUniformMenu || activeMenu == storeUpgradeMenu)
        {
            return true;      
		}
        if(activeMenu == teamUpgradeMenu || activeMenu == teamUniformMenu)
        {
            return true;      
		}
        return false;
    }
    
    /// <summary>
    /// Only calls Platform.ShowFullScreenSmall; nothing else happens here.
    /// </summary>
    public void LinkFacebook()
    {
        Platform.ShowFullScreenSmall();
    }
   
}
