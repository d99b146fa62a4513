/*
 * Offers to trade all of the team's inactive players. Set shows the combined count of inactive
 * batters and pitchers, and TradeAction hands the trade to StorageManager.TradePlayer.
 */
using UnityEngine;

public class TradeItem : MonoBehaviour
{
	public UILabel labelInfo;
	
	public void Set()
    {
		int totalCount = AppManager.instance.StoreManager.myTeamData.inactiveBatter.Count + AppManager.instance.StoreManager.myTeamData.inactivePitcher.Count;
		labelInfo.text = "TRADE ALL " + totalCount + " OF YOUR INACTIVES FOR PICK";	
	}

	public void TradeAction()
    {
		AppManager.instance.StorageManager.TradePlayer();
		
	}
}
