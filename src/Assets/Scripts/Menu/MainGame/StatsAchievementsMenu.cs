/*
 * Builds the scrolling achievement list and keeps its rows current. Init prepares the table and
 * calls Refresh, which clears it and adds a collect-all row when any achievements can be
 * collected, then one row per achievement with a tier header before indices 0, 6, 12, 18 and 24.
 * OnEnter does not rebuild; it scrolls to the top and calls UpdateItem on rows with an
 * AchievementItem, skipping header and collect-all rows.
 */
using System;
using UnityEngine;

public class StatsAchievementsMenu : ShellMenu
{
	public GameObject achCollectAllItemPrefab;

	public GameObject achievementItemPrefab;

	public GameObject achievementItemSlimPrefab;

	public GameObject draftPicksHeaderPrefab;

	public UIVTable table;

	/// <summary>
	/// Each Add helper instantiates its prefab, configures it, appends it to the table and forwards
	/// its events to the table's object; a null instance adds nothing.
	/// </summary>
	private void AddAchievementItem(int num)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.achievementItemPrefab);
		if (gameObject != null)
		{
			gameObject.GetComponent<AchievementItem>().Set(num);
			this.table.AddItem(gameObject, null);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}

	private void AddAchievementShort(int num)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.achievementItemSlimPrefab);
		if (gameObject != null)
		{
			gameObject.GetComponent<AchievementItem>().Set(num);
			this.table.AddItem(gameObject, null);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}

	private void AddCollectAllButton(int num)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.achCollectAllItemPrefab);
		if (gameObject != null)
		{
			gameObject.GetComponent<AchievementCollectAll>().Set(num);
			this.table.AddItem(gameObject, null);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}

	private void AddHeader(string title)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.draftPicksHeaderPrefab);
		if (gameObject != null)
		{
			this.table.AddItem(gameObject, null);
			gameObject.GetComponent<RankTitle>().Set(title);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}

	public override void Init()
	{
		base.Init();
		this.table.Init();
		this.Refresh();
	}

	public override void OnEnter()
	{
		base.OnEnter();
		MonoInstance<TutorialsManager>.instance.SetFirstStats();
		this.table.SetScrollY(0f);
		int itemsCount = this.table.GetItemsCount();
		for (int i = 0; i < itemsCount; i++)
		{
			if (this.table.GetItemInstance(i).GetComponent<AchievementItem>() != null)
			{
				this.table.GetItemInstance(i).GetComponent<AchievementItem>().UpdateItem();
			}
		}
	}

	public override void OnExit()
	{
		base.OnExit();
	}

	public override void Refresh()
	{
		base.Refresh();
		this.table.SetScrollY(0f);
		this.table.Clear();
		MyAchievementData achievementData = AppManager.instance.StoreManager.myTeamData.achievementData;
		int collcetNum = achievementData.GetCollcetNum();
		if (collcetNum != 0)
		{
			this.AddCollectAllButton(collcetNum);
		}
		int num = AppManager.instance.StorageManager.AchievementDataList.AchievementData.Length;
		for (int i = 0; i < num; i++)
		{
			// Headers split the list into tiers of six; indices past 29 stay under the last
			// header.
			if (i == 0)
			{
				this.AddHeader("BEGINNER");
			}
			else if (i == 6)
			{
				this.AddHeader("ADVANCED");
			}
			else if (i == 12)
			{
				this.AddHeader("EXPERT");
			}
			else if (i == 18)
			{
				this.AddHeader("INSANE");
			}
			else if (i == 24)
			{
				this.AddHeader("IMPOSSIBLE");
			}
			// An achievement whose lockNum and collcetNum both equal 3 uses the slim prefab; any
			// other state gets the full row.
			if (achievementData.lockNum[i] == achievementData.collcetNum[i] && achievementData.lockNum[i] == 3)
			{
				this.AddAchievementShort(i);
			}
			else
			{
				this.AddAchievementItem(i);
			}
		}
	}
}
