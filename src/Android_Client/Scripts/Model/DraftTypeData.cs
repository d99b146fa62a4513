/*
 * Chooses a draft style on each call: first on the first call, then threeDay before the threeDay
 * tick, dayFirst once the dayFisrt tick has passed, and otherwise normal.
 */
using System;

public class DraftTypeData
{
	private bool isFirst;
	private long threeDay;
	private long dayFisrt;
	
	public DraftTypeData()
	{
	}
	
	public void SetThreeDay(long num)
	{
		threeDay=num;
	}

	public void SetDayFirst(long num)
	{
		dayFisrt=num;
	}
	
	public EDraftStyle GetDraftStyle()
	{
		if (!isFirst) {
			isFirst=true;
			return EDraftStyle.first;
		}
		
		long nowTick = DateTime.Now.Ticks;
		
		if (nowTick < threeDay) {								
			return EDraftStyle.threeDay;							
		} else if (nowTick > dayFisrt) {		
			// Moves the deadline to tomorrow's ticks rounded down to a multiple of
			// GlobeData.dayTime, so later calls return normal until it passes again.
			SetDayFirst(DateTime.Now.AddDays(1).Ticks/GlobeData.dayTime*GlobeData.dayTime);
			return EDraftStyle.dayFirst;			
		} else {			
			return EDraftStyle.normal;			
		}
	}
}
