/*
 * Shows a title row and three boost rows in one table. Init sizes the boost array to three before
 * Refresh fills it. OnEnter then refreshes each stored row's count.
 */
using UnityEngine;

public class StoreBoostsMenu : ShellMenu {
	public GameObject		titlePrefab;
	public GameObject		boostsPrefab;
	public UIVTable			table;
	
	public StoreBoostsItem[] boost;
	
	#region Base Class Members
		public override void Init() {
			
			base.Init();
			
			// Must run before Refresh, because AddNewBoostsItem writes into slot id - 1.
			boost = new StoreBoostsItem[3];
			
			Refresh();
		}
	
		public override void OnEnter() {
			
			base.OnEnter();
	
			table.SetScrollY(0);
			
			// Assumes Refresh filled all three slots; a slot left empty by a failed Instantiate
			// throws here.
			for (int i = 0; i < 3; i++)
				boost[i].UpdateNum();
		}
		
		public override void Refresh() {
			
			base.Refresh();
			
			table.Clear();
			
			table.SetScrollY(0);
			
			AddRosterTitle( "BOOSTS" );
			
			AddNewBoostsItem( 1 );
			AddNewBoostsItem( 2 );
			AddNewBoostsItem( 3 );
		}
	#endregion
	
	private void AddNewBoostsItem(int id) {

		GameObject item = (GameObject) Object.Instantiate(boostsPrefab);
		if( item != null ) {
			
			table.AddItem(item, id);
			
			// Ids 1 to 3 map to slots 0 to 2.
			boost[id - 1] = item.GetComponent<StoreBoostsItem>();

			item.GetComponent<StoreBoostsItem>( ).Set(id);
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}
		
	}
	
	private void AddRosterTitle( string title )
	{
		GameObject item = (GameObject) Object.Instantiate( titlePrefab );
		if( item != null ) {
			
			table.AddItem( item, string.Empty );
			item.GetComponent<TeamRosterSectionTitleItem>( ).Set( title );
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}	
	}
	
}
