/*
 * Tracks level-up tasks and three daily tasks, advancing their counters from gameplay events. Task
 * definitions come from StorageManager: GetLevelUp(levelNum) gives the three level tasks and
 * GetDailyTask(dailyTaskID[i]) each daily one. UpdateByHitResult stores the two-strike and
 * fall-out context, then reports behavior codes through UpdateBehavior, which fans each one out to
 * UpdateLevelUpAndDailyTask; that routes matching slots to judgeLevelUp and judgeDailyTask, which
 * bump counters and raise completion flags. ShouldLevlUp turns true once all three level flags are
 * set, and UpdateDailyTask rolls new daily tasks once updateTime has passed.
 */
using System;

public class MyLevelDataAndDailyTask
{
	/// <summary>
	/// Tick value after which ShouldUpdateDailyTask reports that new daily tasks are due.
	/// </summary>
	public long updateTime;
	public int levelNum=1;	
	/// <summary>
	/// Context from the latest UpdateByHitResult, read by UpdateBehavior to also count the
	/// two-strike and fall-out task types.
	/// </summary>
	private bool isTwoStrike;
	private bool isFallOut;
	/// <summary>
	/// Each per-slot array holds three entries, one per level or daily slot; flagDailyTask marks a
	/// completed daily task and flagCollect marks its reward as taken.
	/// </summary>
	public bool[] flagLevelTask=new bool[3];
	public int[] numLevelTask=new int[3];	
	public bool[] flagDailyTask=new bool[3];
	public bool[] flagCollect=new bool[3];	
	public int[] numDailyTask=new int[3];
	public int[] dailyTaskID=new int[3];	
	public RewardData[] rewardDailyTask=new RewardData[3];
	
	public MyLevelDataAndDailyTask()
	{
	}
	
	public bool ShouldUpdateDailyTask()
	{
		return (DateTime.Now.Ticks > updateTime);		
	}
	
	/// <summary>
	/// Daily tasks completed but with the reward not yet collected, which is the number of rewards
	/// waiting.
	/// </summary>
	public int GetDailyCollectNum()
	{
		int num=0;
		for (int i=0; i<3; i++) 
		{
			if (!flagCollect[i]&&flagDailyTask[i]) {
				num++;
			}
		}		
		return num;
	}
	
	/// <summary>
	/// When the level's tasks are found, a BehaviorGame slot reads as 0 here; other types, or a
	/// null lookup, return the stored counter.
	/// </summary>
	public int GetNumLevelTask(int num)
	{
		TaskStats[] taskStats = AppManager.instance.StorageManager.LevelDataList.GetLevelUp (levelNum);
		if (taskStats != null && taskStats[num].task == ETask.BehaviorGame) {
			return 0;
		}		
		return numLevelTask[num];
	}
	
	public int GetNumDailyTask(int num)
	{		
		TaskStats taskStats = AppManager.instance.StorageManager.DailyTaskDataList.GetDailyTask (dailyTaskID[num]);
		if (taskStats.task == ETask.BehaviorGame) {
			return 0;
		}		
		return numDailyTask[num];
	}
	
	/// <summary>
	/// Zeroes only BehaviorGame counters, level and daily, keeping other task types' progress; a
	/// null level lookup skips just the level part.
	/// </summary>
	public void InitBehaviorGame()
	{
		TaskStats[] taskStats = AppManager.instance.StorageManager.LevelDataList.GetLevelUp (levelNum);
		for (int i = 0; i < 3; i++) {
			if (taskStats==null) {
				break;
			}
			if (taskStats [i].task == ETask.BehaviorGame) {
				numLevelTask [i] = 0;
			}
		}	
		
		for (int i = 0; i < 3; i++) {			
			if (AppManager.instance.StorageManager.DailyTaskDataList.GetDailyTask (dailyTaskID[i]).task == ETask.BehaviorGame) {
				numDailyTask [i] = 0;
			}
		}			
	}
	
