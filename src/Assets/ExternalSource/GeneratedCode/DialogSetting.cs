/*
 * Settings dialog for the music, sound and notification toggles, a season reset and replaying the
 * tutorial. The notification toggle changes the stored setting at once, and StoreManager.Save
 * writes it out when the dialog is closed through CloseAction. The season reset saves on its own
 * once it is confirmed in a request dialog.
 */
using System;
using UnityEngine;

public class DialogSetting : UIDialog
{
	
	public UISprite spriteMusic;
	
	public UISprite spriteSound;
	
	public UnityEngine.GameObject buttonMusic;
	
	public UnityEngine.GameObject buttonSound;
	
	public Transform buttonNotification;
	
	private Vector3 v3Off = new Vector3(5f, 0f, 0f);
	
	private Vector3 v3On = new Vector3(22f, 0f, 0f);
	
	public void Setup()
	{
		MonoInstance<TutorialsManager>.instance.SetHandFalse();
		int musicOn = AppManager.instance.StoreManager.settingData.musicOn;
		int soundOn = AppManager.instance.StoreManager.settingData.soundOn;
		// The stored music and sound values double as the fill sprite's width and the knob's x
		// position. So a value of 22 draws a bar 22 wide with the knob at x = 22.
		this.spriteMusic.SetDimensions(musicOn, 10);
		this.spriteSound.SetDimensions(soundOn, 10);
		this.buttonMusic.transform.localPosition = new Vector3((float)musicOn, 0f, 0f);
		this.buttonSound.transform.localPosition = new Vector3((float)soundOn, 0f, 0f);
		if (AppManager.instance.StoreManager.settingData.notification)
		{
			this.buttonNotification.localPosition = this.v3On;
		}
		else
		{
			this.buttonNotification.localPosition = this.v3Off;
		}
	}
	
	public void CloseAction()
	{
		AppManager.instance.StoreManager.Save();
		this.Close();
	}
	
	public void NotificationClick()
	{
		if (AppManager.instance.StoreManager.settingData.notification)
		{
			AppManager.instance.StoreManager.settingData.notification = false;
			this.buttonNotification.localPosition = this.v3Off;
		}
		else
		{
			AppManager.instance.StoreManager.settingData.notification = true;
			this.buttonNotification.localPosition = this.v3On;
		}
	}
	
	/// <summary>
	/// Runs only as the yes callback of the ResetSeason request made by ResetClick. It clears the
	/// season data, sets seasonDiffNum to 1 and seasonYears to 2015, then saves.
	/// </summary>
	private void YesAction()
	{
		AppManager.instance.StoreManager.myTeamData.seasonData = null;
		AppManager.instance.StoreManager.myTeamData.seasonDiffNum = 1;
		AppManager.instance.StoreManager.myTeamData.seasonYears = 2015;
		AppManager.instance.StoreManager.Save();
	}
	
	public void ResetClick()
	{
		ShellManager.instance.ShowDialogRequest(RequestType.ResetSeason, new System.Action(this.YesAction), null);
	}
	
	public void TutorialsClick()
	{
		AppManager.instance.isTutorials = true;
		RosterData myTeamRoster = AppManager.instance.StoreManager.myTeamData.rosterData;
		RosterData rosterData = AppManager.instance.StorageManager.GetQucikGameRoster();
		// The quick-game roster is passed before the player's own roster. The resulting
		// three-inning quick game is stored as the active game before the loading scene is
		// entered.
		AppManager.instance.ActiveGame = AppManager.instance.GameManger.CreateGame(EMatchType.QuickGame, EMatchInnings.three, rosterData, myTeamRoster);
		GlobeData.nextScene = 1;
		UnityEngine.Application.LoadLevel("loading");
	}
}
