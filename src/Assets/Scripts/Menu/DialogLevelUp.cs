/*
 * Shows the level-up panel with the level, three task texts and one yellow marker per finished
 * task; at GlobeData.MaxLevel it returns without showing.
 */
using UnityEngine;

public class DialogLevelUp : MonoBehaviour
{
	public UILabel level;

	public GameObject[] yellow;

	public UILabel[] labelTask;

	public void Set()
	{
		MyLevelDataAndDailyTask levelDataAndDailyTask = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
		if (levelDataAndDailyTask.levelNum == GlobeData.MaxLevel)
		{
			return;
		}
		base.gameObject.SetActiveRecursively(true);
		int taskNum = levelDataAndDailyTask.GetTaskNum();
		level.text = "Lv." + levelDataAndDailyTask.levelNum;
		// Activating the whole panel just before this turns every marker on, so with taskNum 1
		// only yellow[0] stays visible.
		for (int i = taskNum; i < 3; i++)
		{
			yellow[i].SetActiveRecursively(false);
		}
		for (int j = 0; j < 3; j++)
		{
			labelTask[j].text = AppManager.instance.StorageManager.LevelDataList.GetInfo(levelDataAndDailyTask.levelNum, j + 1);
		}
	}
}
