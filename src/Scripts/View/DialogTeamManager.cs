/*
 * Shows the player's current level panel: name, level, the three level tasks with progress counts
 * and done or not-done markers, and the reward or unlock this level grants. Setup fills the labels
 * from the stored team level data and the level table. It then calls SetCompAndUncomp to toggle
 * the markers and UpdateItem to pick the reward display, which hands item rewards to UpdateReward.
 * A skip button stores the task index in the id field and opens a confirmation; YesAction reads
 * that field, so Skip must run first.
 */
using UnityEngine;

public class DialogTeamManager : UIDialog
{
	public UILabel labelName;
	public UILabel labelLevel;
	/// <summary>
	/// Setup indexes this array and labelTaskNum from 0 to 2, so each needs at least three entries.
	/// </summary>
	public UILabel[] labelTask;
	
	/// <summary>
	/// Each comp/uncomp pair belongs to one task: pair 1 to flag index 0, pair 2 to index 1, pair 3
	/// to index 2.
	/// </summary>
	public GameObject[] comp1;
	public GameObject[] uncomp1;
	public GameObject[] comp2;
	public GameObject[] uncomp2;
	public GameObject[] comp3;
	public GameObject[] uncomp3;
	
	public UILabel[] labelTaskNum;
	
	public RewardItem reward;
	public GameObject bat;
	public UILabel labelReward;
	/// <summary>
	/// For a feature unlock the entry at the unlock id is shown; for a coach unlock it is entry 5.
	/// </summary>
	public GameObject[] newReward;
	
	/// <summary>
	/// Built by UpdateItem and read by UpdateReward, so UpdateItem must fill it before UpdateReward
	/// runs.
	/// </summary>
	RewardData data;
	/// <summary>
	/// Task index set by Skip and read later by YesAction when the confirmation returns.
	/// </summary>
	int id;
	
	public void Setup()
	{
		MyLevelDataAndDailyTask myDataLevel = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		MonoInstance<TutorialsManager>.instance.SetHandFalse();
		
		labelName.text = GlobeData.UserName;
		LevelDataList list = AppManager.instance.StorageManager.LevelDataList;
		labelLevel.text = "Lv." + myDataLevel.levelNum;
		
		for(int i =0; i < 3 ; i++)
		{
			// The level table numbers tasks from 1, while the stored task arrays start at 0.
			labelTask[i].text = list.GetInfo(myDataLevel.levelNum,i+1);
		}
		
		SetCompAndUncomp();
		for(int i =0;i < 3; i ++)
		labelTaskNum[i].text = myDataLevel.GetNumLevelTask(i) + "/" + list.GetTotalNumofLevelUp(myDataLevel.levelNum,i);
		
		UpdateItem();
	}
	
