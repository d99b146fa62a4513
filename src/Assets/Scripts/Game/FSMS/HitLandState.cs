/*
 * Handles the play after a hit ball reaches the ground. On entry it tells the runners the ball has
 * landed and plays a crowd sound chosen from the game style and the hit result. After that, each
 * Reason call reads shared flags to pick the next transition: a foul ends the play, a fielded or
 * caught ball goes to the infield or outfield transition, and an error goes to the error
 * transition. If none of these apply, the state stays where it is.
 */
using UnityEngine;

/// <summary>
/// 该状态当击球者击中球落地时,直至球跳动停止
/// </summary>
public class HitLandState : FSMState
{
    public HitLandState()
    {
        stateID = StateID.HitLand;
    }

    public override void Act()
    {
     
    }

    public override void Reason()
    {
        // Foul is checked first, so a foul ends the play even if a fielding flag is also set.
        if(MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.Foul)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
        }
        else if (GameplayManager.Instance.bBallFieldedOrCaught)
        {
			// The flag is cleared before the transition so that a stale true value cannot route a
			// later entry into this state straight away.
			GameplayManager.Instance.bBallFieldedOrCaught = false;
			// Fielder indexes below 6 pick HitInfield and all others pick HitOutfield; for
			// example, 3 goes infield and 7 goes outfield.
			if (GameplayManager.Instance.iFieldingPlayerWithBall < 6)
			{
                MonoInstance<GameControl>.instance.SetTransition(Transition.HitInfield);
            } else 
            {
                MonoInstance<GameControl>.instance.SetTransition(Transition.HitOutfield);
            }
        }
        else if (GameplayManager.Instance.bBallErrored)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.ErrorBall);
        }
    }

    public override void DoBeforeEntering()
    {
        //跑垒员知道球已经抵达地面
        MonoInstance<FieldingManager>.instance.LetRunnersKnowThatHitBallLanded();
        // A home run requests ProcessFinish here on entry, but the method keeps running, so the
        // crowd sound below still plays.
        if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.HomeRun)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
        }
        //默认处理依据,游戏类型和击球结果
        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
            if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.HomeRun)
            {
				MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBigHit2);
            }
            else if (MonoInstance<BaseballSim>.instance.hitResult != BaseballSim.EHitResult.Foul)
            {
                MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdHit);
            }
        }
        else
        {
            switch (MonoInstance<BaseballSim>.instance.hitResult)
            {
                case BaseballSim.EHitResult.GroundOutPossibleDP:
                case BaseballSim.EHitResult.GroundOutPossibleFieldersChoice:
                case BaseballSim.EHitResult.GroundOutRunnersAdvance:
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBooShort);
                    break;
                default:
					MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBoo2);
                    break;
            }
        }
    }

    public override void DoBeforeLeaving()
    {
    }
}
