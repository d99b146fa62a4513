/// <summary>
/// Plain holder for cup-mode rosters and round and reset counters, which Init clears.
/// </summary>
public class MyCupData
{
	public RosterData[] rosterData;	
	public int roundNum;	
	public int resetNum;	
	public int resetTime;	
	
	public MyCupData()
	{
	}
	
	public void Init()
	{
		roundNum = 0;	
		resetNum = -1;		
		resetTime = 0;
	}
}
