/*
 * Shows four draft rows, plus a trade row once the team's inactive player star count reaches
 * GlobeData.InactivePlayerStarNum[3]. Unlike other store menus it rebuilds on every OnEnter, not
 * in Init. It also toggles the draft and free buttons. A tutorial callback is hooked on entry and
 * the hook is cleared on exit.
 */
using UnityEngine;

public class StoreDraftMenu : ShellMenu {
	public GameObject		buttonDraft;
	public GameObject		buttonFree;
	public GameObject		draftPrefab;
	public GameObject		tradePrefab;
	public UIVTable			table;
	
	private int		id	= 0;
	
	/// <summary>
	/// One slot per draft row; AddNewDraftItem stores ids 0 to 3 directly as indices.
	/// </summary>
	private DraftItem[]	DraftArry = new DraftItem[4];
	
	public void AddNewDraftItem(int id) {
		
		GameObject item = (GameObject) Object.Instantiate(draftPrefab);
		
		if( item != null ) { 
			
			table.AddItem( item, id );
			item.GetComponent<DraftItem>( ).Set( id );
			DraftArry[id] = item.GetComponent<DraftItem>( );
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}	
		
	}
	
	public void AddNewTradeItem()
	{
		
		GameObject item = (GameObject) Object.Instantiate(tradePrefab);
		
		if( item != null ) {
			
			// The trade row is keyed by the id field.
			table.AddItem( item, id );
			item.GetComponent<TradeItem>( ).Set();
			
			ShellMenu.SetForwardEventsTarget(item, table.gameObject);
		}	
		
	}
	
	#region Base Class Members
		public override void Init() {
			
			base.Init();
		}
	
		public override void OnEnter() {
			
			base.OnEnter();
			
			Refresh();
			buttonDraft.SetActiveRecursively( true );
			// The free button stays hidden at Low quality.
			if ( QualityManager.CurrentQuality != QualityManager.Quality.Low )
				buttonFree.SetActiveRecursively( true );
			
			// Hooks the first-draft tutorial only while it has not been seen and draftNum[1]
			// equals 1.
			if( !AppManager.instance.StoreManager.myTeamData.tutorialsData.firstDraftMain && AppManager.instance.StoreManager.myTeamData.draftNum[1] == 1 )
				mainController.OnBringInComplete += MonoInstance<TutorialsManager>.instance.SetFirstDraft;
		}
		
		public override void OnExit() {
			
			base.OnExit();	
			
			buttonDraft.SetActiveRecursively( false );
			buttonFree.SetActiveRecursively( false );
			
			// Assigning null removes every handler on OnBringInComplete, not only the tutorial
			// one.
			mainController.OnBringInComplete = null;
		}
		
		public override void Refresh() {
			
			base.Refresh();
			
			table.Clear();
			
			table.SetScrollY(0);
			
			AddNewDraftItem( 0 );
			AddNewDraftItem( 1 );
			AddNewDraftItem( 2 );
			AddNewDraftItem( 3 );
			
			int inactivePlayerStarNum = AppManager.instance.StoreManager.myTeamData.GetInactivePlayerStar();
			
			// Compares against the fourth entry of the threshold array.
			if ( inactivePlayerStarNum >= GlobeData.InactivePlayerStarNum[3] )
				AddNewTradeItem();
		}
	#endregion
}
