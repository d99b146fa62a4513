/*
 * Runs while a pitched ball is in flight, for at most 3 seconds. Act, in ThrowBall style only,
 * watches the ball's x-z position and fires the in-throw hit check and the catcher catch once
 * each. Reason checks, in order: tutorial tap prompt, steal timing, pick-off, a completed hit,
 * back-away and hit-by-pitch reactions, a test hit, then the 3 s timeout into HitLose. Every
 * transition is requested through GameControl.
 */
using UnityEngine;

public class BallInTheAirState : FSMState
{
    /// <summary>
    /// Seconds left in this state, set to 3 on entry and reduced at the end of each Reason. The
    /// checks before that compare against the value from before this frame's decrement.
    /// </summary>
    float time;
    float range;
    Vector2 v2Base = new Vector2(-2f, -2f);
    /// <summary>
    /// One-shot flags for Act, reset on entry in ThrowBall style.
    /// </summary>
    bool bHitInThrow;
    bool bCatchThrow;

    Vector2 v2BallPos;

    bool showTapHit;
    bool showBatBall;

    public BallInTheAirState()
    {
        stateID = StateID.BallInTheAirState;                       
    }

    public override void Act()
    {
        if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
        {
            v2BallPos.x = MonoInstance<FieldingManager>.instance.Ball.transform.position.x;
            v2BallPos.y = MonoInstance<FieldingManager>.instance.Ball.transform.position.z;
            // Fires within a distance of 3 of the origin on the ground plane; the flag keeps
            // HitInThrow to once per pitch.
            if (Vector2.Distance(v2BallPos, Vector2.zero) < 3f && !bHitInThrow)
            {
                bHitInThrow = true;
                GameplayManager.Instance.HitInThrow();
            }

            if (!GameplayManager.Instance.didHit && Vector2.Distance(v2BallPos, v2Base) < 3f && !bCatchThrow)
            {
                bCatchThrow = true;
                GameplayManager.Instance.CatcherCatchBall();
            }
        }        
    }

    public override void Reason()
    {
        // Only on the first pitch of a tutorial in HitBall style, once the ball is within 4 of the
        // origin, and only once.
        if (AppManager.instance.isTutorials && GameplayManager.Instance.gameStyle == EGameStyle.HitBall &&
            AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 1 && !showTapHit)
        {
            v2BallPos.x = MonoInstance<FieldingManager>.instance.Ball.transform.position.x;
            v2BallPos.y = MonoInstance<FieldingManager>.instance.Ball.transform.position.z;
            if (Vector2.Distance(v2BallPos, Vector2.zero) < 4f)
            {
                showTapHit = true;
                MonoInstance<UIPlaying>.instance.ShowTapHit();
            }
        }

        if (GameplayManager.Instance.IsStealing)
        {
            // True only in the frame where time crosses 2.4, which is 0.6 s after entry. For
            // example, time 2.41 with deltaTime 0.0167 gives 2.393.
            if (time > (3.0f - 0.6f) && time - Time.deltaTime < (3.0f - 0.6f))
            {
                MonoInstance<FieldingManager>.instance.StartBaserunnerOnSteal(MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.SafeOnSteal);
            }

            // With under 0.1 s left, the catcher throws on the steal and the state hands over to
            // PostPitch via HitLose.
            if (time < (0.0f + 0.1f))
            {
                if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
                {
                    MonoInstance<CameraManager>.instance.SetHit();
                }
                MonoInstance<FieldingManager>.instance.HaveCatcherThrowBallOnStealAttempt();

                // Reason keeps running after this call, so later checks in the same frame can also
                // request transitions.
                MonoInstance<GameControl>.instance.SetTransition(Transition.HitLose);
            }
        }
        if (GameplayManager.Instance.IsPickOff)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.HitLose);
        }

        if (GameplayManager.Instance.didHit && GameplayManager.Instance.fDidHitTime <= 0f)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.HitBall);
        }

        // A right-handed batter backs away from a target below 1; a left-handed one from a target
        // above 3.
        if (GameplayManager.Instance.IsBackAway())
        {
            if (MonoInstance<FieldingManager>.instance.Batter.Handedness == EHandedness.Right)
            {
                if (MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget < 1f)
                {
                    GameplayManager.Instance.didBackAway = true;
                    MonoInstance<FieldingManager>.instance.Batter.CrossfadeAnimation(AnimationName.backAway, 0.2f);
                }
            }
            else if (MonoInstance<FieldingManager>.instance.Batter.Handedness == EHandedness.Left)
            {
                if (MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget > 3f)
                {
                    GameplayManager.Instance.didBackAway = true;
                    MonoInstance<FieldingManager>.instance.Batter.CrossfadeAnimation(AnimationName.backAway, 0.2f);
                }
            }
        }
        if (GameplayManager.Instance.IsHitByPitch())
        {
            GameplayManager.Instance.didHitByPitch = true;
            MonoInstance<FieldingManager>.instance.Batter.CrossfadeAnimation(AnimationName.hitByPitch, 0.2f);
        }

        if (GameplayManager.Instance.DidHitByPitch())
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.HitByPitch);
        }

        // Fires once, when about 0.7 s remain, which is 2.3 s after entry.
        if (AppManager.instance.testHit != null && time > 0.7f && time - Time.deltaTime < 0.7f)
        {
            GameplayManager.Instance.TestHit();
        }

        time -= Time.deltaTime;
        // After 3 s with no other exit, the state leaves through HitLose to PostPitch.
        if (time < 0)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.HitLose);
        }
    }

    public override void DoBeforeEntering()
    {
        time = 3f;
        showTapHit = false;
        showBatBall = false;
        if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
        {
            bHitInThrow = false;
            bCatchThrow = false;
            if (GameplayManager.Instance.didHit)
            {
                MonoInstance<FieldingManager>.instance.Ball.SetTrailRender(true);
            }
        }
        else
        {
            // isInAir is set only in HitBall style but cleared on every exit.
            MonoInstance<UIPlaying>.instance.isInAir = true;
        }
    }

    public override void DoBeforeLeaving()
    {
        MonoInstance<UIPlaying>.instance.isInAir = false;
    }
}
