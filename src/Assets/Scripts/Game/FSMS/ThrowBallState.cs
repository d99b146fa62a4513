/*
 * Sets up the pitch and then moves to BallInAir. When the user bats, entry runs BeforeThrowBall
 * and the batting pre-pitch, and Reason moves on at once. When the user pitches, entry starts the
 * pitching pre-pitch and Reason waits until isStartInThrow is false. As a result, BeforeThrowBall
 * runs on entry when batting and on leaving when pitching.
 */
using UnityEngine;

/// <summary>
/// 该状态表示投球状态,主要判定需要转化下一步的状态机
/// </summary>
public class ThrowBallState : FSMState
{
    public ThrowBallState()
    {
        stateID = StateID.ThrowBallState;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
			MonoInstance<GameControl>.instance.SetTransition(Transition.BallInAir);
        }
        else if (!GameplayManager.Instance.isStartInThrow)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.BallInAir);
        }
    }

    public override void DoBeforeEntering()
    {
        //该状态前置条件
        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
            GameplayManager.Instance.BeforeThrowBall();
            GameplayManager.Instance.StartPrePitchInHit();
        } else if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
        {
            GameplayManager.Instance.StartPrePitchInThrow();
        }
    }

    public override void DoBeforeLeaving()
    {
        //该状态后置条件
        if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
        {
            GameplayManager.Instance.BeforeThrowBall();
        }
    }
}