	/// <summary>
	/// Clears daily counters and flags, schedules the next refresh, and draws one task id from each
	/// of three id ranges.
	/// </summary>
	public void UpdateDailyTask()
	{

		InitDaily ();
		
		// Tomorrow's ticks are truncated to a multiple of dayTime, then 4 hours are added. With D
		// for dayTime: now at 10.5D gives tomorrow 11.5D, truncated to 11D, so the refresh falls
		// at 11D plus 4*hourTime.
		updateTime=DateTime.Now.AddDays(1).Ticks/GlobeData.dayTime*GlobeData.dayTime + 4*GlobeData.hourTime;
		
		// Integer Random.Range excludes its upper bound, so the slots get ids 0-6, 7-12 and 13-19
		// and never overlap.
		dailyTaskID[0]=UnityEngine.Random.Range(0,7);
		dailyTaskID[1]=UnityEngine.Random.Range(7,13);
		dailyTaskID[2]=UnityEngine.Random.Range(13,20);
		
		for (int i=0; i<3; i++) {
			// Each slot gets the result of GetReward(10) and starts uncollected.
			rewardDailyTask[i]=AppManager.instance.StorageManager.RewardsPackDataList.GetReward(10);
			flagCollect[i]=false;
		}
	}
	
	public void InitDaily()
	{
		for (int i=0; i<3; i++) {
			numDailyTask[i]=0;
			flagDailyTask[i]=false;
		}			
	}

	/// <summary>
	/// Moves up one level and clears the three level slots; the next GetLevelUp(levelNum) lookup
	/// returns the new level's tasks.
	/// </summary>
	public void SetLevelUp()
	{		
		levelNum++;
		InitLevel();
	}
	
	/// <summary>
	/// Number of completed level tasks, 0 to 3.
	/// </summary>
	public int GetTaskNum()
	{
		int num=0;
		for (int i=0; i<3; i++) {
			if (flagLevelTask[i]) {
				num++;
			}
		}	
		return num;		
	}
	
	public void InitLevel()
	{
		for (int i=0; i<3; i++) {
			numLevelTask[i]=0;	
			flagLevelTask[i]=false;
		}
	}
	
	public bool ShouldLevlUp()
	{
		return flagLevelTask[0]&&flagLevelTask[1]&&flagLevelTask[2];
	}

	/// <summary>
	/// Sends one event to each level and daily slot whose task type equals task. num is the amount
	/// or value; for the counting types num1 and num2 must equal the task's own fields, so the -1
	/// defaults only match tasks whose fields are -1. A null level lookup skips the level slots,
	/// but daily slots are still checked.
	/// </summary>
	public void UpdateLevelUpAndDailyTask(ETask task,int num=-1,int num1=-1,int num2=-1)
	{				
		//一级升等任务
		TaskStats[] levelRes = AppManager.instance.StorageManager.LevelDataList.GetLevelUp (levelNum);
		for (int i = 0; i < 3; i++) {
			if (levelRes==null) {
				break;
			}
			if (levelRes[i].task == task) {
				judgeLevelUp(i,levelRes[i],num,num1,num2);
			}
		}
		
		//二级每日任务
		for (int i = 0; i < 3; i++) {
			TaskStats dailyRes = AppManager.instance.StorageManager.DailyTaskDataList.GetDailyTask (dailyTaskID[i]);
			if (dailyRes.task == task) {
				judgeDailyTask(i,dailyRes,num,num1,num2);
			}
		}
	}	
	
