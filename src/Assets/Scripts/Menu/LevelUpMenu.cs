/*
 * Drives the level-up screen. On entry it plays a sound, fills the level label and three task
 * lines, and builds a RewardData for the current level from LevelDataList. Half a second later
 * StartOfLevel fades in the glow and the level label. CompeteShow, LineShow and RewardShow start
 * the other tweens; RewardShow also applies the reward visuals and, one second later, sets isOver
 * so ContinueAction will accept the tap. ContinueAction claims the reward, advances the level
 * data, saves and returns to the main menu, and OnExit hides everything so the next entry starts
 * from an empty screen.
 */
using UnityEngine;
using System.Collections;

public class LevelUpMenu : ShellMenu
{
	public UILabel level;													//升级时等级
	public UILabel[] task;													//升级奖励任务

	public RewardItem reward;
	public GameObject bat;
	public UILabel labelReward;

	/// <summary>
	/// Filled by UpdateItem on each entry and read by UpdateReward; its type picks the display
	/// branch: -2 for an unlock, -1 for a bat, and anything else for a counted item.
	/// </summary>
	private RewardData data;
	public GameObject bg;

	public GameObject[] competeObj;
	public GameObject[] lineObj;
	public GameObject yellowLight;
	public GameObject levelUpParticle;
	public GameObject[] newReward;

	/// <summary>
	/// False from OnEnter until timeOver finishes; while it is false ContinueAction returns at
	/// once, so a tap cannot skip the reward animation.
	/// </summary>
	private bool isOver;
	
	public override void OnExit()
	{
		base.OnExit();
		bg.SetActiveRecursively( false );
		reward.gameObject.SetActiveRecursively(false);
		yellowLight.SetActiveRecursively(false);
		levelUpParticle.SetActiveRecursively(false);
		level.gameObject.SetActiveRecursively(false);
		// Assumes lineObj and competeObj hold at least three entries each.
		for(int i = 0 ; i < 3; i++)
		{
			lineObj[i].SetActiveRecursively(false);
			competeObj[i].SetActiveRecursively(false);
		}
	}

	IEnumerator startTweens()
	{
		float time = 0.5f;
		// Counts down 0.5 s of scaled frame time, yielding once per frame, before the level tweens
		// start.
		while(time > 0)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		StartOfLevel();
	}

