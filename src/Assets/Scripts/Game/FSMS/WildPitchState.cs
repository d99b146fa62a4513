/*
 * Handles a wild pitch or passed ball on entry. It plays a crowd sound based on the user's role,
 * hides the speed and box UI, shows the matching text, updates the game state and schedules
 * ProcessFinish after 3 seconds. Any hit result other than WildPitch shows Passed Ball!, and
 * PostPitchState sends this transition for exactly those two results.
 */
using UnityEngine;

/// <summary>
/// 该状态表示处于比赛野投阶段
/// </summary>
public class WildPitchState : FSMState
{
    public WildPitchState()
    {
        stateID = StateID.WildPitch;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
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
		MonoInstance<UIPlaying>.instance.HideSpeedAndBox();
		if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.WildPitch)
		{
            MonoInstance<UIPlaying>.instance.ShowText("Wild Pitch!");
		}
		else
		{
            MonoInstance<UIPlaying>.instance.ShowText("Passed Ball!");
		}
        GameplayManager.Instance.UpdateStatesAfterWildPitchOrPassedBall();
        MonoInstance<GameControl>.instance.SetTransition(3f,Transition.ProcessFinish);
    }

    public override void DoBeforeLeaving()
    {
    }
}
