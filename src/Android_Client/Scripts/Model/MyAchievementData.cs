/// <summary>
/// Counts achievements whose lockNum entry exceeds collcetNum, over as many slots as the configured
/// achievement list has entries.
/// </summary>
public class MyAchievementData
{	
	public int[] lockNum = new int[32];
	public int[] collcetNum = new int[32];
	
	public MyAchievementData()
	{
    }
	
	public int GetCollcetNum()
	{
		int num = 0;
		int sum = AppManager.instance.StorageManager.AchievementDataList.AchievementData.Length;
		for (int i = 0; i < sum; i++) {
			if (lockNum[i] > collcetNum[i]) {
				num++;
			}			
		} 
		return num;
	}
}
