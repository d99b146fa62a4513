/*
 * Plays out a steal for three seconds. Entry plays a crowd sound based on the user's role, hides
 * the speed and box UI and starts the countdown. Reason then counts down by the frame time and
 * requests ProcessFinish once the countdown drops below zero.
 */
using UnityEngine;

/// <summary>
/// 该状态用于偷垒的相关逻辑
/// </summary>
public class StealingState : FSMState
{
	private float fTime;
	public StealingState()
    {
        stateID = StateID.Stealing;
    }

    public override void Act()
    {
    }

    public override void Reason()
    {
        // The camera starts following the ball only on the frame that crosses 2.5 seconds, about
        // half a second after entry; for example, fTime 2.52 with a 0.03 frame time triggers it.
        if (fTime > 2.5f && fTime - Time.deltaTime < 2.5f)
        {
			MonoInstance<CameraManager>.instance.FollowBall(MonoInstance<FieldingManager>.instance.Ball, new Vector3(80, 0, 80));
        }

		fTime -= Time.deltaTime;
		if (fTime < 0)
		{
            MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
		}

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
        fTime = 3;
    }

    public override void DoBeforeLeaving()
    {
    }
}
