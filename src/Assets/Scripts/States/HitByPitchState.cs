/*
 * On entry, plays a crowd sound by game style, starts the hit-by-pitch sequence and schedules
 * ProcessFinish 3 s later. Reason is empty, so this class itself requests no other way out.
 */
using UnityEngine;

public class HitByPitchState : FSMState
{    
    public HitByPitchState()
    {
        stateID = StateID.HitByPitch;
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

        GameplayManager.Instance.StartHitByPitch();        
        MonoInstance<GameControl>.instance.SetTransition(3f, Transition.ProcessFinish);
    }

    public override void DoBeforeLeaving()
    {
    }
}
