/*
 * Shows a pick-off for a fixed time. Entry plays a crowd sound and starts a 3-second countdown,
 * and Reason counts it down by the frame time and requests ProcessFinish once it goes below zero.
 */
using UnityEngine;

/// <summary>
/// 该状态提示跑垒员被淘汰
/// </summary>
public class PickOffState : FSMState
{
    private float fTime;

    public PickOffState()
    {
        stateID = StateID.PickOff;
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
        fTime = 3;
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdHit);
    }

    public override void DoBeforeLeaving()
    {
    }
}
