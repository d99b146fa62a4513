/*
 * Builds the match scene's singletons for tests and plays a match frame by frame the way a player
 * would, then checks match flow, end-of-game bookkeeping, simulator odds and the tutorial against
 * it. Build adds the colliders, simulator, fielding, players, camera, UI, gameplay and scene
 * components, and adds the GameControl last. PlayUntil then steps frames through PlayerLoop and
 * records each new state of GameControl's private state machine, which it reads by reflection. The
 * match tests create the active game first, then build the scene, then play until a target state
 * and assert on the scoreboard, stats and storage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The match scene ("main"): its singletons, built as the scene holds them.
/// </summary>
public static class MatchScene
{
    /// <summary>
    /// The calls run in this order and GameControl comes last. Its returned instance is the one
    /// that PlayUntil and State read.
    /// </summary>
    public static GameControl Build()
    {
        AddGround();
        AddSim();
        Scene.Add<FieldingManager>(f =>
        {
            // The fielding manager takes its players from the outfit manager.
            f.Batter = null; f.Pitcher = null; f.defendingPlayers = null;
            f.FirstBaseRunner = f.SecondBaseRunner = f.ThirdBaseRunner = null;
        });
        AddPlayers();
        Scene.Add<CameraManager>();
        AddUI();
        Scene.Add<GameplayManager>(g => g.testMesh = null);
        Scene.Add<GameScene>();
        return Scene.Add<GameControl>();
    }

    /// <summary>The match screen, its buttons listening as the scene wires them.</summary>
    static void AddUI()
    {
        Scene.Add<UIPlaying>(u =>
        {
            // The four base markers go under containerBase, so hiding that one container at the
            // next step hides them all together.
            foreach (GameObject mark in new[] { u.dialogGame.spriteBatter, u.dialogGame.spriteFirst, u.dialogGame.spriteSecond, u.dialogGame.spriteThird })
            {
                mark.transform.parent = u.dialogGame.containerBase.transform;
                mark.AddComponent<UILabel>();
            }
            u.dialogGame.containerBase.SetActive(false);
            // Every button gets a UIButton, a click listener and a child "Label" label: the
            // background, pick-off and pause buttons and each pitch button.
            foreach (GameObject button in new[] { u.dialogGame.spriteBg, u.dialogGame.spritePickOff, u.dialogGame.buttonPause }.Concat(u.dialogGame.buttonPitch))
            {
                button.AddComponent<UIButton>();
                button.AddComponent<ButtonClickListener>();
                new GameObject("Label").AddComponent<UILabel>().transform.parent = button.transform;
            }
            // All the pitch buttons are moved under one "Pitches" object, so one SetActive shows
            // or hides the whole set. PlayUntil checks the parent of buttonPitch[0], which is this
            // object.
            Transform pitches = new GameObject("Pitches").transform;
            pitches.parent = u.dialogGame.transform;
            foreach (GameObject button in u.dialogGame.buttonPitch) button.transform.parent = pitches;
            u.dialogGame.spriteStar.AddComponent<TweenScale>();
            u.dialogGame.spriteStar.AddComponent<TweenRotation>();
            u.dialogGame.tutorialsPlaceHand.AddComponent<TweenScale>();
            u.dialogGame.tutorialsPlaceHand.AddComponent<TweenPosition>();
            // PlayUntil releases a pitch by sending "OnPress" to this box. With RequireReceiver,
            // Unity logs an error if nothing on it handles the message.
            u.dialogGame.spriteBoxInThrow.AddComponent<ButtonDrag>();
            // The pitching controls and the tutorial's hints start hidden; the game shows them when they are wanted.
            DialogGame g = u.dialogGame;
            foreach (GameObject hidden in new[] { g.pitchAll, g.spritePress, g.spriteBall, g.spriteBoxInThrow, pitches.gameObject, g.tutorialsWarmUp,
                g.tutorialsTapHit, g.tutorialsBatBall, g.tutorialsStrikeZone, g.tutorialsStrikeOpponent, g.tutorialsChosePitch, g.tutorialsChosePlace })
                hidden.SetActive(false);
        });
    }

    /// <summary>The field's colliders: the ground, and the outfield fence 100 m down the lines.</summary>
    static void AddGround()
    {
        // A 1 m thick slab centred 0.5 m down puts the ground's top face at y = 0, across 1000 ×
        // 1000 m.
        Box("Ground", "CollisionGround", new Vector3(0f, -0.5f, 0f), new Vector3(1000f, 1f, 1000f));
        // Centre x = 105 with a thickness of 10 puts the inner face at x = 100, and the wall runs
        // from z = 0 to z = 110. Fence3 mirrors it, with its face at z = 100 and running from x =
        // 0 to x = 110.
        Box("Fence1", "CollisionInFieldWall", new Vector3(105f, 2.5f, 55f), new Vector3(10f, 5f, 110f));
        Box("Fence3", "CollisionInFieldWall", new Vector3(55f, 2.5f, 105f), new Vector3(110f, 5f, 10f));
    }

    /// <summary>The simulator, its target box a strike zone over the plate that faces the mound.</summary>
    static void AddSim()
    {
        Scene.Add<BaseballSim>(s =>
        {
            // The box is 0.5 m wide and 0.8 m tall. Centred at 0.75 m above the origin, it spans
            // heights from 0.35 m to 1.15 m.
            s.targetBox.width = 0.5f;
            s.targetBox.height = 0.8f;
            s.targetBox.transform.position = new Vector3(0f, 0.75f, 0f);
            // The 45° yaw turns the box to face the diagonal between the two fence lines, which is
            // where the mound lies.
            s.targetBox.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        });
    }

    /// <summary>
    /// Each collider gets its own GameObject at the world origin, so the center argument places it
    /// directly in world coordinates. The layer is looked up by its name.
    /// </summary>
    static void Box(string name, string layer, Vector3 center, Vector3 size)
    {
        GameObject go = new GameObject(name);
        go.layer = LayerMask.NameToLayer(layer);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
    }

    /// <summary>The players, with the models and bats of the scene.</summary>
    static PlayerOutfitManager AddPlayers()
    {
        return Scene.Add<PlayerOutfitManager>(o =>
        {
            o.bigNumber.AddComponent<MeshRenderer>();
            o.smallNumber.AddComponent<MeshRenderer>();
            o.cap.AddComponent<MeshRenderer>();
            // The pitcher takes slot 0, and the loop then numbers every slot by its position, so
            // the pitcher's fielding index is 0.
            o.DefendingPlayers[0] = o.Pitcher;
            for (int i = 0; i < o.DefendingPlayers.Count; i++) o.DefendingPlayers[i].iFieldingIndex = i;
            // Each hand's bat swings its barrel from toward the catcher round to the pull side.
            for (int hand = 0; hand < o.Batter.batters.Length; hand++)
            {
                // The loop index is cast to EHandedness, so each entry of batters is treated as
                // the bat for that hand.
                Bat bat = o.Batter.batters[hand].bat;
                bat.swingTime = 0.4f;
                bat.startAngle = 135f;
                // Both swings cover 180° from 135°. The left hand goes up to 315° and the other
                // hand goes down to −45°.
                bat.endAngle = (EHandedness)hand == EHandedness.Left ? 315f : -45f;
                // The keys at (0, 0) and (1, 1) make the curve a straight line from 0 to 1.
                bat.angleCurve = new AnimationCurve();
                bat.angleCurve.AddKey(0f, 0f);
                bat.angleCurve.AddKey(1f, 1f);
            }
        });
    }

    /// <summary>The batter challenge's scene.</summary>
    public static HitChallenge BuildChallenge()
    {
        // This is the same setup as Build, without fielding, gameplay, GameScene or GameControl.
        // HitChallenge is added last, with its Batter and Pitcher cleared.
        AddGround();
        AddSim();
        AddPlayers();
        Scene.Add<CameraManager>();
        AddUI();
        return Scene.Add<HitChallenge>(h => { h.Batter = null; h.Pitcher = null; });
    }

    /// <summary>A tap on the field, as NGUI reports it.</summary>
    public static void Tap()
    {
        // The message reaches any OnClick receivers on the background sprite, such as the
        // ButtonClickListener that AddUI attached.
        UIPlaying.instance.dialogGame.spriteBg.SendMessage("OnClick");
    }

    public static StateID State(GameControl control)
    {
        // fsm is private, so reflection is the only way to read it. If the field were renamed,
        // GetField would return null and the next line would throw.
        FieldInfo fsm = typeof(GameControl).GetField("fsm", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((FSMSystem)fsm.GetValue(control)).CurrentState.stateID;
    }

    /// <summary>
    /// Plays frames as a player would, until the state is reached: taps to start, takes each dialog's main button,
    /// follows the tutorial's hints, and picks the first pitch, aims and releases it; at bat it takes each pitch, or
    /// swings when the pitch is `swingAt` metres from the plate.
    /// </summary>
    public static List<StateID> PlayUntil(GameControl control, StateID target, int maxFrames = 20000, float swingAt = 0f)
    {
        // Every time state changes, the new state is added, so the list reads as a path of
        // transitions, not a log of frames.
        List<StateID> walked = new List<StateID>();
        DialogGame ui = UIPlaying.instance.dialogGame;
        // The loop stops once the last recorded state is the target, or after maxFrames. The
        // returned list can therefore end on some other state, which is why callers assert on
        // Last().
        for (int i = 0; i < maxFrames && (walked.Count == 0 || walked.Last() != target); i++)
        {
            PlayerLoop.Frame(1f / 30f);
            Record(control, walked);
            // Swing checks run on every frame, not just every fifth one, so a fast pitch is not
            // missed. For example, with swingAt = 3, a ball at x = 2, z = 2 is 2.83 m from the
            // plate, so it taps. It keeps tapping on each frame while the ball stays inside that
            // radius.
            if (swingAt > 0f && UIPlaying.instance.isInAir)
            {
                Vector3 ball = FieldingManager.instance.Ball.CurrentPosition();
                if (new Vector2(ball.x, ball.z).magnitude < swingAt) Tap();
            }
            // Other input only happens on every fifth frame, and only the first matching branch
            // below acts. This gives each screen time to react before the next press.
            if (i % 5 != 0) continue;
            if (GameplayManager.Instance.showStart) Tap();
            else if (ui.tutorialsWarmUp.active) GameplayManager.Instance.ShowBatterInfo();
            else if (ui.tutorialsStrikeOpponent.active) { ui.tutorialsStrikeOpponent.SetActiveRecursively(false); GameplayManager.Instance.ShowPitcherInfo(); }
            else if (ui.tutorialsTapHit.active) GameplayManager.Instance.TutorialsHit();
            else if (ui.tutorialsBatBall.active) GameplayManager.Instance.TutorialsBall();
            else if (ui.tutorialsStrikeZone.active) GameplayManager.Instance.TutorialsStrikeZone();
            else if (Dialog<DialogBatterInfo>() != null) Dialog<DialogBatterInfo>().HitAction();
            else if (Dialog<DialogPitcherInfo>() != null) Dialog<DialogPitcherInfo>().ThrowAction();
            else if (Dialog<DialogEndOfInning>() != null) Dialog<DialogEndOfInning>().PlayAction();
            else if (Dialog<DialogGoExtraBase>() != null) Dialog<DialogGoExtraBase>().GoAction();
            else if (Dialog<DialogChange>() != null) Dialog<DialogChange>().BackAction();
            else if (ui.buttonPitch[0].transform.parent.gameObject.active && ui.buttonPitch[0].active) ui.buttonPitch[0].SendMessage("OnClick");
            else if (ui.spritePress.active) ui.spriteBoxInThrow.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
            else if (ui.pitchAll.active) Tap();
            // Recording again here catches a state change caused by this step's input, so the loop
            // condition sees the target at once.
            Record(control, walked);
        }
        return walked;
    }

    static void Record(GameControl control, List<StateID> walked)
    {
        // Repeated states are dropped, and State is read twice, both times from the live state
        // machine.
        if (walked.Count == 0 || State(control) != walked.Last()) walked.Add(State(control));
    }

    static T Dialog<T>() where T : Component
    {
        // By default, GetComponentInChildren skips inactive objects, so a dialog counts only while
        // it is shown.
        return UIPlaying.instance.popupsRoot.GetComponentInChildren<T>();
    }
}

public class MatchTests : GameTest
{
    /// <summary>
    /// The user's roster goes in the fourth slot. The rule tests show that the third slot becomes
    /// the home team, so the user is the visiting side and bats in the top half first.
    /// </summary>
    static GameData UserBatsFirst(AppManager app, EMatchInnings innings = EMatchInnings.one)
    {
        RosterData opponent = app.StorageManager.GetRosterData(1);
        return app.ActiveGame = app.GameManger.CreateGame(EMatchType.QuickGame, innings, opponent, app.StoreManager.myTeamData.rosterData);
    }

    [Fact]
    public void TheUsersWellTimedSwingsPutABallInPlayFairAndThePlayIsPlayedOut()
    {
        AppManager app = Boot();
        ScoreboardData board = UserBatsFirst(app, EMatchInnings.three).Scoreboard;
        GameControl control = MatchScene.Build();
        // The lambda reads the board on each call, so it gives a snapshot of outs, runners and
        // visiting runs at that moment.
        System.Func<string> situation = () => string.Join(",", board.Outs, board.PlayerOnFirst, board.PlayerOnSecond, board.PlayerOnThird, board.VisitingTeamScore);

        // The first pass swings at the first pitch, and its path must begin with ready, batter
        // info, the throw and the ball in the air.
        List<StateID> play = MatchScene.PlayUntil(control, StateID.HitInAirState, swingAt: 3f);
        Assert.Equal(new[] { StateID.ReadyState, StateID.ShowBatterInfo, StateID.ThrowBallState, StateID.BallInTheAirState }, play.Take(4));
        string before;
        while (true)
        {
            // The batting side is read before the play runs, and the snapshot is taken at the same
            // point.
            bool usersHit = GameplayManager.Instance.gameStyle == EGameStyle.HitBall;
            before = situation();
            play = MatchScene.PlayUntil(control, StateID.FinishState);
            // The loop stops only on a fair ball off the user's bat. Fouls, and plays where the
            // user pitches, lead to another swinging pass up to the next hit.
            if (usersHit && BaseballSim.instance.hitResult != BaseballSim.EHitResult.Foul) break;
            Assert.Equal(StateID.HitInAirState, MatchScene.PlayUntil(control, StateID.HitInAirState, swingAt: 3f).Last());
        }

        Assert.Equal(StateID.FinishState, play.Last());
        // A fair ball played out must change the outs, the runners or the visiting score.
        Assert.NotEqual(before, situation());
    }

    [Fact]
    public void TheLastOutEndsTheGameAndCountsItInTheTeamsAndPlayersStats()
    {
        AppManager app = Boot();
        GameData game = UserBatsFirst(app);
        // In a one-inning game with two outs and the home side 30 runs ahead, the next out is
        // expected to end the game.
        game.Scoreboard.Outs = 2;
        game.Scoreboard.HomeTeamScore = 30;
        int[] earned = app.StoreManager.myTeamData.achievementData.lockNum;
        AchievementDataList achievements = app.StorageManager.AchievementDataList;
        // This finds the first id whose achievement type is team hits in a game. First throws if
        // there is none.
        int mostHits = Enumerable.Range(0, achievements.AchievementData.Length).First(k => achievements.GetById(k).Type == EAchievements.TotalTeamHitsInAGame);
        // The entry is set to 3 beforehand, and the later assertion checks that playing the game
        // leaves it at 3.
        earned[mostHits] = 3;
        GameControl control = MatchScene.Build();

        MatchScene.PlayUntil(control, StateID.ShowEndOfGame);
        // The end-of-game state gets 120 more frames before the stats are read.
        PlayerLoop.Run(120);
        Assert.Equal(3, earned[mostHits]);

        MyStatsData stats = app.StoreManager.myTeamData.statsData;
        Assert.Equal(1, stats.allGame[0]);
        Assert.Equal(1, stats.quickGame[0]);
        Assert.Equal(0, stats.quickGame[1]);
        int batter = game.VisitingTeam.BattingOrder[0];
        Assert.True(stats.playerStats.Get(batter, EStats.AtBats) + stats.playerStats.Get(batter, EStats.Walks) > 0);
        Assert.True(stats.team.Get(EStats.GamesPlayed) > 0);
        // Once the game is over, no saved quick game remains.
        Assert.Null(app.StoreManager.gameDataList.GetByID("QuickGame"));
    }
}

public class MatchRuleTests : GameTest
{
    [Fact]
    public void ANewGameStartsTheFirstRestedStarterAndBatsTheNineStartersOnceEach()
    {
        AppManager app = Boot();
        RosterData mine = app.StoreManager.myTeamData.rosterData;
        RosterData opponent = app.StorageManager.GetRosterData(5);
        // With SP1 recorded in the quick-game rotation, the quick game is expected to start SP2,
        // while the league game, which has no entry, still starts SP1.
        app.StoreManager.myTeamData.rotationData.Set(mine.SP1, EMatchType.QuickGame);

        GameData quick = app.GameManger.CreateGame(EMatchType.QuickGame, EMatchInnings.three, mine, opponent);
        GameData league = app.GameManger.CreateGame(EMatchType.LeagueGame, EMatchInnings.three, mine, opponent);

        Assert.Equal(mine.SP2, quick.HomeTeam.Pitcher);
        Assert.Equal(opponent.SP2, quick.VisitingTeam.Pitcher);
        Assert.Equal(mine.SP1, league.HomeTeam.Pitcher);
        int[] starters = { mine.Catcher, mine.FirstBase, mine.SecondBase, mine.ThirdBase, mine.Shortstop, mine.LeftField, mine.CenterField, mine.RightField, mine.DesignatedHitter };
        // Sorting both sides compares the lineup as a multiset. All nine non-pitching starters,
        // the DH included, must each bat exactly once.
        Assert.Equal(starters.OrderBy(id => id), quick.HomeTeam.BattingOrder.OrderBy(id => id));
        Assert.Equal(EInningHalf.Top, quick.Scoreboard.InningHalf);
        Assert.Equal(app.GetVitality(mine.SP2), quick.HomeTeam.CurrentPitcherVitality);
    }

    [Fact]
    public void TheHitChanceGrowsWithTheBatterAndTheHittingCoachAndFallsWithThePitchingCoach()
    {
        AppManager app = Boot();
        // Both teams use roster 5. The pitcher is taken from the home team, so the home side is
        // the one pitching in this setup.
        GameData game = app.ActiveGame = app.GameManger.CreateGame(EMatchType.QuickGame, EMatchInnings.three, app.StorageManager.GetRosterData(5), app.StorageManager.GetRosterData(5));
        BaseballSim sim = Scene.Add<BaseballSim>();
        Scene.Add<GameplayManager>().gameStyle = EGameStyle.ThrowBall;
        PlayerData pitcher = app.StorageManager.GetPlayerByID(game.HomeTeam.Pitcher);
        PlayerData weak = app.StorageManager.BatterDataList.Players.First(p => p.OverallRating == 1 && p.Handedness == EHandedness.Right);
        PlayerData strong = app.StorageManager.BatterDataList.Players.First(p => p.OverallRating == 10 && p.Handedness == EHandedness.Right);

        float baseline = sim.ComputeHitChanceGivenPitcherBatter(pitcher, weak);
        Assert.True(sim.ComputeHitChanceGivenPitcherBatter(pitcher, strong) > baseline);
        game.VisitingTeam.RosterData.HittingCoach = 5;
        // A hitting coach of 5 adds five times the upgrade constant to the chance. The check is to
        // four decimal places.
        Assert.Equal(baseline + 5 * BaseballSim.BATTING_AVERAGE_HITTING_COACH_UPGRADE_INCREASE, sim.ComputeHitChanceGivenPitcherBatter(pitcher, weak), 4);
        game.HomeTeam.RosterData.PitchingCoach = 5;
        // A pitching coach of 5 on the home side is expected to cancel the hitting coach exactly,
        // bringing the chance back to baseline.
        Assert.Equal(baseline, sim.ComputeHitChanceGivenPitcherBatter(pitcher, weak), 4);
    }

    [Fact]
    public void AGoodHitByAStrongerBatterIsMoreOftenAHomeRun()
    {
        AppManager app = Boot();
        app.ActiveGame = app.GameManger.CreateGame(EMatchType.QuickGame, EMatchInnings.three, app.StorageManager.GetRosterData(5), app.StorageManager.GetRosterData(5));
        BaseballSim sim = Scene.Add<BaseballSim>();
        Scene.Add<GameplayManager>().gameStyle = EGameStyle.HitBall;
        Scene.Add<FieldingManager>();
        // The pitcher with the lowest stuff rating is used, so the pitcher does as little as
        // possible to suppress home runs.
        PlayerData pitcher = app.StorageManager.PitcherDataList.Players.OrderBy(p => p.StuffRating).First();
        PlayerData weak = app.StorageManager.BatterDataList.Players.First(p => p.PowerRating <= 20);
        PlayerData stronger = app.StorageManager.BatterDataList.Players.First(p => p.PowerRating > 30 && p.PowerRating < 40);
        sim.ComputeIfANonWalkAtBatShouldBeAStrikeout(pitcher, weak, 0);
        // Every trial is forced to be a pulled ball, so only the batter changes between the two
        // counts.
        sim.bBallPulled = true;

        System.Func<PlayerData, int> homeRuns = batter => Enumerable.Range(0, 2000).Count(_ =>
        {
            sim.DetermineHitResult(pitcher, batter, 30f, 0);
            return sim.hitResult == BaseballSim.EHitResult.HomeRun;
        });
        // Each count is taken over 2000 hits of quality 30. The stronger batter must produce more
        // than twice as many home runs.
        Assert.True(homeRuns(stronger) > 2 * homeRuns(weak));
    }
}

public class TutorialTests : GameTest
{
    [Fact]
    public void TheTutorialMatchBatsThreePitchesThenPitchesOneAndEndsWithItsReward()
    {
        AppManager app = Boot();
        Scene.Add<DialogSetting>().TutorialsClick();
        Assert.Equal("loading", Application.loadedLevelName);
        new GameObject("Loading").AddComponent<Loading>();
        // One frame of Loading is enough to move from the "loading" level to "main".
        PlayerLoop.Run(1);
        Assert.Equal("main", Application.loadedLevelName);

        GameControl control = MatchScene.Build();
        List<StateID> walked = MatchScene.PlayUntil(control, StateID.ShowEndOfTutorials);

        Assert.Equal(StateID.ShowEndOfTutorials, walked.Last());
        // The tutorial path must reach batter info straight after its first state, and must pass
        // through pitcher info later.
        Assert.Equal(StateID.ShowBatterInfo, walked[1]);
        Assert.Contains(StateID.ShowPitcherInfo, walked);
        Assert.Equal(EInningHalf.Bottom, app.ActiveGame.Scoreboard.InningHalf);
        // After three pitches at bat, the tutorial must finish in the bottom half with exactly one
        // pitch thrown by the user, and the first-play flag and one draft at index 1 are expected
        // to be granted.
        Assert.Equal(1, app.ActiveGame.PitchingTeam.pitchesNum);
        Assert.True(app.StoreManager.myTeamData.tutorialsData.firstPlay);
        Assert.Equal(1, app.StoreManager.myTeamData.draftNum[1]);

        // Ending the tutorial clears the tutorial flag and sets the next scene and menu to 0 and
        // 1.
        GameplayManager.Instance.TutorialsEnd();
        Assert.False(app.isTutorials);
        Assert.Equal(0, GlobeData.nextScene);
        Assert.Equal(1, GlobeData.nextMenu);
    }
}
