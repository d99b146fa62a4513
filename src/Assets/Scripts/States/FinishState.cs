/*
 * Ends each play. On entry it sets GameplayManager.isFinish, updates the game status in
 * BaseballSim and shows the result text and sound. While current, it either hands the user an
 * extra-base choice or counts down and then calls HandleHitBallPlayEnd. The countdown is 1 s with
 * no hit result and 3 s otherwise; with no hit result it only starts once the batter's run is
 * over. DoBeforeLeaving clears isFinish, so the flag is true exactly while this state is current.
 */
using UnityEngine;

public class FinishState : FSMState
{
    float time;
    /// <summary>
    /// Keeps the post-play throw to once per entry.
    /// </summary>
    bool throwFlag;
    public FinishState()
    {
        stateID = StateID.FinishState;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        // With no hit result, time is reduced only in frames where the batter has finished
        // running.
        if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.None)
        {            
            if (MonoInstance<FieldingManager>.instance.Batter.IsRunningOver())
            {
                time -= Time.deltaTime;
                if (time < 0f)
                {
                    GameplayManager.Instance.HandleHitBallPlayEnd();
                }
            }
        }
        else if (MonoInstance<BaseballSim>.instance.ShouldUserGetChoiceForExtraBase(false))
        {
            // The extra-base choice takes priority over the countdown and is taken in the first
            // Reason frame that finds it.
            MonoInstance<GameControl>.instance.SetTransition(Transition.GoExtraBase);
        }
        else
        {
            time -= Time.deltaTime;
            // For Single, Double, FlyOut and FlyOutRunnerOnThirdTags, the fielder holding the ball
            // throws once, with 0 as the first argument, and the camera freezes.
            if( !throwFlag && IsThrowToHome())
            {
                throwFlag = true;
                int fielder = GameplayManager.Instance.iFieldingPlayerWithBall;
                MonoInstance<FieldingManager>.instance.defendingPlayers[fielder].ThrowBallToBaseAfterDelay( 0 , 20f, 0.67f , false);
                MonoInstance<CameraManager>.instance.SwitchToFreeze();
            }

            // HandleHitBallPlayEnd is called in each frame that time stays negative while this
            // state is current.
            if (time < 0f)
            {
                GameplayManager.Instance.HandleHitBallPlayEnd();
            }
        }
    }

    private bool IsThrowToHome()
    {
        switch (MonoInstance<BaseballSim>.instance.hitResult)
        {
            case BaseballSim.EHitResult.Single:
            case BaseballSim.EHitResult.Double:
            case BaseballSim.EHitResult.FlyOut:
            case BaseballSim.EHitResult.FlyOutRunnerOnThirdTags:
                return true;
        }
        return false;
    }

    public override void DoBeforeEntering()
    {
        throwFlag = false;
        GameplayManager.Instance.isFinish = true;
        if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.None)
        {
            time = 1f;
        }
        else
        {
            time = 3f;
        }

        MonoInstance<BaseballSim>.instance.UpdateGameStatusAtEndOfPlay();

        if (ShouldShowResult())
        {
            // HomeRun uses the good style and its own sound. The hit results use the normal style,
            // and Strikeout uses the bad style. Safe extra base and steal use the beat style, and
            // any other result uses the beat style with no sound.
            switch (MonoInstance<BaseballSim>.instance.hitResult)
            {
                case BaseballSim.EHitResult.HomeRun:
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.HomeRun);
                    MonoInstance<UIPlaying>.instance.ShowText(MonoInstance<BaseballSim>.instance.DetermineHitResultStringToShow(), UIPlaying.TextStyle.good);
                    break;
                case BaseballSim.EHitResult.Double:
                case BaseballSim.EHitResult.SingleOnBunt:
                case BaseballSim.EHitResult.Single:
                case BaseballSim.EHitResult.InfieldSingle:
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.Hit);
                    MonoInstance<UIPlaying>.instance.ShowText(MonoInstance<BaseballSim>.instance.DetermineHitResultStringToShow(), UIPlaying.TextStyle.normal);
                    break;
                case BaseballSim.EHitResult.InfieldSingleInHole:
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.Hit);
                    MonoInstance<UIPlaying>.instance.ShowText(MonoInstance<BaseballSim>.instance.DetermineHitResultStringToShow(), UIPlaying.TextStyle.normal);
                    break;
                case BaseballSim.EHitResult.Strikeout:
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.Hit);
                    MonoInstance<UIPlaying>.instance.ShowText(MonoInstance<BaseballSim>.instance.DetermineHitResultStringToShow(), UIPlaying.TextStyle.bad);
                    break;
                case BaseballSim.EHitResult.SafeGoingForExtraBase:
                case BaseballSim.EHitResult.SafeOnSteal:
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.Hit);
                    MonoInstance<UIPlaying>.instance.ShowText(MonoInstance<BaseballSim>.instance.DetermineHitResultStringToShow(), UIPlaying.TextStyle.beat);
                    break;
                default:
                    MonoInstance<UIPlaying>.instance.ShowText(MonoInstance<BaseballSim>.instance.DetermineHitResultStringToShow(), UIPlaying.TextStyle.beat);
                    break;
            }
        }
    }

    public override void DoBeforeLeaving()
    {
        GameplayManager.Instance.isFinish = false;
    }

    /// <summary>
    /// Result text is suppressed while an extra-base choice is pending, when there is no hit
    /// result, and for PassedBall or WildPitch.
    /// </summary>
    bool ShouldShowResult()
    {
        return !MonoInstance<BaseballSim>.instance.ShouldUserGetChoiceForExtraBase(false) && MonoInstance<BaseballSim>.instance.hitResult != BaseballSim.EHitResult.None && MonoInstance<BaseballSim>.instance.hitResult != BaseballSim.EHitResult.PassedBall && MonoInstance<BaseballSim>.instance.hitResult != BaseballSim.EHitResult.WildPitch;
    }    
}