	/// <summary>
	/// Counting types add num when num1 and num2 match, and complete once the counter reaches
	/// statsNum; the threshold types complete when num alone reaches statsNum; SeasonRank completes
	/// when num is at or below statsNum; Shutout and the season types complete on any call;
	/// PitchesStrikeOut needs num exactly equal. Example: a Behavior task with statsNum 5 completes
	/// on the fifth matching call with num 1. Flags are only set true here, so a change means the
	/// task just completed, and one analytics event is logged with its task id.
	/// </summary>
	private void judgeDailyTask(int i,TaskStats three,int num,int num1,int num2)
	{		
		bool oldFlag = flagDailyTask [i];
		switch(three.task)
		{
		case ETask.Behavior:			
			if (three.num1 == num1 && three.num2 == num2) {
				numDailyTask [i] += num;	
				if (numDailyTask [i] >= three.statsNum) {					
					flagDailyTask [i] = true;						
				}
			}				
			break;
		case ETask.BehaviorGame:
			if (three.num1 == num1 && three.num2 == num2) {
				numDailyTask [i] += num;	
				if (numDailyTask [i] >= three.statsNum) {					
					flagDailyTask [i] = true;						
				}
			}				
			break;				
		case ETask.Scores:		
		case ETask.ScoresByBehavior:
		case ETask.BehaviorIn2Strike:
		case ETask.BehaviorInFallOut:
		case ETask.StrikeOutInBasesLoaded:
		case ETask.WinGame:		
		case ETask.Draft:
			if (three.num1 == num1 && three.num2 == num2) {
				numDailyTask [i] += num;	
				if (numDailyTask [i] >= three.statsNum) {					
					flagDailyTask [i] = true;						
				}
			}				
			break;				
		case ETask.ScoresPerGame:	
		case ETask.ScoreInChallenge:
		case ETask.HitStreakInChallenge:
		case ETask.ShutoutAndScores:
		case ETask.CupRound:
			if (num >= three.statsNum) {					
				flagDailyTask [i] = true;						
			}
			break;
		case ETask.SeasonRank:
			if (num <= three.statsNum) {					
				flagDailyTask [i] = true;						
			}
			break;				
		case ETask.Shutout:			
		case ETask.RegluarSeason:
		case ETask.SeasonFianl:
			flagDailyTask [i] = true;								
			break;				
		case ETask.PitchesStrikeOut:
			if (num == three.statsNum) {					
				flagDailyTask [i] = true;							
			}
			break;			
		}
		
		if (oldFlag != flagDailyTask [i]) {
			Platform.FlurryLogEvent(Flurry.Task, FlurryType.TaskComplete, dailyTaskID[i]);
		}
	}
	
	/// <summary>
	/// Same rules as judgeDailyTask for level slot i; the logged value packs level and slot, so
	/// level 3 slot 2 logs 32.
	/// </summary>
	private void judgeLevelUp(int i,TaskStats three,int num,int num1,int num2)
	{		
		bool oldFlag = flagLevelTask[i];
		
		switch(three.task)
		{
		case ETask.Behavior:			
			if (three.num1 == num1 && three.num2 == num2) {
				numLevelTask[i]+=num;	
				if (numLevelTask[i] >= three.statsNum) {					
					flagLevelTask[i]=true;						
				}
			}				
			break;
		case ETask.BehaviorGame:
			if (three.num1 == num1 && three.num2 == num2) {
				numLevelTask[i]+=num;	
				if (numLevelTask[i] >= three.statsNum) {					
					flagLevelTask[i]=true;						
				}
			}				
			break;				
		case ETask.Scores:		
		case ETask.ScoresByBehavior:
		case ETask.BehaviorIn2Strike:
		case ETask.BehaviorInFallOut:
		case ETask.StrikeOutInBasesLoaded:
		case ETask.WinGame:		
		case ETask.Draft:
			if (three.num1 == num1 && three.num2 == num2) {
				numLevelTask[i]+=num;	
				if (numLevelTask[i] >= three.statsNum) {					
					flagLevelTask[i]=true;						
				}
			}				
			break;				
		case ETask.ScoresPerGame:	
		case ETask.ScoreInChallenge:
		case ETask.HitStreakInChallenge:
		case ETask.ShutoutAndScores:
		case ETask.CupRound:
			if (num >= three.statsNum) {					
				flagLevelTask[i]=true;						
			}
			break;
		case ETask.SeasonRank:
			if (num <= three.statsNum) {					
				flagLevelTask[i]=true;						
			}
			break;				
		case ETask.Shutout:			
		case ETask.RegluarSeason:
		case ETask.SeasonFianl:
			flagLevelTask[i]=true;								
			break;				
		case ETask.PitchesStrikeOut:
			if (num == three.statsNum) {					
				flagLevelTask[i]=true;							
			}
			break;			
		}
		
		if (oldFlag != flagLevelTask[i]) {
			Platform.FlurryLogEvent(Flurry.Level, FlurryType.LevelLevel, levelNum*10+i);
		}
		
	}	
	
