/*
 * After an outfield fielding, waits one second from each entry and then requests ProcessFinish
 * into FinishState.
 */
using UnityEngine;

public class FieldedOutfieldState : FSMState
{
    float fTime;
    public FieldedOutfieldState()
    {
        stateID = StateID.FieldedOutfield;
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

    }

    public override void DoBeforeLeaving()
    {
    }
}
