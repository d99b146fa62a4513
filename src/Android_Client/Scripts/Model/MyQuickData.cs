/// <summary>
/// Adjusts quick-game difficulty within 1 to 8 by streaks.
/// </summary>
public class MyQuickData
{
	public int difficulty = 1;
	
	int continuousNum;  //大于0连胜 小于0连负
	
	public MyQuickData()
	{		
		
    }
	
	/// <summary>
	/// Two wins in a row raise difficulty by one and two losses lower it, each adjustment resetting
	/// the streak to 0; e.g. win then loss only sets continuousNum to -1.
	/// </summary>
	public void SetReslut(bool isVictory)
	{		
		if (isVictory) {
			if (continuousNum == 1) {							
				if (difficulty < 8) {
					difficulty++;
				}		
				continuousNum = 0;
			} else {
				continuousNum = 1;										
			}
		} else {
			if (continuousNum == -1) {			
				if (difficulty > 1) {
					difficulty--;
				}
				continuousNum = 0;
			} else {
				continuousNum = -1;			
			}			
		}
	}
}
