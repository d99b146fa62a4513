/*
 * Tracks weekly and monthly purchase allowances on periods counted from firstTime. UpdateWeek and
 * UpdateMonth refill the allowance and save when the period number changes, and the Remain methods
 * format the time left in the current period.
 */
using System;

public class MySaleData
{
	public long firstTime;
	public int weekNum;
	public int weekTimes;
	public int monthNum;
	public int monthTimes;
	
	public MySaleData()
	{
    }
	
	public void Init()
	{
		firstTime = DateTime.Now.Ticks;			
		weekNum=0;
		weekTimes=3;
		monthNum=0;
		monthTimes=10;		
	}
	
	public void UpdateWeek()
	{
		long nowTime = DateTime.Now.Ticks;
		// Whole weeks since firstTime; e.g. 2.5 weeks elapsed gives period 2, and reaching period
		// 3 refills weekTimes to 3 and saves.
		int week = (int)((nowTime-firstTime)/GlobeData.weekTime);
		if (week != weekNum) {
			weekNum=week;
			weekTimes=3;
			AppManager.instance.StoreManager.Save();
		}
	}
	public string RemainWeekTime()
	{
		//计算剩余时间
		long nowTime = DateTime.Now.Ticks;
		long remain=(nowTime-firstTime)%GlobeData.weekTime;
		// The C# remainder keeps the dividend's sign, so a clock earlier than firstTime is shifted
		// back into 0 to weekTime.
		if (remain < 0) {
			remain = remain+GlobeData.weekTime;
		}
		remain=GlobeData.weekTime-remain;
		
		// Whole days are shown when at least one remains, otherwise whole hours; e.g. 1.5 days
		// left shows 1d.
		int overDay=(int)(remain/GlobeData.dayTime);
		if (overDay > 0) {
			return overDay+"d";			
		}		
		return remain%GlobeData.dayTime/GlobeData.hourTime+"h";
	}
	
	public string RemainMonthTime()
	{
		long nowTime = DateTime.Now.Ticks;
		long remain=(nowTime-firstTime)%GlobeData.monthTime;
		if (remain < 0) {
			remain = remain+GlobeData.monthTime;
		}
		remain=GlobeData.monthTime-remain;	
		
		int overDay=(int)(remain/GlobeData.dayTime);
		if (overDay > 0) {
			return overDay+"d";			
		}
		
		return remain%GlobeData.dayTime/GlobeData.hourTime+"h";		
	}
	public void UpdateMonth()
	{
		long nowTime = DateTime.Now.Ticks;
		// Same scheme as UpdateWeek, with monthTime periods and 10 uses per period.
		int month = (int)((nowTime-firstTime)/GlobeData.monthTime);
		if (month != monthNum) {			
			monthNum=month;
			monthTimes=10;
			AppManager.instance.StoreManager.Save();
		}
	}
}
