/*
 * Shows one achievement row. The row has a name, an info line with the tier threshold, three stars
 * and either a collect button or the next tier's coin reward. Set stores the achievement index.
 * Rows without an info label show only the name; the others build the full display in UpdateItem.
 * CollectAction credits every unlocked but uncollected tier to the team's money or gems, saves,
 * and refreshes the top menu and the achievement list.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelInfo;
	public GameObject[] starYellow;
	public GameObject[] starGray;
	
	public GameObject Button;
	public GameObject money;
	public GameObject gem;
	
	public UILabel labelNum;

	int num;
	
	public void Set(int num)
	{
		this.num = num;
        if (labelInfo != null)
        {
            // Rows that have an info label get the full layout; rows without one fall through to
            // the name-only branch.
            UpdateItem();
        }
        else
        {

            Achievement data = AppManager.instance.StorageManager.AchievementDataList.GetById(num);

            labelName.text = data.NameID;
        }
	}

    public void UpdateItem()
    {
        if (labelInfo == null)
            return;

        MyAchievementData data = AppManager.instance.StoreManager.myTeamData.achievementData;
        Achievement data1 = AppManager.instance.StorageManager.AchievementDataList.GetById(num);

        // The coin reward shown is the one for the next tier to collect, collcetNum + 1.
        int coinType = AppManager.instance.StorageManager.AchievementDataList.GetCoinType(num, data.collcetNum[num] + 1);
        int coinNum = AppManager.instance.StorageManager.AchievementDataList.GetCoinNum(num, data.collcetNum[num] + 1);

        int num1 = 0;
        int num2 = data.collcetNum[num];

        // num2 picks which tier threshold to show. When rewards are waiting, it is the highest
        // unlocked tier. With lockNum 2 and collcetNum 0 that gives num2 = 1, the silver
        // threshold. Otherwise it is the next tier to reach. With both counts at 1 that also gives
        // num2 = 1, shown as needed.
        if (data.lockNum[num] > data.collcetNum[num])
        {
            num2 = data.lockNum[num] - 1;
        }

        // Index 0 maps to bronze and 1 to silver, and any higher index maps to gold.
        if (num2 == 0)
        {
            num1 = data1.iNeededForBronze;
        }
        else if (num2 == 1)
        {
            num1 = data1.iNeededForSilver;
        }
        else
        {
            num1 = data1.iNeededForGold;
        }

        labelName.text = data1.NameID;

        for (int i = 0; i < 3; ++i)
        {
            // The first lockNum stars are yellow and the rest are gray. For example, lockNum 2
            // gives two yellow stars and one gray.
            if (i < data.lockNum[num])
            {
                starYellow[i].SetActiveRecursively(true);
                starGray[i].SetActiveRecursively(false);
            }
            else
            {
                starYellow[i].SetActiveRecursively(false);
                starGray[i].SetActiveRecursively(true);
            }
        }

        if (data.lockNum[num] > data.collcetNum[num])
        {
            Button.SetActiveRecursively(true);
            labelNum.gameObject.SetActiveRecursively(false);
            labelInfo.text = num1 + " COMPLETED";
        }
        else
        {
            Button.SetActiveRecursively(false);
            labelNum.text = coinNum.ToString();
            // Coin type 0 hides the gem icon so that money shows; any other type hides the money
            // icon.
            if (coinType == 0)
            {
                gem.SetActiveRecursively(false);
            }
            else
            {
                money.SetActiveRecursively(false);
            }
            labelInfo.text = num1 + " NEEDED";
        }

    }

    public void CollectAction()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
        MyAchievementData data = AppManager.instance.StoreManager.myTeamData.achievementData;

        // Pays tiers collcetNum + 1 through lockNum inclusive, then sets the collected count equal
        // to the unlocked count so that a repeat call pays nothing.
        for (int i = data.collcetNum[num] + 1; i <= data.lockNum[num]; ++i)
        {
            int coinType = AppManager.instance.StorageManager.AchievementDataList.GetCoinType(num, i);
            int coinNum = AppManager.instance.StorageManager.AchievementDataList.GetCoinNum(num, i);
            if (coinType == 0)
            {
                AppManager.instance.StoreManager.myTeamData.money += coinNum;
            }
            else
            {
                AppManager.instance.StoreManager.myTeamData.gem += coinNum;
            }
        }
        data.collcetNum[num] = data.lockNum[num];
        AppManager.instance.StoreManager.Save();

        ShellManager.instance.topMenu.Refresh();
        ShellManager.instance.statsAchievement.Refresh();
    }
}
