/*
 * Base for the roster screens. Each player row is keyed by its int player ID and wired to Info and
 * Swap. Swap opens the swap dialog, which calls back into SwapPlayers with the chosen ID.
 * SwapPlayers updates both rows in place and exchanges their keys, so lookups by player ID still
 * find the right row without a rebuild.
 */
using UnityEngine;

public class TeamMenu : ShellMenu {
	public GameObject	rosterItemPrefab;
	public GameObject	rosterTitlePrefab;
		
	public UIVTable	table;
	
	protected int	selectedCol;
	protected int	selectedSel;
	
	protected string	selectedPlayerID;
	
	protected void AddNewRosterItem(int playerID) {

		GameObject item = (GameObject) Object.Instantiate(rosterItemPrefab);
		if( item != null ) { 
			
			// The int key is what GetItemInstance and SwapItemId look up later.
			table.AddItem(item, playerID);
			
			item.GetComponent<TeamRosterItem>().Set(playerID, Info, Swap);
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}		
		
	}
	
	protected void AddRosterTitle(string title) {
		
		GameObject item = (GameObject) Object.Instantiate(rosterTitlePrefab);
		
		if( item != null ) {
			table.AddItem(item, string.Empty);
			item.GetComponent<TeamRosterSectionTitleItem>().Set(title);
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}		
		
	}
	
	/// <summary>
	/// A full rebuild discards any changes to the rows made since the last Refresh.
	/// </summary>
	protected void Cancel( ) {
		
		Refresh();
	}
	
	protected void Info(int playerID) { 
		
		Debug.Log( "Info pressed: " + playerID );
		
		ShellManager.instance.ShowPlayerInfo(playerID);
		
	}
	
	#region Base Class Members
		public override void Init() {
			
			base.Init();
			
			// The table is initialised before Refresh fills it.
			table.Init();
			Refresh();
		}
	
		public override void OnEnter() {
			
			base.OnEnter();
		}
		
		public override void OnExit() {
			
			base.OnExit();
		}
		
		protected void	OnSwapAnimDone(ControlStateController control) {
				
			Destroy(control.gameObject);
		}
		
		protected void	Swap(int playerID) {
			
			ShellManager.instance.ShowDialogSwapPlayer( playerID, SwapPlayers );
		}
		
		/// <summary>
		/// Example: with rows keyed 12 and 40, swapping 12 for 40 makes the row keyed 12 show
		/// player 40 with the swap-in animation. The row keyed 40 shows player 12 with the swap-out
		/// animation. SwapItemId then exchanges the keys to match. If 40 has no row, only the first
		/// row changes. Equal IDs change nothing after the bounds check.
		/// </summary>
		protected void	SwapPlayers(int originalPlayerID, int newPlayerID) {
			
			// Ensure item is in the table and on screen
			table.EnsureItemInBounds(originalPlayerID);
			
			if(originalPlayerID != newPlayerID) {
				
				GameObject item;
				TeamRosterItem	trItem;
				
				item = table.GetItemInstance((object)originalPlayerID);
				if( item != null ) {
					trItem = item.GetComponent<TeamRosterItem>();
					
					trItem.Set(newPlayerID, Info, Swap);
					
					// Dismissing first makes BringIn replay from its start.
					trItem.SwapInAnimationController.DismissImmediate();
					trItem.SwapInAnimationController.BringIn();
				}
				
				item = table.GetItemInstance((object)newPlayerID);
				if( item != null ) {
					trItem = item.GetComponent<TeamRosterItem>();
					
					trItem.Set(originalPlayerID, Info, Swap);
					
					trItem.SwapOutAnimationController.DismissImmediate();
					trItem.SwapOutAnimationController.BringIn();
				}

				// Must follow both lookups, which still use the old keys.
				table.SwapItemId(originalPlayerID, newPlayerID);
			}
			
		}
	#endregion
}
