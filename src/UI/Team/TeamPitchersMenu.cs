/*
 * Shows the pitcher roster in three parts: five starters, five relievers and inactive pitchers. It
 * reuses TeamMenu's rows and swap handling. On entry it makes the same one-time trade request
 * check as the batters screen, then scrolls to the top.
 */
using UnityEngine;

public class TeamPitchersMenu : TeamMenu {
	
	#region Base Class Members
		public override void Init() {
			
			base.Init();
			
			// TeamMenu.Init already runs Refresh once, so this second call rebuilds the list
			// again.
			Refresh();
		}
	
		public override void OnEnter() {
	
			base.OnEnter();
			
			if ( AppManager.instance.StoreManager.myTeamData.showTrade == false )
			{
				int inactivePlayerStarNum = AppManager.instance.StoreManager.myTeamData.GetInactivePlayerStar();
				
				
				if ( inactivePlayerStarNum >= GlobeData.InactivePlayerStarNum[3] ) {
					// Setting the flag before the dialog keeps the request from showing again on
					// the next entry.
					AppManager.instance.StoreManager.myTeamData.showTrade = true;
					ShellManager.instance.ShowDialogRequest(RequestType.Inactive, AppManager.instance.StorageManager.TradePlayer, null );
				}
			}
			table.SetScrollY(0);
		}
	
		public override void Refresh() {
	
			// Refresh builds straight from rosterData without calling base.Refresh.
			RosterData rosterData = AppManager.instance.StoreManager.myTeamData.rosterData;
	
			table.Clear();	
			
			table.SetScrollY(0);
			
			AddRosterTitle( "STARTERS" );
			AddNewRosterItem( rosterData.SP1 );
			AddNewRosterItem( rosterData.SP2 );
			AddNewRosterItem( rosterData.SP3 );
			AddNewRosterItem( rosterData.SP4 );
			AddNewRosterItem( rosterData.SP5 );
			
			AddRosterTitle( "RELIEVERS" );
			AddNewRosterItem( rosterData.LongRelief );
			AddNewRosterItem( rosterData.RP1 );
			AddNewRosterItem( rosterData.RP2 );
			AddNewRosterItem( rosterData.SetupMan );
			AddNewRosterItem( rosterData.Closer );
			
			AddRosterTitle( "INACTIVE" );
			
			// Keeps an inactive ID only if the pitcher list finds it. Unlike the batters screen,
			// there is no role check.
			for(int i = 0; i < AppManager.instance.StoreManager.myTeamData.inactivePitcher.Count ; i++) {
				PlayerData tempPlayerData = AppManager.instance.StorageManager.PitcherDataList.getByID( AppManager.instance.StoreManager.myTeamData.inactivePitcher[i] );
				if( tempPlayerData != null)
					AddNewRosterItem( AppManager.instance.StoreManager.myTeamData.inactivePitcher[i] );
			}
		}
	#endregion
}
