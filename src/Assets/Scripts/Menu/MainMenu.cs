/*
 * Keeps the main menu's badges, locks and tutorial hints in step with the saved team data. Init,
 * OnEnter and Refresh all call UpdateItems, which sets the level label, the task markers and the
 * daily-task lock, refreshes daily tasks when they are due, and then lets UpdateRedPoint set four
 * notification dots. OnEnter also swaps the back and settings sprites, prepares the sale and ad
 * items and picks one tutorial hint. OnExit swaps the sprites back, leaves the tutorial and clears
 * OnBringInComplete.
 */
using UnityEngine;

public class MainMenu : ShellMenu
{
	public GameObject spriteBack;
	public GameObject spriteSetting;
	public UILabel		labelLevel;
	public GameObject[]	levelTask;

	public GameObject	lockDailyTask;
	public GameObject	lockField;

	public UISprite spriteDailyTask;
	public UISprite spriteField;
	public SaleItem sale;				// sale recoard

	public GameObject[] redPoint;
	public UILabel[] labelRedNum;

	public GameObject maxLevel; //the max level

	public GameObject yellowObj0;
	public GameObject yellowObj1;

	public AdsItem adItem;			//more games ads
	
	public override void Init()
	{
		base.Init();
		UpdateItems();
	}

	private void UpdateItems()
	{
		// update level and task
		int level = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.levelNum;
		// At the maximum level the task markers are left as they were, and the maxLevel badge
		// replaces the yellow objects.
		if(level == GlobeData.MaxLevel)
		{
			yellowObj0.SetActiveRecursively(false);
			yellowObj1.SetActiveRecursively(false);
			labelLevel.text = "lv." + level;
			maxLevel.SetActiveRecursively(true);
		}
		else
		{
			maxLevel.SetActiveRecursively(false);
			int task = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.GetTaskNum();
			labelLevel.text = "lv." + level;
			// Turns on the first markers up to the count from GetTaskNum, e.g. 2 shows markers 0
			// and 1 and hides 2; a count above 3 shows all three.
			for(int i = 0 ;i < 3;i++)
			{
				if(i < task)
				{
					levelTask[i].SetActiveRecursively(true);
				}
				else 
				{
					levelTask[i].SetActiveRecursively(false);
				}
			}
		}
		if(!AppManager.instance.StoreManager.myTeamData.unlockDailyTask)
		{
			lockDailyTask.SetActiveRecursively(true);
			// Grey tint plus the lock icon while the daily task is locked.
			spriteDailyTask.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			lockDailyTask.SetActiveRecursively(false);
			spriteDailyTask.color = Color.white;
		}
		
		// The field button is always shown unlocked here, whatever the saved data says.
		spriteField.color = Color.white;
		lockField.SetActiveRecursively(false);
		MyLevelDataAndDailyTask daily = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		// Daily tasks are refreshed when due, before UpdateRedPoint reads their collect count.
		if(daily.ShouldUpdateDailyTask() == true)
		{
			daily.UpdateDailyTask();
		}
		
		UpdateRedPoint();
	}
	
	/// <summary>
	/// Dot 0 shows while the bonus day count is not -1. Dot 1 shows when daily tasks are unlocked
	/// and some can be collected, with that count. Dot 2 shows when a stadium exists and IsReady.
	/// Dot 3 shows until the more-games page has been opened.
	/// </summary>
	private void UpdateRedPoint()
	{
		if(Platform.GetBonusDayCount() != -1)
		{
			redPoint[0].SetActiveRecursively(true);
		}
		else
		{
			redPoint[0].SetActiveRecursively(false);
		}
		if(AppManager.instance.StoreManager.myTeamData.unlockDailyTask)
		{
			int num = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.GetDailyCollectNum();
			if(num == 0)
			{
				redPoint[1].SetActiveRecursively(false);
			}
			else
			{
				redPoint[1].SetActiveRecursively(true);
				labelRedNum[1].text = num.ToString();
			}
		}
		else
		{
			redPoint[1].SetActiveRecursively(false);
		}
		//field
		if(AppManager.instance.StoreManager.myTeamData.stadiumData == null)
		{
			redPoint[2].SetActiveRecursively(false);
		}
		else if(AppManager.instance.StoreManager.myTeamData.stadiumData.IsReady() == true)
		{
			redPoint[2].SetActiveRecursively(true);
		}
		else
		{
			redPoint[2].SetActiveRecursively(false);
		}

		if(AppManager.instance.StoreManager.settingData.moreGames == false)
		{
			redPoint[3].SetActiveRecursively(true);
		}
		else
		{
			redPoint[3].SetActiveRecursively(false);
		}
		
	}
	
	public override void OnEnter()
	{
		base.OnEnter();
		spriteBack.SetActiveRecursively(false);
		spriteSetting.SetActiveRecursively(true);
		sale.Init();
		UpdateItems();
		UpdateTutorials();
		if(Platform.CanShowUnityAds())//show
		{
			adItem.Show();
		}
		else//hide
		{
			adItem.gameObject.SetActiveRecursively(false);
		}
	}
	
	private void UpdateTutorials()
	{
		// The else-if chain shows at most one hint per entry, the first unfinished step in this
		// order; the draft hint needs draftNum[1] to be non-zero and the stats hint needs a
		// collectable achievement.
		if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstMain)
		{
			// Subscribed with += on every entry, so OnExit must reset OnBringInComplete or
			// SetFirstMain handlers would pile up.
			mainController.OnBringInComplete += MonoInstance<TutorialsManager>.instance.SetFirstMain;
		}
		else if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDraftMain && AppManager.instance.StoreManager.myTeamData.draftNum[1] != 0)
		{
			MonoInstance<TutorialsManager>.instance.handMenu.SetActiveRecursively(true);
		}
		else if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstStatsMain
			&& AppManager.instance.StoreManager.myTeamData.achievementData.GetCollcetNum() != 0)
		{//achievement
			MonoInstance<TutorialsManager>.instance.handMenu.SetActiveRecursively(true);
		}
		else if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDailyTaskMain && AppManager.instance.StoreManager.myTeamData.unlockDailyTask)
		{
			MonoInstance<TutorialsManager>.instance.handDaily.SetActiveRecursively(true);
		}
		else if(!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstFieldMain)
		{//have camp
			MonoInstance<TutorialsManager>.instance.handField.SetActiveRecursively(true);
		}
	}
	
	public override void Refresh()
	{
		base.Refresh();
		UpdateItems();
	}

	public override void OnExit()
	{
		base.OnExit();
		spriteBack.SetActiveRecursively(true);
		spriteSetting.SetActiveRecursively(false);
		//exit tutorials main
		MonoInstance<TutorialsManager>.instance.ExitMain();
		// Setting null drops every handler, including the SetFirstMain subscription made by
		// UpdateTutorials.
		mainController.OnBringInComplete = null;
	}
	public void ShowMoreGames()
	{
		// The flag is saved before UpdateRedPoint runs, so dot 3 turns off now and stays off after
		// a restart.
		AppManager.instance.StoreManager.settingData.moreGames = true;
		AppManager.instance.StoreManager.Save();
		UpdateRedPoint();
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		Platform.ShowMoreGames();
	}
	
}
