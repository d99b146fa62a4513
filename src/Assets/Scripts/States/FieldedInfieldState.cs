/*
 * After an infield grounder is fielded, finishes 2 s later if the sim says the play is already
 * over. Otherwise it starts the fielders, waits for one to touch a base with the ball, and hands
 * over to BaseWithBall.
 */
using UnityEngine;

public class FieldedInfieldState : FSMState
{
    float fTime;
    /// <summary>
    /// Chosen once on entry; true means only the 2 s countdown in Reason matters.
    /// </summary>
    bool isFinish;
    public FieldedInfieldState()
    {
        stateID = StateID.FieldedInfield;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        if (isFinish)
        {
            fTime -= Time.deltaTime;
            if (fTime <= 0)
            {
                MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
            }
        }
        else if (GameplayManager.Instance.bFielderTouchingBaseWithBall)
        {
            // Clears the flag so each base touch is handled once.
            GameplayManager.Instance.bFielderTouchingBaseWithBall = false;
            int thisBase = GameplayManager.Instance.iBaseTouchedByFielder;

            MonoInstance<GameControl>.instance.SetTransition(Transition.HitInfield);
        }
    }

    public override void DoBeforeEntering()
    {
        if (!MonoInstance<BaseballSim>.instance.IsPlayOverHitFieldedInInfield())
        {
            isFinish = false;
            MonoInstance<FieldingManager>.instance.StartFieldersAfterGrounderFielded(GameplayManager.Instance.iFieldingPlayerWithBall);
        }
        else
        {
            isFinish = true;
            fTime = 2f;
        }

        if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdHit);
        }
        else
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBoo2);
        }
    }

    public override void DoBeforeLeaving()
    {
    }
}
