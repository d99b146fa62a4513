/*
 * Builds a pitching stats screen from two tables: the left one holds player names and the right
 * one holds one column per pitching stat. Refresh clears both tables and adds the header row. It
 * then gathers every player in the team stats with at least one out pitched and sorts them by the
 * stat in _sortColumn. Last, it adds one name row and one stat row per player, in sorted order.
 * Init builds the screen once through Refresh. The selection and sort fields keep their values
 * between refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsPitcherMenu : ShellMenu {
	
		public UIXTable LeftTable;
		public UIXTable RightTable;

		/// <summary>
		/// Column and row of the right table's selection, where -1 means none; Refresh restores the
		/// selection only when both are set.
		/// </summary>
		private int	selectedColumn = -1;
		private int	selection = -1;
	
		private int 	_lastSortColumn = -1;
		/// <summary>
		/// Index into the pitcherStats array in Refresh, so the default 1 sorts by InningsPitched;
		/// -1 makes Refresh sort by OutsPitched instead.
		/// </summary>
		private int 	_sortColumn = 1;
		/// <summary>
		/// True puts the largest value first; false puts the smallest first.
		/// </summary>
		private bool 	_bSortDescending = true;
		
	
		public GameObject	statsPlayerLeftRowHeaderItem;
		public GameObject	statsPlayerLeftRowItem;
		
		public GameObject	statsPlayerRightRowHeaderItem;
		public GameObject	statsPlayerRightRowItem;
		
		public GameObject 	titleBg;
	
		#region Private Methods
		
			private void AddLeftHeaderItem(string text) {
				
				GameObject obj = (GameObject)Object.Instantiate(statsPlayerLeftRowHeaderItem);
				if (obj != null) {
					obj.GetComponent<RankTitle>().Set(text);
					
					LeftTable.AddItem(obj, 0, null);
				}		
				
			}
	
			private void AddLeftItem(string text) {
				
				GameObject obj = (GameObject)Object.Instantiate(statsPlayerLeftRowItem);
				if (obj != null) {
					obj.GetComponent<RankTitle>().Set(text);
					
					LeftTable.AddItem(obj, 0, null);
				}		
				
			}
	
			/// <summary>
			/// The column index goes up only when an item is created, so each header lands in the
			/// next free column. Only column 0 gets a titleBg child as its backdrop.
			/// </summary>
			private void AddRightHeaderItems(List<string> headerItems) {
				
				int rightColumn = 0;
				foreach(string text in headerItems) {
					
					GameObject obj = (GameObject)Object.Instantiate(statsPlayerRightRowHeaderItem);
					if (obj != null) {
						obj.GetComponent<RankTitle>().Set(text);
						
						RightTable.AddItem(obj, rightColumn, null);
												
						if (rightColumn == 0) {
							GameObject	goBackground = (GameObject)Object.Instantiate(titleBg);
							goBackground.transform.parent = obj.transform;
							goBackground.transform.localPosition = new Vector3(453, 0, 0);
							goBackground.transform.localScale = Vector3.one;
						}
					
						rightColumn += 1;
					}
				}
			}
			
			/// <summary>
			/// Adds one data row in the same layout as AddRightHeaderItems. The list holds
			/// formatted stat values despite its parameter name.
			/// </summary>
			private void AddRightItems(List<string> headerItems) {
				
				int rightColumn = 0;
				foreach(string text in headerItems) {
					
					GameObject obj = (GameObject)Object.Instantiate(statsPlayerRightRowItem);
					if (obj != null) {
						obj.GetComponent<RankTitle>().Set(text);

						RightTable.AddItem(obj, rightColumn, null);
						
						if (rightColumn == 0) {
							GameObject	goBackground = (GameObject)Object.Instantiate(titleBg);
							goBackground.transform.parent = obj.transform;
							goBackground.transform.localPosition = new Vector3(453, 0, 0);
							goBackground.transform.localScale = Vector3.one;
						}
						
						rightColumn += 1;
					}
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
		}

		public override void Refresh() {
			
			
			// The order of this array fixes the column order and the meaning of _sortColumn.
			EStats[] pitcherStats = new EStats[] {	EStats.GamesPlayed, 
													EStats.InningsPitched, 
													EStats.Wins, 
													EStats.Losses, 
													EStats.CompleteGames, 
													EStats.Shutouts, 
													EStats.Saves, 
													EStats.PitchingHitsAllowed, 
													EStats.EarnedRuns, 
													EStats.PitchingStrikeoutsPer9Innings, 
													EStats.EarnedRunAverage, 
													EStats.Whip };
			
			int statCount = pitcherStats.Length;
			
			LeftTable.Clear();
			LeftTable.AddColumn();
			
			RightTable.Clear();
			
			List<string>	headerItems = new List<string>();
			for(int index = 0; index < statCount; ++index) {
				headerItems.Add(BaseballStatFormat.GetStatAbbreviation(pitcherStats[index]));	
			}
			// One right-table column per stat header, added before any item so AddItem has a
			// column for each index.
			for(int index=0; index < headerItems.Count; ++index) {
				RightTable.AddColumn();
			}
			
			if (selectedColumn != -1 && selection != -1) {
				RightTable.SetSelection(selectedColumn, selection, false);
			}	
			
			EStats currentSort = EStats.OutsPitched;
			
			if (_sortColumn != -1) {
				currentSort = pitcherStats[_sortColumn];
			}	
			
			AddLeftHeaderItem("PITCHING");
			
			AddRightHeaderItems(headerItems);
			
			DictionaryOfStats selectedDataSet = AppManager.instance.StoreManager.myTeamData.statsData.playerStats;
	
			List<int> sortedIDs = new List<int>();
			List<float> sortedValues = new List<float>();
			
			// Players with no outs pitched are left out. Each key must parse as an int. The
			// formatted sort stat must parse as a float, or float.Parse throws.
			foreach (string key in selectedDataSet.Items.Keys)
			{
				int outsPitched = selectedDataSet.Get(key, EStats.OutsPitched);
				
				if (outsPitched > 0)
				{
					int playerID = int.Parse(key);
					
					sortedIDs.Add(int.Parse(key));
					sortedValues.Add(float.Parse(BaseballStatFormat.GetFormattedPlayerStat(playerID, currentSort, selectedDataSet)));	
				}
			}
			
			int totalPlayers = sortedIDs.Count;
			
			// Exchange sort on two parallel lists, which swap together so each ID stays with its
			// value. Equal values never swap. Descending example: [2.5, 4.0, 3.1] becomes [4.0,
			// 2.5, 3.1] at outer 0, then [4.0, 3.1, 2.5] at outer 1.
			for(int outer = 0; outer < totalPlayers-1; outer++) {
				for (int inner = outer+1; inner < totalPlayers; inner++) {
					
					bool bOut = false;
					
					if ( _bSortDescending == true ) {
						if ( sortedValues[inner] > sortedValues[outer] ) 
							bOut = true;
						}
					else {
						if ( sortedValues[inner] < sortedValues[outer] ) 
							bOut = true;
						}
					
					if ( bOut == true ) {
						int tempID = sortedIDs[inner];
						sortedIDs[inner] = sortedIDs[outer];
						sortedIDs[outer] = tempID;
						
						float tempValue = sortedValues[inner];
						sortedValues[inner] = sortedValues[outer];
						sortedValues[outer] = tempValue;
					}
				}
			}
			
			for(int index = 0; index < totalPlayers; ++index) {
				
				int playerID = sortedIDs[index];
				
				PlayerData playerData = AppManager.instance.StorageManager.PitcherDataList.getByID(playerID);
				
				// Shortens the name to first initial, a dot and the second word, so "First Last"
				// becomes "F.Last". A name with no space throws an index error, and words after
				// the second are dropped.
				string[] nameParts = playerData.PlayerName.Split(new char[] {' '});
				string name = nameParts[0][0] + "." + nameParts[1];
				
				AddLeftItem(name);
				
				List<string> statsItems = new List<string>();
				
				int totalItems = pitcherStats.Length;
				
				// Formats the stats in the same order as the headers so each value lines up under
				// its column.
				for (int statsIndex = 0; statsIndex < totalItems; ++statsIndex) {
					string formattedValue = BaseballStatFormat.GetFormattedPlayerStat(playerID, pitcherStats[statsIndex], selectedDataSet);
					statsItems.Add(formattedValue);
				}
				
				AddRightItems(statsItems);
				
			}
		
		}
	#endregion
}
