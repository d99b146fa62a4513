/*
 * Fills one standings row with team name, win-loss record, winning percentage and games behind; id
 * 0 is the user's team, named from GlobeData.UserName and marked yellow, while other ids read
 * seasonData.rosterData at id - 1.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{
	public UILabel labelName;

	public UILabel labelNum;

	public UILabel labelPct;

	public UILabel labelGb;

	public GameObject spriteYellow;

	public GameObject spriteBlack;

	public void Set(int id)
	{
		MySeasonData seasonData = AppManager.instance.StoreManager.myTeamData.seasonData;
		if (id == 0)
		{
			labelName.text = GlobeData.UserName;
		}
		else
		{
			labelName.text = seasonData.rosterData[id - 1].Name;
		}
		int wins = seasonData.victory[id];
		// The code treats gameNum - 1 as games played: gameNum 11 with 6 wins gives "6 - 4" and a
		// percentage of 0.600, and gameNum 1 shows 0.000 without dividing.
		int losses = seasonData.gameNum - wins - 1;
		int gamesBehind = seasonData.GetGb(id);
		labelNum.text = wins + " - " + losses;
		if (seasonData.gameNum == 1)
		{
			labelPct.text = "0.000";
		}
		else
		{
			labelPct.text = ((float)wins * 1f / (float)(seasonData.gameNum - 1)).ToString("f3");
		}
		labelGb.text = gamesBehind + ".000";
		if (id == 0)
		{
			spriteYellow.SetActiveRecursively(true);
			spriteBlack.SetActiveRecursively(false);
		}
		else
		{
			spriteYellow.SetActiveRecursively(false);
			spriteBlack.SetActiveRecursively(true);
		}
	}
}
