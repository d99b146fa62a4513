/*
 * On entry, shows the pitcher info. In the tutorial at the start of an inning it shows the
 * strike-opponent prompt instead and skips the pitcher info. The state requests no transition
 * itself.
 */
using UnityEngine;

/// <summary>
/// 该状态用于显示投手的选手信息
/// </summary>
public class ShowPitcherInfoState : FSMState
{
    public ShowPitcherInfoState()
    {
        stateID = StateID.ShowPitcherInfo;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
    }

    public override void DoBeforeEntering()
    {

		if (AppManager.instance.isTutorials && AppManager.instance.ActiveGame.PlayStyle == EPlayStyle.InningOfStart)
		{
            MonoInstance<UIPlaying>.instance.ShowStrikeOpponent();
			return;
		}
        GameplayManager.Instance.ShowPitcherInfo();
    }

    public override void DoBeforeLeaving()
    {
    }
}