	/// <summary>
	/// num1 is a behavior code. It goes out as a Behavior event with num2 at -1, then as
	/// BehaviorGame with the code in num2 and num1 0, and again with num1 1, 2 or 3 for a league,
	/// cup or quick game; other match types get only the 0 report.
	/// </summary>
	public void UpdateBehavior(int num,int num1)
	{		
		UpdateLevelUpAndDailyTask(ETask.Behavior, num, num1);
		UpdateLevelUpAndDailyTask(ETask.BehaviorGame, num, 0, num1);
		switch(AppManager.instance.ActiveGame.Matchup)
		{
		case EMatchType.LeagueGame:
			UpdateLevelUpAndDailyTask(ETask.BehaviorGame, num, 1, num1);			
			break;
		case EMatchType.CupGame:
			UpdateLevelUpAndDailyTask(ETask.BehaviorGame, num, 2, num1);			
			break;
		case EMatchType.QuickGame:
			UpdateLevelUpAndDailyTask(ETask.BehaviorGame, num, 3, num1);		
			break;
		}
		if (isTwoStrike) {			
			UpdateLevelUpAndDailyTask(ETask.BehaviorIn2Strike, num, num1);		
		}
		if (isFallOut) {			
			UpdateLevelUpAndDailyTask(ETask.BehaviorInFallOut, num, num1);		
		}
	}
	
	/// <summary>
	/// The context flags are stored first because every UpdateBehavior call below reads them. In
	/// hitting style each result counts code 0, then maps result types to further codes and reports
	/// run totals; otherwise code 1 is counted, strikeouts also report their strike count, and
	/// pitching results map to their own codes.
	/// </summary>
	public void UpdateByHitResult(BaseballSim.EHitResult hitResult,int iRuns,bool TwoStrike,bool isFallOut,bool allBase,bool isDoublePlay)
	{
		isTwoStrike = TwoStrike;
		this.isFallOut = isFallOut;
		
		//记录击球次数
		if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall) {			
			UpdateBehavior (1, 0);
		} else {
			// 记录投球次数
			if (hitResult == BaseballSim.EHitResult.Strikeout) {

				// Counts true entries of pitchFlag; a PitchesStrikeOut task completes only on an
				// exact match, e.g. three flagged pitches meet a statsNum of 3.
				int cntPitches = GameplayManager.Instance.pitchFlag.Length;
				int cntStrikes = 0;
				for (int i=0; i<cntPitches; ++i) {
					if (GameplayManager.Instance.pitchFlag[i])
						++cntStrikes;
				}
				UpdateLevelUpAndDailyTask(ETask.PitchesStrikeOut, cntStrikes);
			}

			UpdateBehavior (1, 1);	
		}
		

		//记录总次数
		
