/*
 * Shows one daily task row. The row has a name, description and progress, a state with three cases
 * (not done, done but not collected, collected) and a reward icon. Set reads the task slot's data
 * and switches the state objects. CollectAction grants the slot's reward, marks it collected,
 * redraws the row, refreshes the main menu and saves.
 */
using UnityEngine;

public class TaskItem : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelInfo;
    public UILabel labelNum;
    public GameObject completed;
    public GameObject collcet;
    public GameObject collectd;
    public GameObject uncollect;

    public RewardItem reward;
    /// <summary>
    /// Slot index into the team's daily task arrays, not the task definition id; that id is read
    /// from dailyTaskID[id].
    /// </summary>
    int id;

    public void Set(int id)
    {
        this.id = id;
        MyLevelDataAndDailyTask data = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
        DailyTaskDataList DailyTaskDataList = AppManager.instance.StorageManager.DailyTaskDataList;

        int dailyTaskID = data.dailyTaskID[id];
        labelName.text = DailyTaskDataList.GetName(dailyTaskID);
        labelInfo.text = DailyTaskDataList.GetInfo(dailyTaskID);
        // Progress shows as done over total, for example "2/5".
        labelNum.text = data.GetNumDailyTask(id) + "/" + DailyTaskDataList.GetTotalNumofTask(dailyTaskID);

        // flagDailyTask marks the task as done, and flagCollect marks its reward as claimed.
        if (data.flagDailyTask[id])
        {
            labelNum.gameObject.SetActiveRecursively(false);
            if (data.flagCollect[id])
            {
                collcet.SetActiveRecursively(false);
                collectd.SetActiveRecursively(true);
                uncollect.SetActiveRecursively(false);
            }
            else
            {
                collectd.SetActiveRecursively(false);
                collcet.SetActiveRecursively(true);
                uncollect.SetActiveRecursively(false);
            }
        }
        else
        {
            completed.SetActiveRecursively(false);
            collcet.SetActiveRecursively(false);
            collectd.SetActiveRecursively(false);
            uncollect.SetActiveRecursively(true);
        }
		
		UpdateReward();
    }

    public void CollectAction()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        MyLevelDataAndDailyTask data = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
        AppManager.instance.StorageManager.GetReward(data.rewardDailyTask[id]);
        data.flagCollect[id] = true;
        // Calling Set again redraws the row so that it now shows the collected state.
        Set(id);
        ShellManager.instance.mainMenu.Refresh();
        AppManager.instance.StoreManager.Save();
    }

    /// <summary>
    /// Picks which of the reward's 9 icon objects to show, then hides the others.
    /// </summary>
    void UpdateReward()
    {
        MyLevelDataAndDailyTask data = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
        RewardData reward = data.rewardDailyTask[id];
        int k;
        if (reward.type == 0)
            k = reward.id % 10 - 1;
        else if (reward.type == 1)
            k = reward.id % 10 - 1 + 3;
        else if (reward.type == 2)
            k = 8;
        else
            k = 7;

        for (int i = 0; i < 9; ++i)
        {
            if (i != k)
                this.reward.obj[i].SetActiveRecursively(false);
        }
        this.reward.obj[k].SetActiveRecursively(true);
        this.reward.labelNum.text = "X"+reward.num;
    }
}
