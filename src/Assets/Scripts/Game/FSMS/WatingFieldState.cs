/*
 * On entry, restarts the fielders using the base and fielder indexes stored in GameplayManager.
 * Each Reason call then checks whether a fielder is touching a base with the ball; when one is, it
 * clears that flag so it can fire again later and requests HitInfield.
 */
using UnityEngine;

/// <summary>
/// 该状态用于等待守备将球投出,检测是否下一个状态是跑垒模块
/// </summary>
public class WatingFieldState : FSMState
{
	public WatingFieldState()
	{
		stateID = StateID.WatingField;
	}

	public override void Act()
	{
	}

	public override void Reason()
	{
		if (GameplayManager.Instance.bFielderTouchingBaseWithBall)
		{
			GameplayManager.Instance.bFielderTouchingBaseWithBall = false;
			MonoInstance<GameControl>.instance.SetTransition(Transition.HitInfield);
		}
	}

	public override void DoBeforeEntering()
	{
		MonoInstance<FieldingManager>.instance.RestartFieldersWhenBallAtBase(GameplayManager.Instance.iBaseTouchedByFielder,GameplayManager.Instance.iFieldingPlayerWithBall);
	}

	public override void DoBeforeLeaving()
	{
	}
}
