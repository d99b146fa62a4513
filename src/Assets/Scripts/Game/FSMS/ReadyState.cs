/*
 * Starts each pitch sequence. Entry clears isInit, the first Act call sets up the game style and
 * places the players, and later Reason calls either do the one-time start-of-game work or choose
 * the next transition. InitGamePlay decides whether the local user bats (HitBall) or pitches
 * (ThrowBall) from whether the user owns the home team and which half-inning it is. Init then lays
 * out the fielders, refreshes the scoreboard and resets the per-pitch flags. Reason does nothing
 * until isInit is true, so Act must run once before any transition is chosen.
 */
using UnityEngine;

/// <summary>
/// 该状态一定是比赛的开始,主要是初始化游戏数据,摆好所有人的位置,播放声音,播放BGM等
/// </summary>
public class ReadyState : FSMState
{
    /// <summary>
    /// DoBeforeEntering sets this false and InitGamePlay sets it true, so setup runs once each time
    /// the state is entered.
    /// </summary>
    public bool isInit;  //是否已经初始化,初始化只能执行一次

    public ReadyState()
    {
        stateID = StateID.ReadyState;
    }

    public override void Act()
    {
        // Act can be called many times; this flag limits InitGamePlay to the first call after
        // entering.
        if (!isInit)
        {
            InitGamePlay();
        }
    }

