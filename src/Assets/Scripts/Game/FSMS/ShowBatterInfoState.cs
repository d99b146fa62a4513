/*
 * A state-machine state tagged ShowBatterInfo whose only work happens on entry: it either opens
 * the warm-up screen or asks the gameplay manager to show the batter's info.
 */
using UnityEngine;

/// <summary>
/// 该状态用于显示击球者信息
/// </summary>
public class ShowBatterInfoState : FSMState
{
    public ShowBatterInfoState()
    {
        stateID = StateID.ShowBatterInfo;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
    }

    public override void DoBeforeEntering()
    {

        //如果是新手引导直接进入热身
        if (AppManager.instance.isTutorials && AppManager.instance.ActiveGame.PlayStyle == EPlayStyle.InningOfStart)
        {
            MonoInstance<UIPlaying>.instance.ShowWarmUp();
            // Returning here keeps batter info from being shown during the warm-up.
            return;
        }
        GameplayManager.Instance.ShowBatterInfo();
	}

    public override void DoBeforeLeaving()
    {
    }
}
