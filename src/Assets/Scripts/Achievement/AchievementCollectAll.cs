/*
 * Pays out every earned but uncollected achievement reward in one step. For each of the 32
 * achievements it grants the reward of every tier above the collected count up to the unlocked
 * count, then saves and refreshes the menus.
 */
using UnityEngine;

public class AchievementCollectAll : MonoBehaviour
{
	public UILabel labelInfo;
	
	public void Set(int num)
	{
		// num only feeds the text; this method does not check it against the stored data.
		labelInfo.text = "YOU HAVE EARNED " + num +" ACHIEVEMENTS THAT YOU CAN COLLECT NOW!";
	}

    public void CollectAllAction()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
        MyAchievementData data = AppManager.instance.StoreManager.myTeamData.achievementData;

        for (int i = 0; i < 32; ++i)
        {
            // Tiers run from collcetNum + 1 to lockNum inclusive. With 0 collected and 2 unlocked,
            // tiers 1 and 2 are paid; with the two counts equal, nothing is paid.
            for (int j = data.collcetNum[i] + 1; j <= data.lockNum[i]; ++j)
            {
                int coinType = AppManager.instance.StorageManager.AchievementDataList.GetCoinType(i, j);
                int coinNum = AppManager.instance.StorageManager.AchievementDataList.GetCoinNum(i, j);
                // Coin type 0 adds to money, and any other type adds to gems.
                if (coinType == 0)
                {
                    AppManager.instance.StoreManager.myTeamData.money += coinNum;
                }
                else
                {
                    AppManager.instance.StoreManager.myTeamData.gem += coinNum;
                }
            }
            // Raising the collected count to the unlocked count keeps a second call from paying
            // the same tiers again.
            data.collcetNum[i] = data.lockNum[i];
        }
        AppManager.instance.StoreManager.Save();

        ShellManager.instance.topMenu.Refresh();
        ShellManager.instance.statsAchievement.Refresh();
    }

}