    public override void Reason()
    {
        if (isInit)
        {
            if (!AppManager.instance.ActiveGame.beginOfGame)
            {
                // Sets the value sent with the season-start event: three maps to 3, six to 6, nine
                // to 1, and any other setting to 9.
                int iInning = 1;
                if (AppManager.instance.ActiveGame.MatchInnings == EMatchInnings.nine)
                {
                    iInning = 1;
                }
                else if (AppManager.instance.ActiveGame.MatchInnings == EMatchInnings.three)
                {
                    iInning = 3;
                }
                else if (AppManager.instance.ActiveGame.MatchInnings == EMatchInnings.six)
                {
                    iInning = 6;
                }
                else
                {
                    iInning = 9;
                }
                if (AppManager.instance.ActiveGame.Matchup == EMatchType.LeagueGame)
                {
                    //进入比赛打点
                    Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonGameStart, iInning);
                    int i = 0;
                    // Packs two season counters into one number; for example, finalNum 2 and
                    // gameNum 5 give 205.
                    i = AppManager.instance.StoreManager.myTeamData.seasonData.finalNum * 100 + AppManager.instance.StoreManager.myTeamData.seasonData.gameNum;
                    if (AppManager.instance.StoreManager.myTeamData.seasonData.type == SeasonType.SHORT)
                    {
                        Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonSmallIndexStart, i);
                    }
                    else
                    {
                        Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonBigIndexStart, i);
                    }
                    //第一次开始季前赛打点
                    if (!AppManager.instance.StoreManager.settingData.FirstSeasonGameStart)
                    {
                        AppManager.instance.StoreManager.settingData.FirstSeasonGameStart = true;
                        Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstSeasonGameStart, 0);
                    }
                    //每日任务触发（开始一场营地赛和锦标赛比赛）
                    AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.UpdateLevelUpAndDailyTask(ETask.Behavior, 1, 29, -1);
                }
                else if (AppManager.instance.ActiveGame.Matchup == EMatchType.CupGame)
                {
                    //第一次开始锦标赛比赛打点
                    if(!AppManager.instance.StoreManager.settingData.FirstCupGameStart)
                    {
                        AppManager.instance.StoreManager.settingData.FirstCupGameStart = true;
                        Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstCupGameStart, 0);
                    }
                    //开始锦标赛比赛打点
                    int cupType = AppManager.instance.StoreManager.myTeamData.cupDiffNum;
                    int roundNum = AppManager.instance.StoreManager.myTeamData.cupData.roundNum;
                    // Packs cup difficulty and round into one value; for example, cupDiffNum 2 and
                    // roundNum 3 give 23.
                    Platform.FlurryLogEvent(Flurry.Cup, FlurryType.CupStart, cupType * 10 + roundNum);
                }
                else
                {
                    //第一次开始快速比赛打点
                    if (!AppManager.instance.StoreManager.settingData.FirstQuickGameStart)
                    {
                        AppManager.instance.StoreManager.settingData.FirstQuickGameStart = true;
                        Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstQuickGameStart, 0);
                    }
                }

                // After beginOfGame is set true, later Reason calls take the else branch, so this
                // start-of-game block does not run again until the flag is cleared.
                GameplayManager.Instance.ShowBeginOfGame();
                AppManager.instance.ActiveGame.beginOfGame = true;
                MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BgmBegin);
                AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.InitBehaviorGame();
            }
            else
            {
                // Reason keeps being called while the start display is showing; LeftAciton runs on
                // the first call after showStart is false.
                if (!GameplayManager.Instance.showStart)
                {
                    LeftAciton();
                }
            }
        }
    }

    public override void DoBeforeEntering()
    {
        isInit = false;
    }

    /// <summary>
    /// 进入比赛做什么动作
    /// </summary>
    public void LeftAciton()
    {
        // When a testHit setup exists, the code forces batting mode and goes straight to
        // ThrowBall, skipping the info screens.
        if (AppManager.instance.testHit != null)
        {
            GameplayManager.Instance.gameStyle = EGameStyle.HitBall;
            MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);
            return;
        }

        //新手引导
        if (AppManager.instance.ActiveGame.PlayStyle == EPlayStyle.InningOfStart)
        {
            //清除投出数据
            GameplayManager.Instance.InitPitch();
            if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
            {
                MonoInstance<GameControl>.instance.SetTransition(Transition.BatterInfo);
            }
            else
            {
                MonoInstance<GameControl>.instance.SetTransition(Transition.PitherInfo);
            }
        } 
        else if (AppManager.instance.ActiveGame.PlayStyle == EPlayStyle.ChangeBatter)
        {
            GameplayManager.Instance.InitPitch();
            if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
            {
                MonoInstance<GameControl>.instance.SetTransition(Transition.BatterInfo);
            }
            else
            {
                MonoInstance<GameControl>.instance.SetTransition(Transition.PitherInfo);
            }
        }
        else if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall && GameplayManager.Instance.ShouldShowBatterInfo())
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.BatterInfo);
        }
        else if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall && GameplayManager.Instance.ShouldShowPitcherInfo())
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.PitherInfo);
        }
        else
        {
            MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);
        }
    }

    /// <summary>
    /// 初始化游戏数据,已经双方人物的站位
    /// </summary>
    public void InitGamePlay()
    {
        // isInit is set first so Reason can go ahead from its next call, and Act will not call
        // InitGamePlay again during this entry.
        isInit = true;

        // A user who owns the home team pitches in the top half and bats in the bottom, and an
        // away user does the reverse. If InningHalf is neither value, gameStyle keeps its previous
        // value.
        if (AppManager.instance.ActiveGame.HomeTeam.UserName == GlobeData.UserName)
        {
            if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Top)
            {
                GameplayManager.Instance.gameStyle = EGameStyle.ThrowBall;
            }
            else if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Bottom)
            {
                GameplayManager.Instance.gameStyle = EGameStyle.HitBall;
            }
        }
        else
        {
            if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Top)
            {
                GameplayManager.Instance.gameStyle = EGameStyle.HitBall;
            }
            else if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Bottom)
            {
                GameplayManager.Instance.gameStyle = EGameStyle.ThrowBall;
            }
        }
        Init();
    }

    public override void DoBeforeLeaving()
    {

    }

    private void Init()
    {
        // With testHit set, the outs and any chosen bases are overwritten from the test data
        // before FieldingManager.Init and the scoreboard refresh run.
        if (AppManager.instance.testHit != null)
        {
			AppManager.instance.ActiveGame.Scoreboard.Outs = AppManager.instance.testHit.outs;
			if (AppManager.instance.testHit.firstRunner)
			{
                AppManager.instance.ActiveGame.Scoreboard.PlayerOnFirst = 20010038;
			}
			if (AppManager.instance.testHit.secondRunner)
			{
				AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond = 20010038;
			}
			if (AppManager.instance.testHit.thirdRunner)
			{
				AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird = 20010038;
			}
        }

        // The fielders are laid out for the current gameStyle, so InitGamePlay must set it before
        // this call.
        MonoInstance<FieldingManager>.instance.Init(GameplayManager.Instance.gameStyle);
        GameplayManager.Instance.scoreBoard.UpdateScoreBoard();

        // Per-pitch flags are cleared so nothing from the previous play carries over; both index
        // fields are reset to -1.
        GameplayManager.Instance.didHit = false;
        GameplayManager.Instance.didSwing = false;
        GameplayManager.Instance.didHitByPitch = false;
        GameplayManager.Instance.didBackAway = false;
        GameplayManager.Instance.isEarly = false;

        GameplayManager.Instance.iBaseTouchedByFielder = -1;
        GameplayManager.Instance.iFieldingPlayerWithBall = -1;
        GameplayManager.Instance.bFielderTouchingBaseWithBall = false;

        MonoInstance<BaseballSim>.instance.bBallPopOut = false;
        MonoInstance<BaseballSim>.instance.bBallPulled = false;

        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdNormal);
    }
}
