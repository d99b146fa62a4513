/*
 * Persists the team's saved state: currencies, play counters, unlock and tutorial flags, the
 * roster, per-mode progress objects and stats. It also holds inactive batter and pitcher id lists
 * that several methods share. Utils.isBatter decides which inactive list a player goes into,
 * IsPlayerInactive checks both lists, and UpdateStatsToRemoveOldPlayers and GetInactivePlayerStar
 * combine those lists with player records from AppManager.instance.StorageManager.
 * PitchingRotationData keeps a game counter per mode to rest pitchers, and StadiumData schedules
 * its next ready time on a GlobeData.dayTime boundary.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ゲームセーブデータのクラス
/// RosterData やデータを追加したものを扱います。
/// </summary>
public class MyTeamData : RWData
{
	//PrefsKey
	public static readonly string prefsKey = "MyTeamData";
	
	public int uniform = 1;//ユニホーム1-8
	public int bat = 1;//バット1-1
	
	public int money;//money
	public int gem;//ダイアモンド
	
	public int InningsPlayed;//シニング数
	public int autoPlayNum;//オート回数
	public int energyNum;//エネルギー回数
	public int iceWrapNum;//IceWrap回数
	
	public bool isFirst;//初起動
	public long firstTime;//初起動
	
	public int[] draftNum = new int[4];//ドラフト最小値
	public int dailyBonusId;//DailyBonus
	/// <summary>
	/// Not created here, so it must be assigned before AddNewlyAcquiredPlayerToTeam is called.
	/// </summary>
	public RosterData rosterData;//myTeamRoster
	public MySeasonData seasonData;//SeasonMode
	public MyCupData cupData;//Cup
	/// <summary>
	/// Streak state for SetCupReslut: 1 after one win, -1 after one loss, 0 right after a
	/// difficulty change.
	/// </summary>
	public int cupContinuousNum;//Cup 連続クリア回数
	public RewardData cupReward;//Cup報酬
	public long cupUpdateTime;
	public FreeAgentData freeAgentData;//FreeAgents

	public List<int> inactiveBatter = new List<int>();
	public List<int>inactivePitcher = new List<int>();

	public MatchResultData matchResult;//試合の結果
	public StadiumData stadiumData;//球場のレベル
	
	public bool unlockSeason;
	public bool unlockDailyTask;
	public bool unlockCup;
	public bool unlockBatterChallenge;
	public bool unlockField;
	
	public int coachLevel;//コーチのレベル
	public int ChallengeRecrod;//打者チャレンジof履歴
	public bool showTrade;//採用if表示
	
	public PitchingRotationData rotationData = new PitchingRotationData();
	/// <summary>
	/// Sized GlobeData.ClothNum + 1 so that indexes 0 through ClothNum are valid; batItem follows
	/// the same pattern with GlobeData.BatNum.
	/// </summary>
	public bool[] uniformItem = new bool[GlobeData.ClothNum + 1];//0:OK
	public bool[] batItem = new bool[GlobeData.BatNum + 1];
	
	public MyQuickData quickData = new MyQuickData();
	public int seasonYears = 2015;
	public int seasonDiffNum = 1;//Season
	public MyLevelDataAndDailyTask levelDataAndDailyTask = new MyLevelDataAndDailyTask();//Daily task
	public MyAchievementData achievementData = new MyAchievementData();//Achievement
	public MyStatsData statsData = new MyStatsData();//スタッツ
	public int cupDiffNum = 1;//Cup
	public DraftTypeData draftTypeData = new DraftTypeData();
	
	public MySaleData saleData = new MySaleData();
	
	public MyTutorials tutorialsData = new MyTutorials();
	
	public MyAdsData adsData = new MyAdsData();
	
	/// <summary>
	/// 追加したチーム選手を適切にチーム編成に入れます。
	/// </summary>
	/// <param name="strID">追加した選手のstrID</param>
	/// <param name="newRosterPos">If the addition displaced an existing roster player, then this function returns the new roster position desired for the displaced player.  Otherwise, it should return 'NONE' to indicate 'no change necessary'.</param>
	/// <returns>true if player should be added, otherwise false (i.e. platform should do nothing)</returns>
	public bool AddNewlyAcquiredPlayerToTeam(int strID, out ERosterPositionType newRosterPos)
	{
		// The placement decision, including newRosterPos, comes entirely from rosterData; this
		// method only forwards its result.
		bool hasDisplacedPlayer = rosterData.ReorganizeNewlyAcquiredPlayerOntoRosterAsMakesSense(strID, out newRosterPos);
		return hasDisplacedPlayer;
	}
	
	/// <summary>
	/// 未使用ロースターにプレイヤiを追加します。
	/// 打者であれば、inactiveBatterへ追加
	/// 投手であれば、inactivePitcherへ追加
	/// </summary>
	public void AddInactivePlayer(int playerId)
	{
		if(Utils.isBatter(playerId))
		{
			inactiveBatter.Add(playerId);
		}
		else
		{
			inactivePitcher.Add(playerId);
		}
	}
	
	/// <summary>
	/// 未使用ロースターにプレイヤiを削除します。
	/// 打者であれば、inactiveBatterを参照
	/// 投手であれば、inactivePitcherを参照
	/// </summary>
	public void RemoveInactivePlayer(int playerId)
	{
		if(Utils.isBatter(playerId))
		{
			// AddInactivePlayer does not check for duplicates, and List.Remove drops only the
			// first matching id and does nothing if the id is absent.
			inactiveBatter.Remove(playerId);
		}
		else
		{
			inactivePitcher.Remove(playerId);
		}
	}
	
	/// <summary>
	///カップ戦の結果を記録
	/// </summary>
	public void SetCupReslut(bool isChampion)
	{
		// Two wins in a row raise cupDiffNum (capped at 8) and two losses in a row lower it
		// (floored at 1); either way the streak resets to 0, so the next change needs two more
		// equal results. Example: from 0, a win sets 1 and a second win moves cupDiffNum from 3 to
		// 4 and resets to 0; a loss after one win just sets -1.
		if(isChampion)
		{
			//継続2回
			if(cupContinuousNum == 1)
			{
				if(cupDiffNum < 8)
				{
					cupDiffNum++;
				}
				cupContinuousNum = 0;
			}
			else
			{
				cupContinuousNum = 1;
			}
		}
		else
		{
			//継続2回
			if(cupContinuousNum == -1)
			{
				if(cupDiffNum > 1)
				{
					cupDiffNum--;
				}
				cupContinuousNum = 0;
			}
			else
			{
				cupContinuousNum = -1;
			}
		}
	}
	
	/// <summary>
	/// inactiveロースターの選手のスタッツを削除。
	/// </summary>
	public bool UpdateStatsToRemoveOldPlayers()
	{
		DictionaryOfStats d = statsData.playerStats;
		bool modified = false;
		
		if (d != null && d.Items != null)
		{
			int allGamesPlayed = statsData.team.Get(EStats.GamesPlayed);
			// Keys are copied into a list first, so entries can be removed from d.Items while the
			// loop runs.
			List<string> allPlayerIds = new List<string>(d.Items.Keys);
			for (int i = allPlayerIds.Count-1; 0 <= i; --i)
			{
				string playerKey = allPlayerIds[i];
				// int.Parse throws FormatException for a key that is not a whole number, so every
				// key in playerStats must be a numeric player id.
				int playerId = int.Parse(playerKey);
				// Only inactive players can be dropped; active players and ids that StorageManager
				// cannot find are kept.
				if (IsPlayerInactive(playerId))
				{
					PlayerData p = AppManager.instance.StorageManager.GetPlayerByID(playerId);
					if (p != null)
					{
						bool keep = false;
						int GamesPlayed = d.Get(playerKey, EStats.GamesPlayed);
						if (p.IsBatter())
						{
							// A batter is kept if he played at least half of the team's games:
							// with 24 team games, 12 keeps a batter and 11 does not.
							if ((GamesPlayed + GamesPlayed) >= allGamesPlayed)
							{
								keep = true;
							}
						}
						else
						{
							// A pitcher needs only one twelfth of the team's games: with 24 team
							// games, 2 appearances keep a pitcher.
							if ((GamesPlayed*12) >= allGamesPlayed)
							{
								keep = true;
							}
						}
						
						if (!keep)
						{
							d.Items.Remove(playerKey);
							modified = true;
						}
					}
				}
			}
		}
		
		return modified;
	}
	
	/// <summary>
	/// inactiveロースターに含まれる選手であればtrueを返します。
	/// </summary>
	public bool IsPlayerInactive(int key)
	{
		// Both lists are checked whatever the player's type.
		if(inactiveBatter.Contains(key))
		{
			return true;
		}
		if(inactivePitcher.Contains(key))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// ロースター外のプレイヤースターの合計を計算します。
	/// </summary>
	public int GetInactivePlayerStar()
	{
		// Sums OverallRating over both inactive lists, counting a repeated id once per occurrence;
		// returns 0 when both lists are empty.
		int star = 0;
		int num = inactiveBatter.Count;
		for(int i = 0;i < num;i++)
		{
			star += AppManager.instance.StorageManager.GetPlayerByID(inactiveBatter[i]).OverallRating;
		}
		num = inactivePitcher.Count;
		for(int i = 0;i < num;i++)
		{
			star += AppManager.instance.StorageManager.GetPlayerByID(inactivePitcher[i]).OverallRating;
		}
		return star;
	}
}
/// <summary>
/// チュートリアル
/// </summary>
public class MyTutorials{
	public bool firstMain;
	public bool firstPlay;
	public bool firstSeasonPlay;
	public bool firstHeatWrapReady;
	public bool firstSeasonKick;
	public bool firstCupKick;
	public bool firstChallengeKick;
	public bool firstDailyTaskMain;
	public bool firstFieldMain;
	public bool firstStatsMain;
	public bool firstDraftMain;
	public MyTutorials(){}
	
}
/// <summary>
///試合の投手を順番に管理
/// </summary>
public class PitchingRotationData
{	
	/// <summary>
	/// For each mode, maps a pitcher id string to the counter value at which that pitcher last
	/// started; the matching counter (quickNum, leagueNum, cupNum) starts at 1 and grows by one on
	/// each Set for that mode.
	/// </summary>
	public Dictionary<string,int> quickGame = new Dictionary<string, int>();
	public Dictionary<string,int> leagueGame = new Dictionary<string, int>();
	public Dictionary<string,int> cupGame = new Dictionary<string, int>();
	public int leagueNum = 1;
	public int quickNum = 1;
	public int cupNum = 1;

	void Judge(int playerNum,Dictionary<string,int>game,ref int num,ref bool flag)
	{
		if (game.ContainsKey(playerNum.ToString())) {
			// A pitcher is rested once the counter is at least five past his recorded start; a
			// pitcher with no record is available.
			if(num >= game[playerNum.ToString()] + 5){
				flag = true;
			}
		} else {
			flag = true;
		}
	}
		
	void SetPitcher(int playerNum,Dictionary<string,int> game,ref int num)
	{
		if (game.ContainsKey(playerNum.ToString())) {
			// If the pitcher is not yet rested, his old record is left in place, but the counter
			// still advances below.
			if(num >= game[playerNum.ToString()] + 5){
				game[playerNum.ToString()] = num;
			}
		} else {
			game.Add(playerNum.ToString(),num);
		}
		// Example: a pitcher recorded at 3 moves the counter to 4; after four more Set calls the
		// counter is 8, which equals 3 + 5, so IsActive returns true again.
		num++;
	}

	public void Set(int playerID,EMatchType matchType)
	{
		if (matchType == EMatchType.QuickGame) {
			SetPitcher (playerID, quickGame,ref quickNum);
		} else if (matchType == EMatchType.LeagueGame) {
			SetPitcher (playerID, leagueGame,ref leagueNum);
		} else if (matchType == EMatchType.CupGame) {
			SetPitcher (playerID, cupGame,ref cupNum);
		}
	}

	public bool IsActive(int playerID,EMatchType matchType)
	{
		bool isActive = false;
		if (matchType == EMatchType.QuickGame) {
			Judge (playerID, quickGame,ref quickNum,ref isActive);
		} else if (matchType == EMatchType.LeagueGame) {
			Judge (playerID, leagueGame,ref leagueNum,ref isActive);
		} else if (matchType == EMatchType.CupGame) {
			Judge (playerID, cupGame,ref cupNum,ref isActive);
		}
		return isActive;
	}
	
	public void UseIce(int playerNum,EMatchType matchType)
	{
		Dictionary<string,int>game = null;
		if (matchType == EMatchType.QuickGame) {
			game = quickGame;
		} else if (matchType == EMatchType.LeagueGame) {
			game = leagueGame;
		} else if (matchType == EMatchType.CupGame) {
			game = cupGame;
		}
		if (game.ContainsKey(playerNum.ToString())) {
			// -999 puts the record far below any counter, which starts at 1 and only grows, so
			// IsActive returns true for this pitcher at once.
			game[playerNum.ToString()] = -999;
		}
	}
}

/// <summary>
///リワードのデータ(保持はしない）
/// </summary>
public class RewardData
{
	public int type;//0:カード 1:ゲーム内通貨	2:ダイヤ
	public int id;
	public int num;
	
	public RewardData(){}
}
/// <summary>
///球場
/// </summary>
public class StadiumData {
	public int level;//レベル
	public long getTime;//獲得可能時間
	
	public StadiumData(){}
	
	public bool IsReady(){
		// The comparison is strict: at exactly getTime the stadium is not yet ready.
		if (Platform.GetServerTime () > getTime) {
			return true;
		}
		return false;
	}
	
	public void SetTime(){
		long now = Platform.GetServerTime();
		// Integer division rounds up to the next multiple of GlobeData.dayTime strictly after now:
		// with dayTime 100, now 250 gives 300 and now 300 gives 400.
		getTime = (now + (GlobeData.dayTime)) / GlobeData.dayTime * GlobeData.dayTime;
	}
}
