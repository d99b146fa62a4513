/*
 * Shows the final line score and the game reward, and grants that reward when the player leaves.
 * Setup picks win or loss, fetches the reward into data and displays it. MenuAction then runs the
 * callback, gives the stored reward through StorageManager and saves, so Setup must run before
 * MenuAction. The feature view is hidden only when a UIPlaying instance exists.
 */
using UnityEngine;
using System;

public class DialogEndOfGame : UIDialog {
	
	public GameObject win;
	public GameObject lost;
	public UILabel homeR;
	public UILabel homeH;
	public UILabel homeE;
	public UILabel homeName;
	public UILabel visitR;
	public UILabel visitH;
	public UILabel visitE;
	public UILabel visitName;
	
	public RewardItem reward;
	public GameObject loseObj;
	public GameObject rewardObj;
	
	Action Menuaction =null;
	RewardData data;
	public void MenuAction()
	{
		if(Menuaction != null)
		{
			Menuaction();
		}
		AppManager.instance.StorageManager.GetReward(data);
		AppManager.instance.StoreManager.Save();
		Close();
        if (MonoInstance<UIPlaying>.instance != null)
        {
			Platform.HideFeatureView();
        }
	}
	
	public void Setup(string ans,string hName, string hR, string hH, string hE,
	                  string vName, string vR, string vH, string vE, Action menuAction)
	{
		if(MonoInstance<UIPlaying>.instance != null)
		{
			Platform.ShowFeatureView();
			Platform.ShowFullScreenSmall();
		}
		bool result = false;
		// The result is decided only by an exact match with "You Win!", and any other text counts
		// as a loss.
		if(ans == "You Win!")
		{
			result = true;
		}
		if(result)
		{
			MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BgmWin);
			loseObj.SetActiveRecursively(false);
			// On a win the loss panel is hidden and the reward sits at y = -90, compared with -45
			// on a loss.
			rewardObj.transform.localPosition = new Vector3(0,-90,0);
			win.SetActiveRecursively(true);
			lost.SetActiveRecursively(false);
		}else
		{
			rewardObj.transform.localPosition = new Vector3(0,-45,0);
			loseObj.SetActiveRecursively(true);
			MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BgmLose);
			win.SetActiveRecursively(false);
			lost.SetActiveRecursively(true);
		}
		
		
		homeR.text = hR;
		homeH.text = hH;
		homeE.text = hE;
		homeName.text = hName;
		visitR.text = vR;
		visitH.text = vH;
		visitE.text = vE;
		visitName.text = vName;
		Menuaction = menuAction;
		
		data = AppManager.instance.GetGameReward(result);
		UpdateReward();
	}
	
	/// <summary>
	/// Maps the reward to one of nine icon slots. Type 0 uses id % 10 - 1, type 1 adds 3 to that,
	/// type 2 uses slot 8, and any other type uses slot 7. For example, type 1 with id 12 gives 2 -
	/// 1 + 3 = 4. Only that slot stays active.
	/// </summary>
	private void UpdateReward()
	{
		RewardData tmpData = data;
		int index ;
		if(tmpData.type ==  0)
		{
			index = tmpData.id %10 - 1;
		}else if(tmpData.type == 1)
		{
			index = tmpData.id %10 - 1 + 3;
		}else if(tmpData.type == 2)
		{
			index = 8;
		}else
		{
			index = 7;
		}
		
		for(int ii = 0;ii<9;++ii)
		{
			if(reward.obj[ii] == null) continue;
			if(ii != index){
				reward.obj[ii].SetActiveRecursively(false);
			}
		}
		if(reward.obj[index] != null)
		{
			reward.obj[index].SetActiveRecursively(true);
		}
		reward.labelNum.text = "X"+tmpData.num;
	}
}
