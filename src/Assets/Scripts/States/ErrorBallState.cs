/*
 * On entry, plays a crowd sound by game style, tells runners the ball landed, clears the error
 * flag and restarts the fielders from the one holding the ball. It then waits for the ball to be
 * fielded and finishes one second later.
 */
using UnityEngine;

public class ErrorBallState : FSMState
{
    public ErrorBallState()
    {
        stateID = StateID.ErrorBall;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        if (GameplayManager.Instance.bBallFieldedOrCaught)
        {
            // Consuming the flag matters: otherwise each frame would set the delay back to 1 s,
            // and it would never expire.
            GameplayManager.Instance.bBallFieldedOrCaught = false;
            MonoInstance<GameControl>.instance.SetTransition(1f, Transition.ProcessFinish);
        }         
    }

    public override void DoBeforeEntering()
    {
        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdHit);
        }
        else
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBooShort);
        }

        MonoInstance<FieldingManager>.instance.LetRunnersKnowThatHitBallLanded();
        GameplayManager.Instance.bBallErrored = false;
        MonoInstance<FieldingManager>.instance.RestartFieldersAfteError(GameplayManager.Instance.iFieldingPlayerWithBall);
    }

    public override void DoBeforeLeaving()
    {
    }
}
