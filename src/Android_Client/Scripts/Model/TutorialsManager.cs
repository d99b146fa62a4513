/*
 * Drives the tutorial overlays by toggling background and pointer GameObjects, and records each
 * finished step in tutorialsData, saving through StoreManager. SetFirstMain and SetSeason are step
 * sequences sharing the id counter: each call shows the panel for the current id, then increments
 * it, and the final step sets a completion flag. Most SetFirst methods without parameters save
 * their flag only the first time. DraftAction starts a draft purchase whose callback,
 * DraftFinished, hides the draft overlay.
 */
using UnityEngine;

public class TutorialsManager : MonoInstance<TutorialsManager>
{
	
	/// <summary>
	/// Step counter for SetFirstMain and SetSeason, incremented on every call, including the final
	/// one.
	/// </summary>
	public int id;
	public GameObject bg;	
	public GameObject[] firstMain;
	public GameObject handMenu;
	public GameObject handDraft;
	public GameObject handStats;
	public GameObject handDaily;
	public GameObject handField;	
	
	public GameObject handCup;
	public GameObject handChallenge;
	
	public GameObject draftItem;
	public GameObject seasonItem;
	public GameObject heatWarpItem;
	
	public GameObject[] firstSeason;
	
	public ControlStateController action;

	/// <summary>
	/// Hides the main-menu pointers and the first main panel, leaving the background as it is.
	/// </summary>
	public void ExitMain()
	{		
		handMenu.SetActiveRecursively(false);
		handDraft.SetActiveRecursively(false);
		handStats.SetActiveRecursively(false);
		handDaily.SetActiveRecursively(false);
		handField.SetActiveRecursively(false);
		firstMain[0].SetActiveRecursively(false);		
	}
	/// <summary>
	/// Steps 0 to 2 show firstMain panels, adding the background only at step 0; from step 3 on,
	/// each call marks firstMain done, saves and sets isTutorials, so later calls repeat the save.
	/// </summary>
	public void SetFirstMain(ControlStateController action)
	{
		if (id == 0) {
			bg.SetActiveRecursively (true);
			firstMain[id].SetActiveRecursively (true);						
		} else if (id == 1) {
			firstMain[id].SetActiveRecursively (true);
		} else if (id == 2) {
			firstMain[id].SetActiveRecursively (true);
		} else {
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstMain = true;
			AppManager.instance.StoreManager.Save ();
			AppManager.instance.isTutorials=true;
		}
		id++;
	}
	
	public void SetFirstDraft(ControlStateController action)
	{
		bg.SetActiveRecursively (true);
		draftItem.SetActiveRecursively (true);

		AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDraftMain = true;
		AppManager.instance.StoreManager.Save ();
	}	
	public void SetHeatWrap(ControlStateController action)
	{
		bg.SetActiveRecursively (true);	
		heatWarpItem.SetActiveRecursively (true);
	}
	
	/// <summary>
	/// Step 0 shows the background and panel 0; 1 hides them and shows panel 1; 2 brings back the
	/// background with panel 2; 3 swaps panel 2 for 3; 4 or later hides the background and panel 3,
	/// shows panel 4 and saves firstSeasonPlay.
	/// </summary>
	public void SetSeason(ControlStateController action)
	{
		if (id == 0) {
			bg.SetActiveRecursively (true);	
			firstSeason[0].SetActiveRecursively(true);
		} else if (id == 1) {
			bg.SetActiveRecursively (false);	
			firstSeason[0].SetActiveRecursively(false);
			firstSeason[1].SetActiveRecursively(true);
		} else if (id == 2) {
			bg.SetActiveRecursively (true);	
			firstSeason[2].SetActiveRecursively(true);
		} else if (id == 3) {
			firstSeason[2].SetActiveRecursively(false);			
			firstSeason[3].SetActiveRecursively(true);
		} else {
			bg.SetActiveRecursively (false);
			firstSeason[3].SetActiveRecursively(false);			
			firstSeason[4].SetActiveRecursively(true);			
			
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstSeasonPlay = true;
			AppManager.instance.StoreManager.Save();
		}
		id++;		
	}

	/// <summary>
	/// Requests a draft purchase with argument 2, with DraftFinished as the callback.
	/// </summary>
	public void DraftAction()
	{
		AppManager.instance.StorageManager.PurchaseDraft(2, DraftFinished);		
	}
	/// <summary>
	/// On failure nothing changes, so the draft overlay stays shown.
	/// </summary>
	public void DraftFinished(bool success)
	{
		if (success) {
			bg.SetActiveRecursively (false);
			draftItem.SetActiveRecursively (false);
			ShellManager.instance.storeDraftMenu.Refresh ();
		}
	}
	public void SetFirstStats()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstStatsMain) {
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstStatsMain=true;
			AppManager.instance.StoreManager.Save();		
		}		
	}
	public void SetFirstFeild()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstFieldMain) {
			handField.SetActiveRecursively(false);
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstFieldMain=true;
			AppManager.instance.StoreManager.Save();		
		}		
	}

	public void SetFirstDailyTask()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDailyTaskMain) {
			handDaily.SetActiveRecursively(false);
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDailyTaskMain=true;
			AppManager.instance.StoreManager.Save();		
		}		
	}				
	
	public void SetSeasonKick(ControlStateController action)
	{	
		bg.SetActiveRecursively (true);
		seasonItem.SetActiveRecursively (true);		
	}
	/// <summary>
	/// The background is hidden only once firstMain is recorded, so it stays up while the main
	/// sequence is unfinished.
	/// </summary>
	public void ExitKick()
	{
		if (AppManager.instance.StoreManager.myTeamData.tutorialsData.firstMain) {
			bg.SetActiveRecursively (false);
		}	
	
		firstMain[1].SetActiveRecursively(false);
		seasonItem.SetActiveRecursively (false);		
		handCup.SetActiveRecursively (false);
		handChallenge.SetActiveRecursively (false);				
	}

	public void SetFirstSeasonKick()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstSeasonKick) {
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstSeasonKick=true;
			AppManager.instance.StoreManager.Save();	
		}			
	}
	
	public void SetCupKick(ControlStateController action)
	{	
		handCup.SetActiveRecursively (true);		
	}
	
	public void SetChallengeKick(ControlStateController action)
	{	
		handChallenge.SetActiveRecursively (true);		
	}

	public void SetFirstCup()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstCupKick) {
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstCupKick=true;
			AppManager.instance.StoreManager.Save();	
		}			
	}

	/// <summary>
	/// Unlike most SetFirst methods, this saves on every call without checking its flag first.
	/// </summary>
	public void SetFirstHeatWarp()
	{	
		heatWarpItem.SetActiveRecursively (false);		
		bg.SetActiveRecursively (false);
		
		AppManager.instance.StoreManager.myTeamData.tutorialsData.firstHeatWrapReady=true;
		AppManager.instance.StoreManager.Save();		
	}
	
	/// <summary>
	/// Hides every pointer plus season panels 1 and 4, the two that SetSeason shows but never
	/// hides.
	/// </summary>
	public void SetHandFalse()
	{
		handMenu.SetActiveRecursively(false);
		handDraft.SetActiveRecursively(false);
		handStats.SetActiveRecursively(false);
		handDaily.SetActiveRecursively(false);
		handField.SetActiveRecursively(false);
		handCup.SetActiveRecursively (false);		
		handChallenge.SetActiveRecursively (false);		
		firstSeason[1].SetActiveRecursively(false);
		firstSeason[4].SetActiveRecursively(false);
	}			
}
