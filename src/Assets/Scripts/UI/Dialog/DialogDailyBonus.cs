/*
 * Shows a seven-day bonus grid and claims today's reward. Setup and UpdateItem read the bonus day
 * from Platform, pick the reward row team.dailyBonusId on day 0, copy that day's id, type and
 * amount into rewardData, and choose between the collect and collected buttons. Setup also builds
 * the seven items, which UpdateItem only refreshes, so Setup must run first. ClaimAction marks the
 * day claimed, refreshes, then grants rewardData and saves.
 */
using UnityEngine;

public class DialogDailyBonus : UIDialog
{
    public GameObject parent;
    public GameObject buttonCollcet;
    public GameObject buttonCollected;
    public GameObject dailyItem;

    private DailyRewardItem[] itemArry = new DailyRewardItem[7];
    private RewardData rewardData = new RewardData();

    public void Setup()
    {
        MonoInstance<TutorialsManager>.instance.SetHandFalse();

        MyTeamData team = AppManager.instance.StoreManager.myTeamData;

        int height = -120;
        int width = 150;

        long time = Platform.GetServerTime();

        // A day count of -1 means nothing can be claimed now, so the collected button shows and
        // rewardData is left unchanged.
        int day = Platform.GetBonusDayCount();    
        int totalDay = Platform.GetBonusAlreadyGet() % 7;

        if (day != -1)
        {
            if (day == 0)
            {
                // On day 0 only, picks one of four reward rows from whole weeks since firstTime:
                // 30 whole dayTime units give 30 / 7 = 4, then 4 % 4 = 0; the saved row then holds
                // on later days of the cycle.
                team.dailyBonusId = (int)((time / GlobeData.dayTime - (team.firstTime / GlobeData.dayTime)) / 7 % 4);

                // The C# remainder keeps the dividend's sign, so a server time before firstTime
                // gives a negative row; adding 4 maps -1 to 3.
                if (team.dailyBonusId < 0)
                {
                    team.dailyBonusId += 4;
                }
            }

            rewardData.id = GlobeData.dailyBonusID[team.dailyBonusId][day];
            rewardData.type = GlobeData.dailyBonusType[team.dailyBonusId][day];
            rewardData.num = GlobeData.dailyBonusNum[team.dailyBonusId][day];

            buttonCollcet.SetActiveRecursively(true);
            buttonCollected.SetActiveRecursively(false);
        }
        else
        {
            buttonCollcet.SetActiveRecursively(false);
            buttonCollected.SetActiveRecursively(true);
        }

        for (int i = 0; i < 7; i++)
        {
            GameObject obj = Instantiate(dailyItem) as GameObject;

            itemArry[i] = obj.GetComponent<DailyRewardItem>();

            obj.transform.parent = parent.transform;
            obj.transform.localScale = Vector3.one;

            // Three columns with rows going down: item 4 lands in column 1, row 1, so at (150,
            // -120).
            int w = i % 3;
            int h = i / 3;
            obj.transform.localPosition = new Vector3(w * width, h * height, 0);

            itemArry[i].Set(i, team.dailyBonusId, day, totalDay);
        }

        AppManager.instance.StoreManager.Save();
    }

    public void UpdateItem()
    {
        MyTeamData team = AppManager.instance.StoreManager.myTeamData;
        long time = Platform.GetServerTime();
        int day = Platform.GetBonusDayCount();
        int totalDay = Platform.GetBonusAlreadyGet() % 7;

        if (day != -1)
        {
            if (day == 0)
            {
                team.dailyBonusId = (int)((time / GlobeData.weekTime - (team.firstTime / GlobeData.weekTime)) % 4);
                if (team.dailyBonusId < 0)
                {
                    team.dailyBonusId += 4;
                }
            }

            rewardData.id = GlobeData.dailyBonusID[team.dailyBonusId][day];
            rewardData.type = GlobeData.dailyBonusType[team.dailyBonusId][day];
            rewardData.num = GlobeData.dailyBonusNum[team.dailyBonusId][day];

            buttonCollcet.SetActiveRecursively(true);
            buttonCollected.SetActiveRecursively(false);
        }
        else
        {
            buttonCollcet.SetActiveRecursively(false);
            buttonCollected.SetActiveRecursively(true);
        }

        for (int i = 0; i < 7; i++)
        {
            itemArry[i].Set(i, team.dailyBonusId, day, totalDay);
        }
    }

    public void ClaimAction()
    {
        int day = Platform.GetBonusDayCount();

        if (day == -1)
        {
            return;
        }

        Platform.FlurryLogEvent(Flurry.View, FlurryType.daily_bonus, day);

        Platform.SetBonusDay();
       
        // UpdateItem reads the day count again after SetBonusDay and only overwrites rewardData
        // when that count isn't -1, so the reward granted below is whatever rewardData holds after
        // this refresh.
        UpdateItem();

        ShellManager.instance.mainMenu.Refresh();

        AppManager.instance.StorageManager.GetReward(rewardData);

        AppManager.instance.StoreManager.Save();      
    }
}
