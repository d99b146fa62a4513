/// <summary>
/// 该状态当球投出后生效,可能模拟弹跳,显示文本,触发跑垒行为,切换转换
/// </summary>
public class PostPitchState : FSMState
{
    public PostPitchState()
    {
        stateID = StateID.PostPitch;
    }

    public override void Act()
    {

    }

    /// <summary>
    /// The checks run in priority order and each returns after its transition: pick-off, then
    /// steal, then wild pitch or passed ball, otherwise ProcessFinish. So a steal that happens on a
    /// wild pitch goes to Stealing.
    /// </summary>
    public override void Reason()
    {
        //牵制则跳转
        if (GameplayManager.Instance.IsPickOff)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.PickOff);
            return;
		}
        if (GameplayManager.Instance.IsStealing)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.Stealing);
            return;
        }
        //野投和捕逸也是
        if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.WildPitch ||
            MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.PassedBall)
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.WildPitch);
            return;
        }
        MonoInstance<GameControl>.instance.SetTransition(Transition.ProcessFinish);
    }

    /// <summary>
    /// Updates the ball and strike count for the pitch just thrown. A pick-off only hides the speed
    /// and box UI and returns before the count changes.
    /// </summary>
    public override void DoBeforeEntering()
    {
        if (GameplayManager.Instance.IsPickOff)
        {
            MonoInstance<UIPlaying>.instance.HideSpeedAndBox();
            return;
        }

        if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
        {
			// Timing feedback appears only when the user is batting, swung, and the pitch was a
			// strike; isEarly chooses Too Early rather than Too Late.
			if (GameplayManager.Instance.didSwing && MonoInstance<FieldingManager>.instance.Pitcher.IsStrike())
			{
                //击球者进球则文字提示
                if (GameplayManager.Instance.isEarly)
                {
                    MonoInstance<UIPlaying>.instance.ShowDialogMidText("Too Early!");
                }
                else
                {
                    MonoInstance<UIPlaying>.instance.ShowDialogMidText("Too Late!");
                }
			}
			//特殊处理新手引导
			if (AppManager.instance.isTutorials && !AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay && AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 2)
			{
                Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 33);
			}
        }
        //界面显示当前投手的球速
        MonoInstance<UIPlaying>.instance.ShowBallSpeed();
		//判定球为好球还是坏球
        if (!GameplayManager.Instance.WasPitchAStrike())
        {
            //显示坏球文字
            ++AppManager.instance.ActiveGame.Scoreboard.Balls;
            // A fourth ball forces the walk result and starts the runners with false and a 0.6
            // delay; no ball text is shown in this case.
            if (AppManager.instance.ActiveGame.Scoreboard.Balls >= 4)
            {
                MonoInstance<BaseballSim>.instance.ForceHitResultToWalk();
                MonoInstance<FieldingManager>.instance.StartBaserunnersAfterWalk(false,0.6f);
            }
			else if (ShouldShowText())
			{
				if (AppManager.instance.ActiveGame.Scoreboard.Balls == 1)
				{
					MonoInstance<UIPlaying>.instance.ShowText("Ball!");
				}
				else if (AppManager.instance.ActiveGame.Scoreboard.Balls == 2)
				{
                    MonoInstance<UIPlaying>.instance.ShowText("Ball 2!");
				}
				else if (AppManager.instance.ActiveGame.Scoreboard.Balls == 3)
				{
					//三球情况下,可能满球
					if (AppManager.instance.ActiveGame.Scoreboard.Strikes == 0)
                    {
                        MonoInstance<UIPlaying>.instance.ShowText("Ball!\n3-0 Count!");
					}
					else if (AppManager.instance.ActiveGame.Scoreboard.Strikes == 2)
					{
                        MonoInstance<UIPlaying>.instance.ShowText("Ball 3!\nFull Count!");
					}
					else
					{
                        MonoInstance<UIPlaying>.instance.ShowText("Ball 3!");
					}
				}
			}
        }
        else
        {
            //显示好球文字
            ++AppManager.instance.ActiveGame.Scoreboard.Strikes;
            // A third strike forces the strikeout result and starts the runners; no strike text is
            // shown.
            if (AppManager.instance.ActiveGame.Scoreboard.Strikes >= 3)
            {
                MonoInstance<BaseballSim>.instance.ForceHitResultToStrikeout();
                MonoInstance<FieldingManager>.instance.StartBaserunnersAfterStrikeout();
            }
			else if (ShouldShowText())
			{
				if (AppManager.instance.ActiveGame.Scoreboard.Strikes == 1)
				{
                    MonoInstance<UIPlaying>.instance.ShowText("Strike!");
				}
				else if (AppManager.instance.ActiveGame.Scoreboard.Strikes == 2)
				{
					//两球的时候,可能会有满球文字提示
					if (AppManager.instance.ActiveGame.Scoreboard.Balls == 3)
					{
                        MonoInstance<UIPlaying>.instance.ShowText("Strike!\nFull Count!");
					}
					else
					{
                        MonoInstance<UIPlaying>.instance.ShowText("Strike 2!");
					}
				}
			}
        }
    }

    public override void DoBeforeLeaving()
    {
    }

    //显示文本的依据,或者要忽略文本
	private bool ShouldShowText()
	{
		// True only when no steal is in progress and the hit result is neither WildPitch nor
		// PassedBall. Both the ball branch and the strike branch use it.
		return !GameplayManager.Instance.IsStealing && 
            MonoInstance<BaseballSim>.instance.hitResult != BaseballSim.EHitResult.WildPitch &&
            MonoInstance<BaseballSim>.instance.hitResult != BaseballSim.EHitResult.PassedBall;
	}
}
