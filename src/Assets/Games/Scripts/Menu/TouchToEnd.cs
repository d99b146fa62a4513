/*
 * On click, records a skip-challenge behavior task, saves, then loads the loading scene with the
 * profile menu set as the destination.
 */
using UnityEngine;

public class TouchToEnd : MonoBehaviour {
	
	void OnClick () {


        AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior, 1, (int)EButtonBehavior.SkipHitChanege);
        AppManager.instance.StoreManager.Save();

      
        
        
        GlobeData.nextScene = (int)EScene.Menu;
        GlobeData.nextMenu = (int)EMenu.MenuProfile;
        Application.LoadLevel("loading");
	}
}
