/*
 * Shows a one-item reward dialog. Setup builds either a single chip or 100 money and passes it to
 * UpdateReward, which picks the icon slot with the same id-to-slot rule the cup menus use and
 * writes the count.
 */
using UnityEngine;

public class DialogVideoReward : UIDialog 
{
	public RewardItem rewardItem;
	
	
	public void Setup(bool isChips)
	{
		RewardData reward =  new RewardData();
		if(isChips)
		{
			reward.type = (int)RewardType.CHIP;
			reward.num = 1;
		}
		
		
		else {
			reward.type = (int)RewardType.MONEY;
			reward.num = 100;
		}
		
		UpdateReward(reward);
	}
	
	/// <summary>
	/// The rewards Setup builds set no id, so from that path only the chip slot 8 or the default
	/// slot 7 is chosen.
	/// </summary>
	void UpdateReward(RewardData reward)
	{
		int dataId;
		
		if(reward.type == (int)RewardType.SHOES)
		{
			dataId = reward.id%10 -1;
		}
		
		else if(reward.type == (int)RewardType.GLOVE)
		{
			dataId = reward.id%10 -1 + 3;
		}
		
		else if(reward.type == (int)RewardType.CHIP)
		{
			dataId = 8;
		}
		
		else {
			dataId = 7;
		}
		
		for(int i = 0; i < 9; i++)
		{
			if(i != dataId)
			{
				rewardItem.obj[i].SetActiveRecursively(false);
			}
		}
		
		rewardItem.obj[dataId].SetActiveRecursively(true);
		rewardItem.labelNum.text = "X"+ reward.num;
	}
}
