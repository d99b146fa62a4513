/*
 * Lists three daily task rows, ids 0 to 2, each built from the prefab and stacked 155 units apart
 * downward, so row 2 sits at y = -310. Setup hides the tutorial hand first and calls
 * SetFirstDailyTask only after the rows exist.
 */
using UnityEngine;

public class DialogDailyTask : UIDialog
{
    public GameObject taskItemPrefab;
    public Transform parent;

    private void AddNewRosterItem(int id)
    {
        GameObject newObj = (GameObject)(GameObject)Instantiate(taskItemPrefab);

        if (newObj != null)
        {
            TaskItem item = newObj.GetComponent<TaskItem>();

            item.Set(id);
            newObj.transform.parent = parent;
            newObj.transform.localScale = Vector3.one;
            newObj.transform.localPosition = new Vector3(0, id * -155, 0);
        }
    }

    public void Setup()
    {
        MonoInstance<TutorialsManager>.instance.SetHandFalse();

        MyLevelDataAndDailyTask task = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;

        AddNewRosterItem(0);
        AddNewRosterItem(1);
        AddNewRosterItem(2);

        MonoInstance<TutorialsManager>.instance.SetFirstDailyTask();
    }
}
