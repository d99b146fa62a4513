/// <summary>
/// Limits ad rewards to six per server day, resetting the count at each day boundary.
/// </summary>
public class MyAdsData
{	
	public long updateTime;
	public int getNum;
	
	public MyAdsData()
	{
    }
	
	public bool IsChips()
	{
		long nowTime=Platform.GetServerTime();
		if(nowTime == -1)
		{
			return false;
		}
		if (nowTime>updateTime)
		{
			updateTime=nowTime;
			// Rounds up to the next multiple of dayTime, e.g. now 2.5D gives 3.5D truncated to 3D;
			// until then getNum keeps counting.
			updateTime=(nowTime+GlobeData.dayTime)/GlobeData.dayTime*GlobeData.dayTime;
			getNum=0;						
		}
		
		if (getNum<6)
		{			
			return true;			
		}
		
		return false;
	}
	
	public void AddAdsNum()
	{		
		getNum++;
	}
}