		if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall) {
			switch (hitResult) {
			case BaseballSim.EHitResult.HomeRun:
				UpdateBehavior (1, 10);
				UpdateBehavior (1, 7);
				break;
			case BaseballSim.EHitResult.SingleOnBunt:
			case BaseballSim.EHitResult.InfieldSingle:
			case BaseballSim.EHitResult.Single:
			case BaseballSim.EHitResult.InfieldSingleInHole:
                UpdateBehavior (1, 8);
                UpdateBehavior (1, 7);
                break;
			case BaseballSim.EHitResult.Double:
                UpdateBehavior (1, 9);
                UpdateBehavior (1, 7);
                break;
			case BaseballSim.EHitResult.SafeOnSteal:
				UpdateBehavior (1, 13);
				break;
			case BaseballSim.EHitResult.Walk:
				UpdateBehavior (1, 22);
				break;
			case BaseballSim.EHitResult.HitByPitch:
				UpdateBehavior (1, 23);            	
				break;
			case BaseballSim.EHitResult.SafeGoingForExtraBase:
				UpdateBehavior (1, 25);
				break;
			case BaseballSim.EHitResult.Lineout:
				UpdateBehavior (1, 28);
				break;
			case BaseballSim.EHitResult.Foul:
			case BaseballSim.EHitResult.FoulBunt:
				UpdateBehavior (1, 20);
				break;
			}
			
			switch (hitResult) {		
			case BaseballSim.EHitResult.BuntPopout:
			case BaseballSim.EHitResult.FoulBunt:
			case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:
				UpdateBehavior (1, 14);
				break;
			case BaseballSim.EHitResult.InfieldSingle:
			case BaseballSim.EHitResult.InfieldSingleInHole:
				UpdateBehavior (1, 17);
				break;
			case BaseballSim.EHitResult.SingleOnBunt:
                UpdateBehavior (1, 27);
                UpdateBehavior (1, 14);
                break;
			case BaseballSim.EHitResult.ErrorOneBaseOnFlyBall:
			case BaseballSim.EHitResult.ErrorOneBaseOnGrounderField:
				UpdateBehavior (1, 19);
				break;
			}
			
			// Runs are reported for every hitting result, even 0, with num1 and num2 at -1;
			// ScoresByBehavior tags them 0 for a sacrifice bunt, 1 for singles, 2 for a double, 3
			// for a home run and 4 for one-base errors.
			UpdateLevelUpAndDailyTask (ETask.Scores, iRuns);			
			switch (hitResult) {		
			case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:				
				UpdateLevelUpAndDailyTask (ETask.ScoresByBehavior, iRuns,0);				
				break;
				
			case BaseballSim.EHitResult.Single:
			case BaseballSim.EHitResult.SingleOnBunt:
			case BaseballSim.EHitResult.InfieldSingle:
			case BaseballSim.EHitResult.InfieldSingleInHole:				
				UpdateLevelUpAndDailyTask (ETask.ScoresByBehavior, iRuns,1);				
				break;			
				
			case BaseballSim.EHitResult.Double:				
				UpdateLevelUpAndDailyTask (ETask.ScoresByBehavior, iRuns,2);				
				break;
				
			case BaseballSim.EHitResult.HomeRun:				
				UpdateLevelUpAndDailyTask (ETask.ScoresByBehavior, iRuns,3);				
				break;
				
			case BaseballSim.EHitResult.ErrorOneBaseOnFlyBall:
			case BaseballSim.EHitResult.ErrorOneBaseOnGrounderField:				
				UpdateLevelUpAndDailyTask (ETask.ScoresByBehavior, iRuns,4);				
				break;
			}
		} else {
			switch (hitResult) {
			case BaseballSim.EHitResult.None:
				// A pitch with no hit result counts only when it was a strike.
				if (GameplayManager.Instance.WasPitchAStrike ()) {
					UpdateBehavior (1, 11);
				}
				break;
			case BaseballSim.EHitResult.Strikeout:
				UpdateBehavior (1, 12);			
				if(allBase){
					UpdateLevelUpAndDailyTask (ETask.StrikeOutInBasesLoaded, 1);			
				}
				break;
			case BaseballSim.EHitResult.OutOnPickoff:
				UpdateBehavior (1, 15);
				break;
			case BaseballSim.EHitResult.GroundOutPossibleDP:
				// The ground-out code counts only when a double play happened.
				if(isDoublePlay){
					UpdateBehavior (1, 18);
				}				
				break;
			case BaseballSim.EHitResult.Walk:
				UpdateBehavior (1, 21);
				break;
			}	
		}

	}		
}