	/// <summary>
	/// For each task, its flag shows one object set and hides the other.
	/// </summary>
	void SetCompAndUncomp()
	{ 
		MyLevelDataAndDailyTask myDataLevel = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		if(myDataLevel.flagLevelTask[0])
		{
			for(int i = 0; i < uncomp1.Length;i++)
			{
				uncomp1[i].SetActiveRecursively(false);
			}
			
			for(int i = 0; i < comp1.Length;i++)
			{
				comp1[i].SetActiveRecursively(true);
			}
		}
		
		else {
			for(int i = 0; i < uncomp1.Length;i++)
			{
				uncomp1[i].SetActiveRecursively(true);
			}
			
			for(int i = 0; i < comp1.Length;i++)
			{
				comp1[i].SetActiveRecursively(false);
			}
		}
		
		if(myDataLevel.flagLevelTask[1])
		{
			for(int i = 0; i < uncomp2.Length;i++)
			{
				uncomp2[i].SetActiveRecursively(false);
			}
			
			for(int i = 0; i < comp2.Length;i++)
			{
				comp2[i].SetActiveRecursively(true);
			}
		}
		
		else {
			for(int i = 0; i < uncomp2.Length;i++)
			{
				uncomp2[i].SetActiveRecursively(true);
			}
			
			for(int i = 0; i < comp2.Length;i++)
			{
				comp2[i].SetActiveRecursively(false);
			}
		}
		
		
		if(myDataLevel.flagLevelTask[2])
		{
			for(int i = 0; i < comp3.Length;i++)
			{
				comp3[i].SetActiveRecursively(true);
			}
			
			for(int i = 0; i < uncomp3.Length;i++)
			{
				uncomp3[i].SetActiveRecursively(false);
			}
			
		}
		
		else {
			for(int i = 0; i < uncomp3.Length;i++)
			{
				uncomp3[i].SetActiveRecursively(true);
			}
			
			for(int i = 0; i < comp3.Length;i++)
			{
				comp3[i].SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Hides the item icon, its count and the bat picture when the reward is shown as text.
	/// </summary>
	void SetRewardFalse()
	{
		reward.labelNum.gameObject.SetActiveRecursively(false);
		bat.SetActiveRecursively(false);
		reward.SetFalse();
	}
		
	void UpdateItem()
	{
		LevelDataList levelList = AppManager.instance.StorageManager.LevelDataList;
		MyLevelDataAndDailyTask myDataLevel = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		// unlockType 0 is an item, 1 a feature unlock, 2 a coach level, 3 money and 4 chips; any
		// other value leaves the reward display as it was.
		int unlockType = levelList.GetType(myDataLevel.levelNum);
		int id = levelList.GetId(myDataLevel.levelNum);
		int num = levelList.GetNum(myDataLevel.levelNum);
		data = new RewardData();
		
		if(unlockType == 0)
		{
			// Example: id 40040012 gives idType 4004 and idTest 12.
			int idType = id /10000;
			int idTest = id %100;
			if(idType == 4004 )
			{
				
				data.type = -1;
				data.id = idTest;
				data.num = 1;
			}
			
			else if (idType == 4001)
			{
				data.type = (int)RewardType.SHOES;
				data.id = id;
				data.num = num;
			}
			
			else if (idType == 4002)
			{
				data.type = (int)RewardType.GLOVE;
				data.id = id;
				data.num = num;
			}
			
			labelReward.gameObject.SetActiveRecursively(false);
			UpdateReward();
		}
		
		else if(unlockType == 1)
		{
			if(id == 0)
			{
				labelReward.text = "Unlock Season";
			}
			
			else if(id == 1)
			{
				labelReward.text = "Unlock DailyTask";
			}
			
			else if(id == 2)
			{
				labelReward.text = "Unlock Cup";
			}
			
			else if(id == 3)
			{
				labelReward.text = "Unlock Batter Challenge";
			}
			
			else  {
				labelReward.text = "Unlock Field";
			}
			
			labelReward.gameObject.SetActiveRecursively(true);
			SetRewardFalse();
			// Only the entry whose index equals id stays visible.
			for(int i = 0; i < newReward.Length;i++)
			{
				if( i != id)
				{
					newReward[i].SetActiveRecursively(false);
				}
				else {
					newReward[i].SetActiveRecursively(true);
				}
			}
		}
		
		else if(unlockType == 2)
		{
			labelReward.text = "Unlock Coach Lv." + id;
			labelReward.gameObject.SetActiveRecursively(true);
			SetRewardFalse();
			for(int i = 0; i < newReward.Length;i++)
			{
				if( i != 5)
				{
					newReward[i].SetActiveRecursively(false);
				}
				else {
					newReward[i].SetActiveRecursively(true);
				}
			}
			
		}
		
		else if(unlockType == 3)
		{
			data.type = (int)RewardType.MONEY;
			data.num = num;
			labelReward.gameObject.SetActiveRecursively(false);
			UpdateReward();
		}
		
		else if(unlockType == 4)
		{
			data.type = (int)RewardType.CHIP;
			data.num = num;
			labelReward.gameObject.SetActiveRecursively(false);
			UpdateReward();
		}
		
	}
	
	void UpdateReward()
	{
		for(int i = 0; i < newReward.Length;i++)
		{
			newReward[i].SetActiveRecursively(false);
		}
		
		reward.labelNum.gameObject.SetActiveRecursively(true);
		RewardData re = data;
		
		// Type -1 is set for idType 4004; it loads the texture Bat/bat plus the art id from
		// Resources and hides the item icons.
		if(data.type == -1)
		{
			reward.labelNum.text = "X"+ re.num;
			int artId = AppManager.instance.StorageManager.BatDataList.GetArtId(data.id);
			bat.GetComponent<UITexture>().mainTexture = Resources.Load("Bat/bat"+ artId) as Texture;
			bat.SetActiveRecursively(true);
			reward.SetFalse();
			return ;
		}
		
		int dataId;
		
		if(re.type == (int)RewardType.SHOES)
		{
			// Slots 0 to 2 hold shoes and 3 to 5 gloves, selected by the last digit of the id.
			// Example: a shoe id ending in 2 gives slot 1, a glove id ending in 2 gives slot 4.
			// Money uses slot 7 and chips slot 8.
			dataId = re.id%10 -1;
		}
		
		else if(re.type == (int)RewardType.GLOVE)
		{
			dataId = re.id%10 -1 + 3;
		}
		
		else if(re.type == (int)RewardType.CHIP)
		{
			dataId = 8;
		}
		
		else {
			dataId = 7;
		}
		
		// Assumes reward.obj has at least nine entries; every slot but the chosen one is hidden
		// here.
		for(int i = 0; i < 9; i++)
		{
			if(i != dataId)
			{
				reward.obj[i].SetActiveRecursively(false);
			}
		}
		
		reward.obj[dataId].SetActiveRecursively(true);
		reward.labelNum.text = "X"+ re.num;
		bat.SetActiveRecursively(false);
	}
	
	public void Skip1Action()
	{
		Skip(0);
	}
	
	public void Skip2Action()
	{
		Skip(1);
	}
	
	public void Skip3Action()
	{
		Skip(2);
	}
	
	/// <summary>
	/// The confirmation callbacks take no argument, so the index has to be kept in the field first.
	/// </summary>
	public void Skip(int id)
	{
		this.id = id;
		ShellManager.instance.ShowDialogRequest(RequestType.Skip,YesAction,NoAction);
		return ;
		
	}
	
	public void YesAction()
	{
		int num = GlobeData.SkipGem;
		if(AppManager.instance.StoreManager.myTeamData.gem >= num)
		{
   			AppManager.instance.StoreManager.myTeamData.gem -= num;
			// The task is marked done and the data saved before the level-up check reads it.
			AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.flagLevelTask[id] = true;
			int level = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.levelNum;
			Platform.FlurryLogEvent(Flurry.Level, FlurryType.LevelSkip, level * 10 + id);
			ShellManager.instance.topMenu.Refresh();
			AppManager.instance.StoreManager.Save();
			
			// On a level-up the dialog closes and the level-up flow starts. Otherwise only the
			// menus and these markers refresh; the task count labels stay as they were.
			if(AppManager.instance.ShouldLevelUp())
			{
				Close();
				ShellManager.instance.SetLevelUp();		
			}
			
			else {
				ShellManager.instance.mainMenu.Refresh();
				ShellManager.instance.seasonMenu.Refresh();
				SetCompAndUncomp();
			}
		}
		
		else {
			// With too few gems the purchase dialog for hard currency opens instead.
			ShellManager.instance.nextHide = true;
			ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
		}
	}
	
	public void NoAction(){}

}
