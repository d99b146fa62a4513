/*
 * After a catch on the fly, waits one second from entry and then requests ProcessFinish into
 * FinishState. The crowd sound on entry depends on the game style.
 */
using UnityEngine;

public class CaughtOnFlyState : FSMState
{
    float fTime;
    public CaughtOnFlyState()
    {
        stateID = StateID.CaughtOnFlyState;
    }
    public override void Act()
    {
    }

    public override void Reason()
    {
        fTime -= Time.deltaTime;
        if (fTime < 0)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
        }
    }

    public override void DoBeforeEntering()
    {
        fTime = 1f;
        // CrowdBooShort in HitBall style, CrowdHit otherwise.
        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBooShort);
        }
        else
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdHit);
        }
    }

    public override void DoBeforeLeaving()
    {
    }
}
