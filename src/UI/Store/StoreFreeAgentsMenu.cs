/*
 * Lists free agent players in one table, one row per ID from GetFreeAgentIds. The list is built
 * through Refresh, which Init calls; entering only resets the scroll and shows the draft and free
 * buttons. Exiting hides the buttons again.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreFreeAgentsMenu : ShellMenu {
	public GameObject		buttonDraft;
	public GameObject		buttonFree;
	public GameObject		playerPrefab;
	public GameObject		titilePrefab;
	public UIVTable			table;
	
	#region Private Methods
		public void AddNewPlayerItem(int playerId) {
			
			GameObject item = (GameObject) Object.Instantiate(playerPrefab);
			if( item != null ) { 
				
				// Each row is keyed by its player ID in the table.
				table.AddItem( item, playerId );
				item.GetComponent<FreePlayerItem>( ).Set( playerId );

				ShellMenu.SetForwardEventsTarget(item, table.gameObject);
			}			
			
		}
		
		public void AddRosterTitle( string title )
		{
			GameObject item = (GameObject) Object.Instantiate( titilePrefab );
			
			if( item != null ) {
			
				// Title rows use an empty string key.
				table.AddItem(item, string.Empty);
				
				item.GetComponent<TeamRosterSectionTitleItem>( ).Set( title );
				
				ShellMenu.SetForwardEventsTarget(item, table.gameObject);
			}
		}
	#endregion

	#region Base Class Members
		public override void Init() {
		
			base.Init();
			
			Refresh();
		}
	
		public override void OnEnter() {
			
			base.OnEnter();
			table.SetScrollY(0);
			
			buttonDraft.SetActiveRecursively( true );
			buttonFree.SetActiveRecursively( true );
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			
			buttonDraft.SetActiveRecursively( false );
			buttonFree.SetActiveRecursively( false );
		}
			
		public override void Refresh() {
			
			base.Refresh();
			
			// Clearing first stops earlier agents from staying after the list changes.
			table.Clear();
			
			table.SetScrollY(0);
			
			List<int>	freeAgentIds = AppManager.instance.StorageManager.GetFreeAgentIds();	
	
			for(int i = 0; i < freeAgentIds.Count; ++i) {
				AddNewPlayerItem( freeAgentIds[i] );
			}
		}
	#endregion
}
