/*
 * Lets the player swap a roster member with another eligible player. Set shows the chosen player
 * at the top and lists the ids the roster allows in that slot, with each row wired to Swap. Swap
 * moves both players between roster positions and the inactive list, saves, reports the pair to
 * the caller's callback and closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogSwapPlayer : UIDialog
{
	
	public UnityEngine.GameObject rosterItemPrefab;
	
	public UnityEngine.GameObject rosterTitlePrefab;
	
	public PlayerSwapItem player;
	
	public UIVTable table;
	
	private int id;
	
	private System.Action<int, int> swapAction;
	
	protected void AddNewRosterItem(int playerId)
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.rosterItemPrefab);
		if (gameObject != null)
		{
			this.table.AddItem(gameObject, playerId);
			gameObject.GetComponent<PlayerSwapItem>().Set(playerId, new Action<int>(this.Swap));
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}
	
	protected void AddRosterTitle(string title)
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.rosterTitlePrefab);
		if (gameObject != null)
		{
			this.table.AddItem(gameObject, string.Empty);
			gameObject.GetComponent<TeamRosterSectionTitleItem>().Set(title);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}
	
	/// <summary>
	/// callback must not be null, because Swap invokes it directly. It receives the original id
	/// first and the chosen id second.
	/// </summary>
	public void Set(int id, System.Action<int, int> callback)
	{
		this.swapAction = callback;
		this.id = id;
		this.player.Set(id, null);
		// Clearing first keeps a reused dialog from showing rows from an earlier call.
		this.table.Clear();
		this.table.SetScrollY(0f);
		this.AddRosterTitle("SAWP PLAYER");
		RosterData rosterData = AppManager.instance.StoreManager.myTeamData.rosterData;
		ERosterPositionType position = rosterData.GetPosition(id);
		List<int> listOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot = rosterData.GetListOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot(position, id);
		for (int i = 0; i < listOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot.Count; i++)
		{
			this.AddNewRosterItem(listOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot[i]);
		}
	}
	
	private void Swap(int withPlayerId)
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		ERosterPositionType position = AppManager.instance.StoreManager.myTeamData.rosterData.GetPosition(this.id);
		ERosterPositionType position2 = AppManager.instance.StoreManager.myTeamData.rosterData.GetPosition(withPlayerId);
		// Example: with id 10 in an active roster position and withPlayerId 20 inactive, the else
		// branch runs. Player 20 takes 10's position and leaves the inactive list, and 10 joins
		// that list. If 10 is the inactive one instead, 10 leaves the inactive list and takes 20's
		// position, and 20 becomes inactive.
		if (position == ERosterPositionType.Inactive)
		{
			AppManager.instance.StoreManager.myTeamData.RemoveInactivePlayer(this.id);
			AppManager.instance.StoreManager.myTeamData.rosterData.SetRosterPositionPlayer(this.id, position2);
			AppManager.instance.StoreManager.myTeamData.AddInactivePlayer(withPlayerId);
		}
		else
		{
			AppManager.instance.StoreManager.myTeamData.rosterData.SetRosterPositionPlayer(withPlayerId, position);
			if (position2 == ERosterPositionType.Inactive)
			{
				AppManager.instance.StoreManager.myTeamData.RemoveInactivePlayer(withPlayerId);
				AppManager.instance.StoreManager.myTeamData.AddInactivePlayer(this.id);
			}
			else
			{
				AppManager.instance.StoreManager.myTeamData.rosterData.SetRosterPositionPlayer(this.id, position2);
			}
		}
		AppManager.instance.StoreManager.Save();
		this.swapAction.Invoke(this.id, withPlayerId);
		this.Close();
	}
}
