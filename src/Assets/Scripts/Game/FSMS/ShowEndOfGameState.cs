/*
 * On entry, marks the game finished and updates both the game's player stats and the local user's
 * team and player stats, then schedules GameplayManager.ShowEndOfGame after 3 seconds. On leaving,
 * it clears isFinish and saves the store.
 */
using UnityEngine;

/// <summary>
/// 该状态用于显示比赛的最后情况,更新统计数据并保存
/// </summary>
public class ShowEndOfGameState : FSMState
{
    public ShowEndOfGameState()
    {
        stateID = StateID.ShowEndOfGame;
    }

    public override void Act()
    {

    }

    public override void Reason()
    {

    }

    public override void DoBeforeEntering()
    {
        GameplayManager.Instance.isFinish = true;
        AppManager.instance.ActiveGame.UpdateEndOfGamePlayerStatsForGivenGame();

        //更新用户玩家的数据
        GameManager.UpdateAllUserTeamAndPlayerStatsForLocalUser(AppManager.instance.ActiveGame);

        //延时显示比赛结束界面
		MonoInstance<GameControl>.instance.SetTransition(3f, GameplayManager.Instance.ShowEndOfGame);
    }

    public override void DoBeforeLeaving()
    {
        GameplayManager.Instance.isFinish = false;
        AppManager.instance.StoreManager.Save();
    }
}