	public override void OnEnter()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.Ui_LevelUp);
		base.OnEnter();
		isOver = false;
		StartCoroutine(startTweens());
		
		bg.SetActiveRecursively( true );
		MyLevelDataAndDailyTask daily = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		LevelDataList list = AppManager.instance.StorageManager.LevelDataList;
		// Both branches load the same three task lines through GetInfo(levelNum, 1..3); the flag
		// only decides whether the label shows the step, e.g. levelNum 4 gives "LV.4 -> LV.5"
		// instead of "LV.4".
		if(daily.flagLevelTask[0] == true)
		{
			level.text = "LV." + daily.levelNum + " -> LV." + (daily.levelNum + 1);
			for(int i = 0; i < 3;i++)
			{
				task[i].text = list.GetInfo(daily.levelNum, (i + 1));
			}
		}
		else
		{
			level.text = "LV." + daily.levelNum;
			for(int i = 0; i < 3;i++)
			{
				task[i].text = AppManager.instance.StorageManager.LevelDataList.GetInfo(daily.levelNum,(i + 1));
			}
		}
	
		// Builds data here so it is ready before RewardShow calls UpdateReward.
		UpdateItem();
	}

	void UpdateItem()
	{
		MyLevelDataAndDailyTask daily = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		LevelDataList list = AppManager.instance.StorageManager.LevelDataList;
		int type = list.GetType(daily.levelNum);
		int id = list.GetId(daily.levelNum);
		int num = list.GetNum(daily.levelNum);
		data = new RewardData();
		
		
		// For type 0 the id is split by integer arithmetic: id / 10000 is compared with three
		// prefixes and id % 100 is kept for the bat case, e.g. id 40040012 gives prefix 4004 and
		// bat id 12. An id whose prefix matches none of the three leaves data at its defaults.
		if(type == 0)
		{
			int tmp = id / 10000;
			int tmpId = id % 100;
			if(tmp == 4004)
			{
				data.type = -1;
				data.id = tmpId;
				data.num = 1;
			}
			else if(tmp == 4001)
			{
				data.type = 0;
				data.id = id;
				data.num = num;
			}
			else if(tmp == 4002)
			{
				data.type = 1;
				data.id = id;
				data.num = num;
			}
		}
		else if(type == 1)
		{
			// Unlock rewards use data.type -2, and data.id is the index of the newReward object
			// left visible; every id above 3 falls to the field text.
			data.type = - 2;
			data.id = id;
			//season daytask cup batchallenge team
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
			else
			{
				labelReward.text = "Unlock Field";
			}
		}
		else if(type == 2)
		{
			data.type = - 2;
			// Coach unlocks reuse the unlock path with newReward slot 5, and the coach level for
			// the text comes from id.
			data.id = 5;
			labelReward.text = "Unlock Coach Lv." + id;
		}
		else if(type == 3)
		{
			// Types 3 and 4 carry only a count; UpdateReward maps data.type 3 to reward slot 7 and
			// data.type 2 to slot 8.
			data.type = 3;
			data.num = num;
		}
		else if(type == 4)
		{
			data.type = 2;
			data.num = num;
		}
	}

	void SetRewardFalse()
	{
		reward.labelNum.gameObject.SetActiveRecursively(false);
		bat.SetActiveRecursively(false);
		reward.SetFalse();
	}

	public void ContinueAction()
	{
		if(!isOver)
			return;
		if(ShellManager.instance.ProposeClick(null))
		{
			MyLevelDataAndDailyTask daily = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
			// The reward is claimed with levelNum before SetLevelUp changes the level data, so it
			// matches the reward UpdateItem displayed; Save then persists both.
			AppManager.instance.StorageManager.GetLevelUpReward( daily.levelNum );
			if(daily.levelNum == 1)	// show rate view
			{
				// isRate stays true until one of the two callbacks below clears it.
				ShellManager.instance.isRate = true;
				ShellManager.instance.ShowDialogRate(RequestType.Rate, ShowRate, RateNoAction);
			}
			daily.SetLevelUp();
			
			
			AppManager.instance.StoreManager.Save();

			ShellManager.instance.SetMain();
		}
	}
	void RateNoAction()
	{
		ShellManager.instance.isRate = false;
		Platform.ShowFeatureView();
	}
	void ShowRate()
	{
		ShellManager.instance.isRate = false;
		Platform.Rating();
	}

	void UpdateReward()
	{
		RewardData r = data;
		if(data.type == -2)
		{
			// Unlock rewards hide the counted item and the bat and keep only newReward[data.id];
			// this method only deactivates newReward entries and never turns one on.
			SetRewardFalse();
			
			for(int i = 0; i < newReward.Length; i++)
			{
				if( i != data.id )
					newReward[i].SetActiveRecursively(false);
			}
		}
		else
		{
			for(int i = 0; i < newReward.Length; i++)
			{
				newReward[i].SetActiveRecursively(false);
			}
			if(data.type == -1)
			{
				reward.labelNum.text = "X" + r.num;
				
				int artId = AppManager.instance.StorageManager.BatDataList.GetArtId(data.id);
				bat.GetComponent<UITexture>().mainTexture = Resources.Load("Bat/bat" + artId) as Texture;
						
				reward.SetFalse();
		
				labelReward.gameObject.SetActiveRecursively(false);
			}
			else 
			{
				// index picks one of the nine reward.obj slots: type 0 ids ending in 1..3 map to
				// 0..2, type 1 ids to 3..5, data.type 2 to 8, and anything else (type 3) to 7. For
				// example, a type 1 id ending in 2 gives 2 - 1 + 3 = 4.
				int index;
				if(r.type == 0)
				{
					index = r.id%10 - 1;
				}
				else if(r.type == 1)
				{
					index = r.id%10 - 1 + 3;
				}
				else if(r.type == 2)
				{
					index = 8;
				}
				else
				{
					index = 7;
				}
				// Assumes reward.obj has at least nine entries and that index lands in 0..8, which
				// needs the id's last digit to be 1..3 for types 0 and 1.
				for(int i = 0; i < 9; i++)
				{
					if(i != index)
					{
						reward.obj[i].SetActiveRecursively(false);
					}
				}
				reward.obj[index].SetActiveRecursively(true);
				reward.labelNum.text = "X" + r.num;
				
				bat.SetActiveRecursively(false);
				labelReward.gameObject.SetActiveRecursively(false);
				
			}
		}
	}

	public void CompeteShow()
	{
		for(int i = 0; i < 3; i++)
		{
			competeObj[i].SetActiveRecursively(true);
			competeObj[i].GetComponent<TweenScale>().ResetToBeginning();
			competeObj[i].GetComponent<TweenScale>().PlayForward();
		}
	}
	public void RewardShow()
	{
		reward.gameObject.SetActiveRecursively(true);
		reward.GetComponent<TweenPosition>().ResetToBeginning();
		reward.GetComponent<TweenPosition>().PlayForward();
		UpdateReward();
		// Starts the one-second wait that unlocks ContinueAction.
		StartCoroutine(timeOver());
	}
	IEnumerator timeOver()
	{
		// Same frame-time countdown as startTweens, but one second long.
		float time = 1.0f;
		while(time > 0)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		isOver = true;
	}
	public void LineShow()
	{
		for(int i = 0; i < 3; i++)
		{
			lineObj[i].SetActiveRecursively(true);
			lineObj[i].GetComponent<TweenPosition>().ResetToBeginning();
			lineObj[i].GetComponent<TweenPosition>().PlayForward();
		}
		
	}
	public void StartOfLevel()
	{
		yellowLight.SetActiveRecursively(true);
		levelUpParticle.SetActiveRecursively(true);
		level.gameObject.SetActiveRecursively(true);
		
		//tween0
		yellowLight.GetComponent<TweenAlpha>().ResetToBeginning();
		yellowLight.GetComponent<TweenAlpha>().PlayForward();
		level.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		level.gameObject.GetComponent<TweenAlpha>().PlayForward();
	}

}
