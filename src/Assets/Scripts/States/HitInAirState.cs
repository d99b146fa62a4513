/*
 * Follows a batted ball in the air until it is caught or lands. A catch goes to CaughtOnFly. A
 * landing goes to HitLand, except for results that are outs in the air, which keep waiting for the
 * catch flag. On entry it shows base running and starts the hit, also setting the hit camera in
 * ThrowBall style.
 */
using UnityEngine;

public class HitInAirState : FSMState
{
    public HitInAirState()
    {
        stateID = StateID.HitInAirState;                       
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        if (GameplayManager.Instance.bBallFieldedOrCaught)
        {
            // Consumed here so the catch is handled once; runners are told before the transition.
            GameplayManager.Instance.bBallFieldedOrCaught = false;
            MonoInstance<FieldingManager>.instance.LetRunnersKnowThatHitBallWasCaughtOnTheFly();
            MonoInstance<GameControl>.instance.SetTransition(Transition.CaughtOnFly);
        }
        else if (MonoInstance<FieldingManager>.instance.Ball.HasLanded())
        {
            switch (MonoInstance<BaseballSim>.instance.hitResult)
            {
                // For these results the landing is ignored and the state keeps waiting for the
                // catch flag.
                case BaseballSim.EHitResult.BuntPopout:
                case BaseballSim.EHitResult.FlyOut:
                case BaseballSim.EHitResult.FlyOutRunnerOnThirdTags:
                case BaseballSim.EHitResult.Lineout:
                case BaseballSim.EHitResult.Popout:
                    break;
                default:
                    // A foul landing with no foul override stops the fielders and forces a foul. A
                    // fair landing is forced foul only when the grounder override says so. Both
                    // paths then go to HitLand.
                    if (MonoInstance<FieldingManager>.instance.Ball.IsLandingPositionFair() )
                    {
                        if( MonoInstance<BaseballSim>.instance.ShouldWeOverrideAFairLandingSpotOnAGrounder( MonoInstance<FieldingManager>.instance.Ball) )
                        {
                            MonoInstance<FieldingManager>.instance.StopAllFieldersImmediately();
                            MonoInstance<BaseballSim>.instance.ForceHitResultToFoul();
                        }
                    }
                    else if( ! MonoInstance<BaseballSim>.instance.ShouldWeOverrideAFoulLandingSpotOnAGrounder( MonoInstance<FieldingManager>.instance.Ball) )
                    {
                        MonoInstance<FieldingManager>.instance.StopAllFieldersImmediately();
                        MonoInstance<BaseballSim>.instance.ForceHitResultToFoul();
                    }
                    MonoInstance<GameControl>.instance.SetTransition(Transition.HitLand);                  
                    break;
            }

                
        }
    }

    public override void DoBeforeEntering()
    {

        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
            MonoInstance<UIPlaying>.instance.ShowDialogMidText( "Great!");
        }

        MonoInstance<UIPlaying>.instance.dialogGame.spriteBoxInHit.SetActiveRecursively(false);
        GameplayManager.Instance.ShowBaseRun();

        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
            GameplayManager.Instance.StartHitBall();
        }
        else
        {
            MonoInstance<CameraManager>.instance.SetHit();
            GameplayManager.Instance.StartHitBall();
        }
    }

    public override void DoBeforeLeaving()
    { 
    }
}
