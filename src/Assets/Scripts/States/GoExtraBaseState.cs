/*
 * Shows the extra-base prompt on entry and never requests a transition itself. On leaving, it
 * plays CrowdHit if the result became SafeGoingForExtraBase, else CrowdBooShort.
 */
using UnityEngine;

public class GoExtraBaseState : FSMState
{
    public GoExtraBaseState()
    {
        stateID = StateID.GoExtraBase;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
    }

    public override void DoBeforeEntering()
    {
        GameplayManager.Instance.ShowGoExtraBase();
    }

    public override void DoBeforeLeaving()
    {
        if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.SafeGoingForExtraBase )
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdHit);
        }
        else
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBooShort);
        }
    }

}
