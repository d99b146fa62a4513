/*
 * Fills one day's cell of a daily reward grid: it sets the day label, picks one of three looks
 * from the day's place relative to two markers, and shows that day's reward icon and count from
 * the GlobeData daily bonus tables.
 */
using UnityEngine;

public class DailyRewardItem : MonoBehaviour
{
	public RewardItem reward;

	public GameObject spriteGet;

	public UILabel labelDay;

	public GameObject bg;

	public UISprite spriteBg;

	/// <summary>
	/// num is the zero-based day, so num 0 shows DAY1. When n1 is not -1, it is the current day:
	/// days before it show spriteGet and days after it show bg. When n1 is -1, days up to n2 show
	/// spriteGet and later days show bg.
	/// </summary>
	public void Set(int num, int id, int n1, int n2)
	{
		labelDay.text = "DAY" + (num + 1);
		spriteBg.spriteName = "heisebutoummiaobaibian";
		if (n1 != -1)
		{
			if (num == n1)
			{
				spriteGet.SetActiveRecursively(false);
				UpdateReward(id, num, true);
				bg.SetActiveRecursively(false);
				spriteBg.spriteName = "meiridenglu_beijing";
			}
			else if (num > n1)
			{
				spriteGet.SetActiveRecursively(false);
				UpdateReward(id, num, false);
				bg.SetActiveRecursively(true);
			}
			else
			{
				spriteGet.SetActiveRecursively(true);
				UpdateReward(id, num, true);
				bg.SetActiveRecursively(false);
			}
		}
		else if (num > n2)
		{
			spriteGet.SetActiveRecursively(false);
			UpdateReward(id, num, false);
			bg.SetActiveRecursively(true);
		}
		else
		{
			spriteGet.SetActiveRecursively(true);
			UpdateReward(id, num, true);
			bg.SetActiveRecursively(false);
		}
	}

	private void UpdateReward(int id, int dayNum, bool isCollect)
	{
		int bonusId = GlobeData.dailyBonusID[id][dayNum];
		int bonusType = GlobeData.dailyBonusType[id][dayNum];
		int bonusNum = GlobeData.dailyBonusNum[id][dayNum];
		int index;
		// bonusType picks a slot in reward.obj. Type 0 uses bonusId - 1 (bonusId 2 gives 1), type
		// 1 adds 3 (bonusId 2 gives 4), type 2 uses 8 and any other type uses 7.
		if (bonusType == 0)
		{
			index = bonusId - 1;
		}
		else if (bonusType == 1)
		{
			index = bonusId - 1 + 3;
		}
		else if (bonusType == 2)
		{
			index = 8;
		}
		else
		{
			index = 7;
		}
		for (int i = 0; i < 9; i++)
		{
			if (i != index)
			{
				reward.obj[i].SetActiveRecursively(false);
			}
		}
		reward.obj[index].SetActiveRecursively(true);
		reward.labelNum.text = "X" + bonusNum;
	}
}
