/*
 * Holds one season for 18 teams in six districts of three, where id 0 is the player's own team and
 * the other ids index rosterData as id − 1. Init sizes the arrays and SetSchedule draws the
 * opponents, and gameNum then walks through schedule. Once victory is filled, SetRegularRank
 * orders each district. The postseason calls SetFinalFirstArry, SetFinalSecordArry and
 * SetFinalThirdArry in that order, and each fills the next bracket from the last one and raises
 * finalNum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// シーズンモードのデータ
/// </summary>
public class MySeasonData
{
	public RosterData[] rosterData;//全試合RosterData
	public int gameNum;//試合数
	/// <summary>
	/// Values below 18 are home games against that opponent index, and 18 is added for away games.
	/// </summary>
	public int[] schedule;//全試合日程
	public int[] districtNum;//地区、リーグ
	public int[] hashNum;//ソートなしチーム番号
	public int[] victory;//勝利数

	public int finalNum;
	public int[] finalFirstOrder;//ファーストラウンド順
	public int[] finalSecondOrder;//準決勝順
	public int[] finalThirdOrder;//決勝順
	public int[][] regularRank;//地区レギュラーシーズン順
	public int[] finalVictory;//ポストシーズン勝利
	public int[] finalLose;//ポストシーズン敗北
	public int[] finalOrder;//ポストシーズン対戦相手
	public int resetGameNum;//次Reset時間
	public int resetTime;//Reset回数
	public SeasonType type;//ゲームのタイプ

	public MySeasonData(){}
	
	/// <summary>
	///シーズンモードのデータを初期化する。
	/// </summary>
	public void Init(SeasonType type){
		AppManager.instance.StoreManager.myTeamData.seasonYears++;//year
		gameNum = 1;
		districtNum = new int[18];
		hashNum = new int[18];
		victory = new int[18];
		
		// Adjacent slots (0,1), (2,3)… play each other, and the winner of pair k goes to slot k of
		// the next array.
		finalFirstOrder = new int[8];
		finalSecondOrder = new int[4];
		finalThirdOrder = new int[2];
		regularRank = new int[6][];
		for (int i = 0; i < 6; i++) {
			regularRank[i] = new int[3];
		}
		finalNum = 0;/*0:レギューラシーズン 1：ファーストラウンド 2:準決勝 3:決勝　*/
		finalVictory = new int[4];
		finalLose = new int[4];
		finalOrder = new int[4];

		this.type = type;
	}

	//ゲーム差を獲得
	public int GetGb (int id)
	{
		// Example: a district leader with 20 wins and this team with 17 gives 3. SetRegularRank
		// must have run first.
		int district = districtNum [id] / 3;
		int firstNum = regularRank [district] [0];
		return victory [firstNum] - victory [id];
	}

	//チーム順位を獲得
	public int GetRank (int teamNum)
	{
		int[] rankNum = GetRankByDistrict (districtNum[teamNum] / 3);
		if (rankNum [0] == teamNum) {
			return 1;
		}
		if (rankNum [1] == teamNum) {
			return 2;
		}
		return 3;
	}

	public RosterData GetRosterData()
	{
		int teamNum;
		// In the postseason the opponent comes from the current bracket, not from the 1-based
		// gameNum.
		if (finalNum == 0) {
			teamNum = GetTeamNum (gameNum);
		} else {
			teamNum = GetFinalTeamNum ();
		}
		return rosterData [teamNum - 1];
	}

	public int GetTeamNum(int num)
	{
		int opponent = schedule [num - 1];
		if (opponent >= 18) {
			opponent -= 18;
		}
		return hashNum [opponent];
	}

	//ポストシーズン対戦相手のチーム番号を取得
	public int GetFinalTeamNum()
	{
		if (finalNum == 1) {
			// finalOrder[finalNum - 1] is the own team's slot in this round. XOR 1 gives its
			// partner, so slot 3 pairs with 2 and slot 4 pairs with 5.
			return finalFirstOrder[finalOrder[finalNum - 1] ^ 1];
		}
		if (finalNum == 2) {
			return finalSecondOrder[finalOrder[finalNum - 1] ^ 1];
		}
		return finalThirdOrder[finalOrder[finalNum - 1] ^ 1];
	}

	public bool IsHomeTeam()
	{
		if (schedule [gameNum - 1] < 18) {
			return true;
		}
		return false;
	}

	public bool IsHomeTeamInFinal()
	{
		bool single = false;
		int teamNum = GetFinalTeamNum ();
		// The team with at least as many wins (ties go to the own team) hosts the 1st, 3rd, 5th…
		// game of the round, counted by finalVictory plus finalLose.
		if (victory [0] >= victory [teamNum]) {
			single = true;
		}
		if (single){
			if ((finalVictory[finalNum] + finalLose[finalNum]) % 2 == 0) {
				return true;
			}
			else {
				return false;
			}
		} else {
			if ((finalVictory[finalNum] + finalLose[finalNum]) % 2 == 0) {
				return false;
			}
			else {
				return true;
			}
		}
	}

	public int GetDateMonth (int gameNum)
	{
		if (type == SeasonType.SHORT) {
			// A short season's game number is first mapped through ShortDateNum onto the full
			// calendar.
			gameNum = GlobeData.ShortDateNum [gameNum - 1];
		}
		return GlobeData.SeasonMonth [gameNum - 1];
	}

	public int GetDateDay (int gameNum)
	{
		if (type == SeasonType.SHORT) {
			gameNum = GlobeData.ShortDateNum [gameNum - 1];
		}
		return GlobeData.SeasonDay [gameNum - 1];
	}

	bool SameLeagueDifferentRegion(int x,int y)
	{
		if (SameLeagueSameRegion(x,y)){
			return false;
		}
		// Ids 0–8 form one league (districts 0–2) and ids 9–17 form the other, so district d is
		// matched with district d + 3.
		if (x < 9 && y < 9) {
			return true;
		} else if (x >= 9 && y >= 9) {
			return true;
		}
		return false;
	}

	bool SameLeagueSameRegion(int x,int y)
	{
		if (x / 3 == y / 3) {
			return true;
		}
		return false;
	}

	bool DifferentLeagueSameRegion(int x,int y)
	{
		if (x < y){
			if (x / 3 + 3 == y /3){
				return true;
			}
		}
		else{
			if (y / 3 + 3 == x /3){
				return true;
			}
		}
		return false;
	}

	public void SetSchedule(int id){
		if (type == SeasonType.REGULAR) {
			schedule = new int[30];
		} else if (type == SeasonType.SHORT) {
			schedule = new int[8];
		}

		List<int> sameNum = new List<int> ();
		List<int> sameRegionNum = new List<int> ();
		List<int> sameLeagueNum = new List<int> ();

		// Each rival goes into one pool both as i (home) and as i + 18 (away). The two district
		// rivals go in three times each, giving 12 entries. The six other teams of the league give
		// 12 and the matching district of the other league gives 6, so there are 30 in all.
		for (int i = 0; i < 18; i++) {
			if (i == id){
				continue;
			}
			if (SameLeagueSameRegion(i,id)){
				for (int j =0;j < 3;j++){
					sameNum.Add (i);
					sameNum.Add (i+18);
				}
			} else if (SameLeagueDifferentRegion(i,id)){
				sameRegionNum.Add(i);
				sameRegionNum.Add(i+18);
			} else if (DifferentLeagueSameRegion(i,id)){
				sameLeagueNum.Add (i);
				sameLeagueNum.Add (i+18);
			}
		}
		int num;
		int rNum;
		if (type == SeasonType.REGULAR) {
			for (int i = 0; i < 30; i++) {
				// The table picks which pool feeds each game, and Remove drops one copy of the
				// drawn entry. The table must not ask a pool for more entries than it holds.
				if (GlobeData.SeasonSchedule [i] == 0) {
					rNum = sameNum.Count;
					num = UnityEngine.Random.Range (0, rNum);
					schedule [i] = sameNum [num];
					sameNum.Remove (schedule [i]);
				} else if (GlobeData.SeasonSchedule [i] == 1) {
					rNum = sameRegionNum.Count;
					num = UnityEngine.Random.Range (0, rNum);
					schedule [i] = sameRegionNum [num];
					sameRegionNum.Remove (schedule [i]);
				} else if (GlobeData.SeasonSchedule [i] == 2) {
					rNum = sameLeagueNum.Count;
					num = UnityEngine.Random.Range (0, rNum);
					schedule [i] = sameLeagueNum [num];
					sameLeagueNum.Remove (schedule [i]);
				}
			}
		} else if (type == SeasonType.SHORT) {
			for (int i = 0; i < 8; i++) {
				if (GlobeData.SeasonShortSchedule [i] == 0) {
					rNum = sameNum.Count;
					num = UnityEngine.Random.Range (0, rNum);
					schedule [i] = sameNum [num];
					sameNum.Remove (schedule [i]);
				} else if (GlobeData.SeasonShortSchedule [i] == 1) {
					rNum = sameRegionNum.Count;
					num = UnityEngine.Random.Range (0, rNum);
					schedule [i] = sameRegionNum [num];
					sameRegionNum.Remove (schedule [i]);
				} else if (GlobeData.SeasonShortSchedule [i] == 2) {
					rNum = sameLeagueNum.Count;
					num = UnityEngine.Random.Range (0, rNum);
					schedule [i] = sameLeagueNum [num];
					sameLeagueNum.Remove (schedule [i]);
				}
			}
		}
	}

	public int GetMaxNum (int x,int y,int num)
	{
		// Starting at -100 lets the first district win the comparison. The strict < keeps the
		// earlier district on a tie, so second-placed teams with 11, 13 and 13 wins return the one
		// from district 1.
		int rTemp = -1;
		int vTemp = -100;
		for (int i = x; i <= y; i++) {
			if(vTemp < victory[regularRank[i][num]]){
				vTemp = victory [regularRank [i] [num]];
				rTemp = regularRank [i] [num];
			}
		}
		return rTemp;
	}

	public void SetFinalSecordArry()
	{
		finalNum = 2;
		for (int i = 0; i < 8; i += 2) {
			// The own team's pair is not simulated. Its position is stored in finalOrder[1] and 0
			// is set as the pair's winner.
			if (finalFirstOrder[i] == 0 || finalFirstOrder[i + 1] == 0) {
				finalOrder[1] = i / 2;
				finalSecondOrder[i / 2] = 0;
			} else {
				int firstTeam = finalFirstOrder [i];
				int secondTeam = finalFirstOrder [i + 1];
				int firstScore,secondScore;
				// True sends the pair's first team on, and false sends the second; the scores are
				// unused.
				bool isSingle = AppManager.instance.AutoGame (rosterData[firstTeam-1],rosterData[secondTeam-1],out firstScore,out secondScore);
				if (isSingle) {	
					finalSecondOrder [i / 2] = firstTeam;
				} else {
					finalSecondOrder [i / 2] = secondTeam;
				}
			}
		}
	}

	public void SetFinalThirdArry()
	{
		finalNum = 3;
		for (int i = 0; i < 4; i += 2) {
			if (finalSecondOrder[i] == 0 || finalSecondOrder[i + 1] == 0) {
				finalOrder[2] = i / 2;
				finalThirdOrder[i / 2] = 0;
			} else {
				int firstTeam = finalSecondOrder [i];
				int secondTeam = finalSecondOrder [i + 1];
				int firstScore,secondScore;
				bool isSingle = AppManager.instance.AutoGame (rosterData[firstTeam-1],rosterData[secondTeam-1],out firstScore,out secondScore);
				if (isSingle) {	
					finalThirdOrder [i / 2] = firstTeam;
				} else {
					finalThirdOrder [i / 2] = secondTeam;
				}
			}
		}
	}

	//ファーストラウンドの対戦を設定　自チームが進出していればtrue
	public bool SetFinalFirstArry()
	{
		finalNum = 1;
		// Slot 0 is the top district winner of districts 0–2 and faces slot 1, the best
		// second-placed team there. Slots 2 and 3 are the other two winners. Slots 4–7 repeat this
		// for districts 3–5.
		finalFirstOrder[0] = GetMaxNum (0,2,0);
		finalFirstOrder[1] = GetMaxNum (0,2,1);
		if (finalFirstOrder[0] == regularRank [0] [0]) {
			finalFirstOrder [2] = regularRank [1] [0];
			finalFirstOrder [3] = regularRank [2] [0];
		} else if (finalFirstOrder[0] == regularRank [1] [0]) {
			finalFirstOrder [2] = regularRank [0] [0];
			finalFirstOrder [3] = regularRank [2] [0];
		} else {
			finalFirstOrder [2] = regularRank [0] [0];
			finalFirstOrder [3] = regularRank [1] [0];
		}
		
		finalFirstOrder[4] = GetMaxNum (3,5,0);
		finalFirstOrder[5] = GetMaxNum(3,5,1);
		if (finalFirstOrder[4] == regularRank [3] [0]) {
			finalFirstOrder [6] = regularRank [4] [0];
			finalFirstOrder [7] = regularRank [5] [0];
		} else if (finalFirstOrder[4] == regularRank [4] [0]) {
			finalFirstOrder [6] = regularRank [3] [0];
			finalFirstOrder [7] = regularRank [5] [0];
		} else {
			finalFirstOrder [6] = regularRank [3] [0];
			finalFirstOrder [7] = regularRank [4] [0];
		}
		
		// finalOrder[0] stores the own team's slot for GetFinalTeamNum. A result of false means
		// the own team missed the postseason.
		for (int i = 0; i< 8; i++) {
			if(finalFirstOrder[i] == 0){
				finalOrder[0] = i;
				return true;
			}
		}
		return false;
	}

	//勝利数で設定
	public void SetRegularRank ()
	{
		// Setting fields on the fresh array requires MyNode to be a value type.
		MyNode[] myNode = new MyNode[18];
		for (int i = 0; i < 18; i++) {
			myNode [i].id = i;
			myNode [i].num = victory [i];
		}
		// 優先度の高い順にソート
		Array.Sort (myNode);
		int[] districtRank = new int[6];
		// Teams are placed in sorted order, and districtRank counts the filled places per district
		// (0–2, since each district has three teams).
		for (int i = 0; i < 18; i++) {
			int num = districtNum [myNode [i].id] / 3;
			regularRank [num] [districtRank [num]++] = myNode [i].id;
		}
	}

	//地区の順位縮取得
	public int[] GetRankByDistrict (int num)
	{
		return regularRank[num];		
	}
}
