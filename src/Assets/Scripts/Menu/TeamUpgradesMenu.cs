/*
 * Lists team upgrades in a table under two headings, ATTACK for type 0 and DEFENSE for type 1,
 * each in data order; upgrades of other types are not listed. Init builds the list once, and
 * OnEnter only scrolls to the top and asks each upgrade row, skipping titles, to update itself.
 */
using System;
using eDmitriyAssets;
using UnityEngine;

public class TeamUpgradesMenu : ShellMenu
{
	public UIVTable table;

	public GameObject UpgradeItemPrefab;

	public GameObject TitleItemPrefab;

	public override void Init()
	{
		base.Init();
		Refresh();
	}

	public override void OnEnter()
	{
		base.OnEnter();
		table.SetScrollY(0f);
		int itemsCount = table.GetItemsCount();
		for (int i = 0; i < itemsCount; i++)
		{
			if (table.GetItemInstance(i).GetComponent<UpgradeItem>() != null)
			{
				table.GetItemInstance(i).GetComponent<UpgradeItem>().UpdateItem();
			}
		}
	}

	public void AddUpgradeItem(int id)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(UpgradeItemPrefab);
		if (!(gameObject == null))
		{
			// Each row is keyed by its upgrade id.
			table.AddItem(gameObject, id);
			gameObject.GetComponent<UpgradeItem>().Set(id);
			SetForwardEventsTarget(gameObject, table.gameObject);
		}
	}

	protected void AddTitle(string title)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(TitleItemPrefab);
		if (!(gameObject == null))
		{
			// Title rows carry an empty key instead of an upgrade id.
			table.AddItem(gameObject, string.Empty);
			gameObject.GetComponent<TeamRosterSectionTitleItem>().Set(title);
			SetForwardEventsTarget(gameObject, table.gameObject);
		}
	}

	public override void Refresh()
	{
		table.Clear();
		UpgradeData[] upgrade = AppManager.instance.StorageManager.UpgradeDataList.Upgrade;
		table.SetScrollY(0f);
		AddTitle("ATTACK");
		for (int i = 0; i < upgrade.Length; i++)
		{
			if (upgrade[i].type == 0)
			{
				AddUpgradeItem(upgrade[i].id);
			}
		}
		AddTitle("DEFENSE");
		for (int j = 0; j < upgrade.Length; j++)
		{
			if (upgrade[j].type == 1)
			{
				AddUpgradeItem(upgrade[j].id);
			}
		}
	}
}
