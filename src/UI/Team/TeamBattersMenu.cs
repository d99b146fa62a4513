/*
 * Shows the batter roster in one table, in three parts: nine lineup positions, three substitutes
 * and inactive batters. It builds on TeamMenu's row helpers and swap handling. On entry it may
 * show a one-time trade request, then scrolls to the top.
 */
using UnityEngine;

public class TeamBattersMenu : TeamMenu {

	#region Base Class Members
		public override void Init() {
	
			base.Init();
			
			// TeamMenu.Init already calls the virtual Refresh, so this call builds the list a
			// second time.
			Refresh();
		}
	
		public override void OnEnter() {

			base.OnEnter();
			
			// showTrade is set before the dialog shows, so the request appears at most once until
			// something resets the flag.
			if ( AppManager.instance.StoreManager.myTeamData.showTrade == false )
			{
				int inactivePlayerStarNum = AppManager.instance.StoreManager.myTeamData.GetInactivePlayerStar();
				if ( inactivePlayerStarNum >= GlobeData.InactivePlayerStarNum[3] ) {
					AppManager.instance.StoreManager.myTeamData.showTrade = true;
					ShellManager.instance.ShowDialogRequest(RequestType.Inactive, AppManager.instance.StorageManager.TradePlayer, null );
				}
			}
			table.SetScrollY(0);
		}
	
		public override void Refresh() {
		
			RosterData rosterData = AppManager.instance.StoreManager.myTeamData.rosterData;
	
			table.Clear();	
			
			table.SetScrollY(0);
			
			AddRosterTitle( "LINEUP" );
			AddNewRosterItem( rosterData.Catcher );
			AddNewRosterItem( rosterData.FirstBase );
			AddNewRosterItem( rosterData.SecondBase );
			AddNewRosterItem( rosterData.ThirdBase );
			AddNewRosterItem( rosterData.Shortstop );
			AddNewRosterItem( rosterData.LeftField );
			AddNewRosterItem( rosterData.CenterField );
			AddNewRosterItem( rosterData.RightField );
			AddNewRosterItem( rosterData.DesignatedHitter );
			
			AddRosterTitle( "SUBSTITUTES" );
			AddNewRosterItem( rosterData.Sub1 );
			AddNewRosterItem( rosterData.Sub2 );
			AddNewRosterItem( rosterData.Sub3 );
	
			AddRosterTitle( "INACTIVE" );
			// Keeps an inactive ID only if the batter list finds it and it is a batter.
			for(int i = 0; i < AppManager.instance.StoreManager.myTeamData.inactiveBatter.Count ; i++)
			{
				
				PlayerData tempPlayerData = AppManager.instance.StorageManager.BatterDataList.getByID( AppManager.instance.StoreManager.myTeamData.inactiveBatter[i] );
				if(tempPlayerData != null && tempPlayerData.IsBatter())
					AddNewRosterItem( AppManager.instance.StoreManager.myTeamData.inactiveBatter[i] );
			}
		}
	#endregion

}
