/*
 * Shows season standings as three district sections of three teams each, in a state view and a US
 * view. Set must run first: it allocates the item and title arrays and fills the table once,
 * adding a title and then three rank items for each section. StateClick and USClick then reuse
 * those nine items and three titles. They re-set the contents from districts 0 to 2 or 3 to 5,
 * reset the scroll and swap the highlighted tab.
 */
using System;

public class DialogSeasonRank : UIDialog
{
	
	public UIVTable table;
	
	public UnityEngine.GameObject rankItem;
	
	public UnityEngine.GameObject rankTitle;
	
	public UnityEngine.GameObject stateYellow;
	
	public UnityEngine.GameObject stateBlack;
	
	public UnityEngine.GameObject usYellow;
	
	public UnityEngine.GameObject usBlack;
	
	/// <summary>
	/// Holds nine items at slot = section * 3 + rank. Set fills it and the tab handlers rewrite it.
	/// </summary>
	private RankItem[] itemArry;
	
	private RankTitle[] titleArry;
	
	/// <summary>
	/// Rows are keyed by team id in the table, and the row's events are forwarded to the table
	/// object.
	/// </summary>
	private void AddNewRankItem(int teamId, int num)
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.rankItem);
		if (gameObject != null)
		{
			this.table.AddItem(gameObject, teamId);
			this.itemArry[num] = gameObject.GetComponent<RankItem>();
			gameObject.GetComponent<RankItem>().Set(teamId);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}
	
	private void AddNewRankTitle(string str, int num)
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.rankTitle);
		if (gameObject != null)
		{
			// Titles are added with a null table key, unlike team rows.
			this.table.AddItem(gameObject, null);
			this.titleArry[num] = gameObject.GetComponent<RankTitle>();
			gameObject.GetComponent<RankTitle>().Set(str);
			ShellMenu.SetForwardEventsTarget(gameObject, this.table.gameObject);
		}
	}
	
	public void Set()
	{
		MonoInstance<TutorialsManager>.instance.SetHandFalse();
		this.itemArry = new RankItem[9];
		this.titleArry = new RankTitle[3];
		this.stateYellow.SetActiveRecursively(true);
		this.stateBlack.SetActiveRecursively(false);
		this.usYellow.SetActiveRecursively(false);
		this.usBlack.SetActiveRecursively(true);
		this.AddNewRankTitle("STATES.EAST", 0);
		// Each district's rank array must hold at least three team ids; only the first three are
		// shown.
		int[] rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(0);
		for (int i = 0; i < 3; i++)
		{
			this.AddNewRankItem(rankByDistrict[i], i);
		}
		this.AddNewRankTitle("STATES.WEST", 1);
		rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(1);
		for (int j = 0; j < 3; j++)
		{
			// Offsets 3 and 6 put the West and Center teams in slots 3 to 5 and 6 to 8, matching
			// their order in the table.
			this.AddNewRankItem(rankByDistrict[j], j + 3);
		}
		this.AddNewRankTitle("STATES.CENTER", 2);
		rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(2);
		for (int k = 0; k < 3; k++)
		{
			this.AddNewRankItem(rankByDistrict[k], k + 6);
		}
	}
	
	public void StateClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		this.table.SetScrollY(0f);
		this.stateYellow.SetActiveRecursively(true);
		this.stateBlack.SetActiveRecursively(false);
		this.usYellow.SetActiveRecursively(false);
		this.usBlack.SetActiveRecursively(true);
		// Reuses the rows built by Set, so this throws if Set has not run.
		this.titleArry[0].Set("STATES.EAST");
		this.titleArry[1].Set("STATES.WEST");
		this.titleArry[2].Set("STATES.CENTER");
		int[] rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(0);
		for (int i = 0; i < 3; i++)
		{
			this.itemArry[i].Set(rankByDistrict[i]);
		}
		rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(1);
		for (int j = 0; j < 3; j++)
		{
			this.itemArry[j + 3].Set(rankByDistrict[j]);
		}
		rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(2);
		for (int k = 0; k < 3; k++)
		{
			this.itemArry[k + 6].Set(rankByDistrict[k]);
		}
	}
	
	public void USClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		this.table.SetScrollY(0f);
		this.stateYellow.SetActiveRecursively(false);
		this.stateBlack.SetActiveRecursively(true);
		this.usYellow.SetActiveRecursively(true);
		this.usBlack.SetActiveRecursively(false);
		this.titleArry[0].Set("US.EAST");
		this.titleArry[1].Set("US.WEST");
		this.titleArry[2].Set("US.CENTER");
		// US districts are numbers 3 to 5, in the same section order as the state view. For
		// example, itemArry[4] gets the second team of district 4.
		int[] rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(3);
		for (int i = 0; i < 3; i++)
		{
			this.itemArry[i].Set(rankByDistrict[i]);
		}
		rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(4);
		for (int j = 0; j < 3; j++)
		{
			this.itemArry[j + 3].Set(rankByDistrict[j]);
		}
		rankByDistrict = AppManager.instance.StoreManager.myTeamData.seasonData.GetRankByDistrict(5);
		for (int k = 0; k < 3; k++)
		{
			this.itemArry[k + 6].Set(rankByDistrict[k]);
		}
	}
}
