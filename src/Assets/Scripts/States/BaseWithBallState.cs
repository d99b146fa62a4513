/*
 * Decides on its first Reason call whether the ball at the base the fielder touched ends the play.
 * If so it goes to FinishState; otherwise it goes to WatingField to wait.
 */
using UnityEngine;

public class BaseWithBallState : FSMState
{
    public BaseWithBallState()
    {
        stateID = StateID.BaseWithBall;                                      
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        if (MonoInstance<BaseballSim>.instance.IsPlayOverWhenBallAtBase(GameplayManager.Instance.iBaseTouchedByFielder))
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
        }
        else
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.WatingInfield);
        }
    }

    public override void DoBeforeEntering()
    {
    }

    public override void DoBeforeLeaving()
    {
    }
}
