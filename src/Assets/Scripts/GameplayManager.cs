/*
 * Runs one pitch-and-play cycle of a baseball game as a scene singleton: it decides pre-pitch
 * events, throws the pitch, resolves the user's or simulated swing, launches the hit ball, and
 * then settles the count, outs, batting order and next transition. Most work goes through
 * MonoInstance singletons: BaseballSim computes outcomes and holds hitResult, FieldingManager
 * moves the players and ball, UIPlaying shows dialogs whose buttons call back into the private
 * actions here, and GameControl.SetTransition picks the next game state. Per-play flags such as
 * isStealing, isPickOff, isBunting and isHitByPitch are set before the pitch and cleared at the
 * end of HandleHitBallPlayEnd. Hit or HitInThrow fill the hit fields that StartHitBall reads
 * later, and ThrowPitch must fill the trajectory before PitcherThrewBall launches the ball.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayManager : MonoBehaviour {
  public ScoreBoard scoreBoard;
  // expected input from team(s) playing game
  public EGameStyle gameStyle;
  /// <summary>
  /// Set to true by StartPrePitchInThrow and back to false by StartThrowPitchInThrow, so it is true
  /// only while the pitch choice is pending.
  /// </summary>
  public bool isStartInThrow;

  // not expected input from team(s) playing game
  public bool didHit;
  public bool bBallErrored;
  public bool bBallFieldedOrCaught;
  public bool bFielderTouchingBaseWithBall;
  /// <summary>
  /// Index of the fielder holding the ball. GoExtraAction passes it to FieldingManager so that this
  /// fielder throws on an extra-base attempt.
  /// </summary>
  public int iFieldingPlayerWithBall;
  public int iBaseTouchedByFielder;
  /// <summary>
  /// Read by Hit, HitInThrow and IsBackAway. Once it is true, neither swing method does anything
  /// and IsBackAway returns false.
  /// </summary>
  public bool didBackAway;
  /// <summary>
  /// While true, Hit and HitInThrow return at once, and DidHitByPitch starts checking the ball's
  /// distance.
  /// </summary>
  public bool didHitByPitch;
  private bool didRandomTapHomePlate;
  private bool didRunsScore;
  public bool didSwing;
  public float fSpeedCurrentPitch;

  /// <summary>
  /// Counts down by Time.deltaTime in Update while it is positive. Hit sets it to the time left
  /// until contact, HitInThrow to 0.1, and TestHit to 0.5. The starting value of -1 keeps Update
  /// from touching it.
  /// </summary>
  public float fDidHitTime = -1f; // ticks in update
  
  // Hit ball stuff, set after the swing
  private float hitAngle;
  /// <summary>
  /// Filled through ref by CalculateBatBallCollision in Hit. Hit then subtracts the ball's current
  /// time from it to get the countdown in fDidHitTime.
  /// </summary>
  private float hitBallTime;
  private float hitByPitchTime;
  /// <summary>
  /// Together with hitPosition and hitAngle, StartHitBall passes this to BaseballSim to launch the
  /// hit ball, so these fields must be set by a swing before that call.
  /// </summary>
  private Vector3 hitDirection;
  private Vector3 hitPosition;
  private float hitPosX;
  private float hitPosY;

  /// <summary>
  /// Static singleton reference. Awake keeps the first instance and destroys any later
  /// GameplayManager object.
  /// </summary>
  public static GameplayManager Instance;

  // thrown ball stuff
  bool practiceSwingEnabled;
  bool practiceSwingPending;
  /// <summary>
  /// Set by ThrowPitch, which uses it for the trajectory and the spin of the pitch being thrown.
  /// </summary>
  EPitchType targetPitchType;
  /// <summary>
  /// ThrowPitch fills this axis and targetRotationSpeed from the pitch spin. StartHitBall
  /// overwrites both with the spin of the hit ball.
  /// </summary>
  Vector3 targetRotationAxis;
  float targetRotationSpeed;
  /// <summary>
  /// Flight time of the pitch, filled through ref by CalculateTrajectory in ThrowPitch.
  /// PitcherThrewBall passes it to LaunchBall together with targetTrajectory.
  /// </summary>
  float targetTime;
  /// <summary>
  /// ThrowPitch replaces this with a new list on every pitch. PitcherThrewBall hands it to
  /// FieldingManager.LaunchBall.
  /// </summary>
  List<Vector3> targetTrajectory;
  Vector3 targetWorldPoint;
  
  /// <summary>
  /// Holds 19 flags, and InitPitch sets every one of them to false.
  /// </summary>
  public bool[] pitchFlag = new bool[19];

  // runner stuff
  public bool isEarly;
  public bool isFinish;
  /// <summary>
  /// Bases the hit already gave the runner: 2 on a Double, 1 on a Single, 0 otherwise.
  /// ShowGoExtraBase sets it, and GoExtraAction reads it.
  /// </summary>
  int iBasesGainedBefore;

	public float prePitchTime;
	public bool isStealing;
  /// <summary>
  /// Set by StartPickOff and cleared at the end of HandleHitBallPlayEnd. While it is true,
  /// StartPrePitchInHit runs another pick-off instead of a pitch.
  /// </summary>
  bool isPickOff;
	public bool isHitAndRun;
  /// <summary>
  /// Chosen in BeforeThrowBall as a planned hit-by-pitch. IsBackAway and IsHitByPitch read it, and
  /// HandleHitBallPlayEnd clears it.
  /// </summary>
  public bool isHitByPitch;
  bool isBunting;

  public bool showStart;

  public GameObject tapPlay;

  /// <summary>
  /// Seconds since the scene started. Awake and Start reset it to zero, and Update adds each
  /// frame's deltaTime.
  /// </summary>
  public float gameTime;
  public float fHitInThrow;

  public TestMesh testMesh;

  void Awake()
  {
    // Only the first GameplayManager becomes Instance. A duplicate destroys its whole GameObject
    // immediately, so callers through Instance always reach the first one.
    if (Instance == null)
    {
      Instance = this;
    }
    else
    {
      DestroyImmediate(gameObject);
    }

    gameTime = 0;
  }

  /// <summary>
  /// Enters the start-of-game screen. It sets showStart, shows the tap prompt and lets
  /// CameraManager run its start view. EndBeginOfGame reverses all three and also resets the
  /// camera.
  /// </summary>
  public void ShowBeginOfGame()
  {
    showStart = true;
    tapPlay.SetActiveRecursively(true);
    MonoInstance<CameraManager>.instance.ShowStart();
  }

  public void EndBeginOfGame()
  {
    showStart = false;
    tapPlay.SetActiveRecursively(false);
    MonoInstance<CameraManager>.instance.EndStart();
    MonoInstance<CameraManager>.instance.Reset();
  }

  public void InitPitch()
  {
    for (int i = 0; i < pitchFlag.Length; i++)
    {
      pitchFlag[i] = false;
    }
  }

  private bool flagWildPitch = false;
  private bool flagPassedBall = false;

  void Start()
  {
    // With no active game set up yet, this creates a three-inning quick game. The user's stored
    // roster plays as the home team and roster 1 as the visitors.
    if (AppManager.instance.ActiveGame == null) {
      RosterData homeRosterData = AppManager.instance.StoreManager.myTeamData.rosterData;
      RosterData visitRosterData = AppManager.instance.StorageManager.GetRosterData(1);
      AppManager.instance.ActiveGame = AppManager.instance.GameManger.CreateGame(EMatchType.QuickGame, EMatchInnings.three, homeRosterData, visitRosterData);
    }
    
    gameTime = 0;
  }

  /// <summary>
  /// Runs Hit with the bunt setting from the test settings. If the swing missed, it forces a hit
  /// with a 0.5 countdown and a fixed contact point. It then always overrides the hit angle and
  /// BaseballSim's hitResult with the test values.
  /// </summary>
  public void TestHit()
  {
    isBunting = AppManager.instance.testHit.isBunt;
    Hit();
    if (!didHit)
    {
      didHit = true;
      fDidHitTime = 0.5f;
      hitPosition = new Vector3(0.6f, 1.2f, 0.6f);
    }

    hitAngle = AppManager.instance.testHit.hitAngle;
    MonoInstance<BaseballSim>.instance.hitResult = AppManager.instance.testHit.hitResult;
  }

  public void TutorialsEnd()
  {
    Time.timeScale = 1;
    // On level 1 only, this sets entry 2 of the level task flags and logs an analytics event. The
    // game data is then saved before the scene leaves the tutorial.
    if (AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.levelNum == 1)
    {
      AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.flagLevelTask[2] = true;
      Platform.FlurryLogEvent(Flurry.Level, FlurryType.LevelLevel, 12);
    }

    AppManager.instance.StoreManager.Save();
    AppManager.instance.isTutorials = false;
    // Sets scene 0 and menu 1 as the target of the "loading" scene, then restores normal time.
    GlobeData.nextScene = 0;
    GlobeData.nextMenu = 1;
    Application.LoadLevel("loading");
  }

  public void TutorialsHit()
  {
    Time.timeScale = 1;
    MonoInstance<UIPlaying>.instance.dialogGame.tutorialsTapHit.SetActiveRecursively(false);
    Hit();
  }

  public void TutorialsBall()
  {
    MonoInstance<UIPlaying>.instance.dialogGame.tutorialsBatBall.SetActiveRecursively(false);  
    MonoInstance<UIPlaying>.instance.dialogGame.tutorialsStrikeZone.SetActiveRecursively(true);
  }

  public void TutorialsStrikeZone()
  {
    Time.timeScale = 1;
    MonoInstance<UIPlaying>.instance.dialogGame.tutorialsStrikeZone.SetActiveRecursively(false);
  }

  /// <summary>
  /// Handles the user's swing. A back-away or hit-by-pitch blocks it, so didSwing stays unchanged
  /// and the pitch still counts by location in WasPitchAStrike.
  /// </summary>
  public void Hit()
  {
    if (didBackAway || didHitByPitch)
    {
      return;
    }

    didSwing = true;
    if (isBunting)
    {
      MonoInstance<FieldingManager>.instance.Batter.StartBunt();
    }
    else
    {
      MonoInstance<FieldingManager>.instance.Batter.StartSwing();
    }

    // Tests the bat against the ball in its current state, so the timing of this call decides
    // contact. On a hit, the four ref fields get the contact time, angle, point and direction.
    didHit = MonoInstance<BaseballSim>.instance.CalculateBatBallCollision(
        MonoInstance<FieldingManager>.instance.Ball,
        MonoInstance<FieldingManager>.instance.Batter.Bat,
        ref hitBallTime,
        ref hitAngle,
        ref hitPosition,
        ref hitDirection);

    if (didHit)
    {
      // Converts the contact point to horizontal and vertical positions inside the target box. The
      // contact-type check uses these positions.
      hitPosX = MonoInstance<BaseballSim>.instance.targetBox.GetHorizontalPos(hitPosition);
      hitPosY = MonoInstance<BaseballSim>.instance.targetBox.GetVerticalPos(hitPosition);

      // Even a physical bat-ball contact can be rejected here. In that case didHit becomes false
      // and isEarly is cleared.
      didHit = MonoInstance<BaseballSim>.instance.DetrmineContactType(
        hitPosX,
        hitPosY,
        hitAngle,
        MonoInstance<FieldingManager>.instance.Pitcher.Data,
        MonoInstance<FieldingManager>.instance.Batter.Data);

      if (didHit)
      {
        if (QualityManager.CurrentQuality > QualityManager.Quality.Low)
        {
          MonoInstance<FieldingManager>.instance.hitEffect.SetActiveRecursively(true);
        }

        var innings = AppManager.instance.StoreManager.myTeamData.InningsPlayed;
        // Picks the hit result from the pitcher, the batter, the hit angle and the innings played
        // by the user's team. StartHitBall later uses that result to launch the ball.
        MonoInstance<BaseballSim>.instance.DetermineHitResult(
            MonoInstance<FieldingManager>.instance.Pitcher.Data,
            MonoInstance<FieldingManager>.instance.Batter.Data,
            hitAngle, innings);

        // Gives the time left until contact. For example, a contact time of 1.2 while the ball is
        // at 0.9 gives a countdown of 0.3 for Update to run down.
        fDidHitTime = hitBallTime - MonoInstance<FieldingManager>.instance.Ball.CurrentTime();
      }
      else
      {
        isEarly = false;
      }
    }
    else
    {
      // On a miss, the swing counts as early only when both the ball's x and its z are at least 1.
      // If either is below 1, isEarly is false.
      float horValue = MonoInstance<FieldingManager>.instance.Ball.CurrentPosition().x;
      float verValue = MonoInstance<FieldingManager>.instance.Ball.CurrentPosition().z;

      if (horValue < 1 || verValue < 1)
      {
        isEarly = false;
      }
      else
      {
        isEarly = true;
      }
    }

    // Tutorials
    if (AppManager.instance.isTutorials && !AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay && (AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 2))
    {
      if (didHit)
      {
        Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 30);
      }
      else if (isEarly)
      {
        Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 31);
      }
      else
      {
        Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 32);
      }
    }

    // Picks the strong or weak swing sound from BaseballSim's current hit result, not from didHit.
    if (MonoInstance<BaseballSim>.instance.IsGoodHitResult())
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BatterSwingStrong);
    }
    else
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BatterSwingWeak);
    }
  }

  /// <summary>
  /// Plays the batter's side when the user is pitching. BaseballSim decides whether the batter
  /// swings or bunts, and only a pitch that Pitcher.IsStrike accepts can be hit.
  /// </summary>
  public void HitInThrow()
  {
    if (didBackAway || didHitByPitch)
    {
      return;
    }

    if (MonoInstance<BaseballSim>.instance.ShouldSwingInThrow(MonoInstance<FieldingManager>.instance.Pitcher.Data, MonoInstance<FieldingManager>.instance.Batter.Data))
    {
      didSwing = true;
      isBunting = MonoInstance<BaseballSim>.instance.ShouldBuntingInThorw(MonoInstance<FieldingManager>.instance.Pitcher.Data, MonoInstance<FieldingManager>.instance.Batter.Data);
      if (isBunting)
      {
        MonoInstance<FieldingManager>.instance.Batter.StartBunt();
      }
      else
      {
        MonoInstance<FieldingManager>.instance.Batter.StartSwing();
      }

      if (MonoInstance<FieldingManager>.instance.Pitcher.IsStrike()) // if strike
      {
        didHit = MonoInstance<BaseballSim>.instance.ShouldDidHitInThrow(MonoInstance<FieldingManager>.instance.Pitcher.Data, MonoInstance<FieldingManager>.instance.Batter.Data);
        
        if (didHit)
        {
          fDidHitTime = 0.1f;
          // The hit angle is random in the range [-2, 92). Contact is always forced to
          // GoodContact. A fixed innings value of 200 is passed instead of the stored innings
          // count.
          hitAngle = UnityEngine.Random.Range(-2.0f, 92.0f);
          MonoInstance<BaseballSim>.instance.contactType = BaseballSim.EContactType.GoodContact;
          var innings = 200;
          MonoInstance<BaseballSim>.instance.DetermineHitResult(
              MonoInstance<FieldingManager>.instance.Pitcher.Data,
              MonoInstance<FieldingManager>.instance.Batter.Data,
              hitAngle,
              innings);
        }
      }
    }
  }

  /// <summary>
  /// Plays the heavier mitt sound for pitches whose style is FastMovement. Then defender 1 catches
  /// the ball at the pitcher's horizontal and vertical target.
  /// </summary>
  public void CatcherCatchBall()
  {
    int a = (int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch;
    if (TrajectoryManager.pitchData[a].pitchStyle == EPitchStyle.FastMovement)
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CatcherMitt3);
    }
    else
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CatcherMitt);
    }

    MonoInstance<FieldingManager>.instance.defendingPlayers[1].CatcherCatchBall(
      MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget,
      MonoInstance<FieldingManager>.instance.Pitcher.fVerticalTarget,
      MonoInstance<FieldingManager>.instance.Ball);
  }

  /// <summary>
  /// Builds the pitch trajectory into targetTrajectory and targetTime, and the spin into
  /// targetRotationAxis and targetRotationSpeed. The arm rating is first reduced by integer
  /// division, so 75 becomes 7.
  /// </summary>
  public void ThrowPitch(float targetX, float targetY, EPitchType type, EHandedness hand, int iArmRating)
  {
    iArmRating /= 10;
    Vector3 releasePosition = MonoInstance<FieldingManager>.instance.Pitcher.GetReleasePosition();
    float curveMultiplier = MonoInstance<FieldingManager>.instance.Pitcher.GetCurveMultiplier();
    targetPitchType = type;
    targetWorldPoint = MonoInstance<BaseballSim>.instance.targetBox.CalculateTargetWorldPoint(targetX, targetY);
    fSpeedCurrentPitch = MonoInstance<BaseballSim>.instance.CalculatePitchSpeedForPitchTypeAndArmRating(targetPitchType, iArmRating);
    if (AppManager.instance.isTutorials)
    {
      // In tutorials, the speed is fixed at 90 whatever the pitch type and arm.
      fSpeedCurrentPitch = 90;
    }
    // Scales the speed by a fixed factor, so 90 becomes about 132.
    float initialSpeed = 1.466666666666667f * fSpeedCurrentPitch;
    // Arm factor. An arm of 7 gives 0.79 + 2 × 0.035 = 0.86, and an arm of 5 gives 0.79. The
    // offset is then 132 × 0.86 × 0.25 ≈ 28.4 for a tutorial pitch.
    float testValue = 0.79f + (iArmRating - 5) * 0.035f;

    float yOffset = initialSpeed * testValue * 0.25f;

    targetTrajectory = new List<Vector3>();
    TrajectoryManager.CalculateTrajectory(targetTrajectory,
      ref targetTime,
      releasePosition,
      targetWorldPoint,
      targetPitchType,
      curveMultiplier,
      yOffset);
    TrajectoryManager.GetSpinAngularVelocityForPitch(targetPitchType, initialSpeed, hand, out targetRotationAxis, out targetRotationSpeed);

    // Show The Pitch
    if (testMesh != null)
    {
      testMesh.initSprite(targetTrajectory);
    }
  }

  /// <summary>
  /// Works like ThrowPitch but only draws a trajectory: it uses a 0.2 offset factor, keeps the list
  /// local and stores no type, time or spin. It calls testMesh without a null check, so testMesh
  /// must be assigned.
  /// </summary>
  public void DrawPitch(float targetX, float targetY, EPitchType type, EHandedness hand, int iArmRating)
  {
    iArmRating /= 10;
    Vector3 releasePosition = MonoInstance<FieldingManager>.instance.Pitcher.GetReleasePosition();
    float curveMultiplier = MonoInstance<FieldingManager>.instance.Pitcher.GetCurveMultiplier();
    targetWorldPoint = MonoInstance<BaseballSim>.instance.targetBox.CalculateTargetWorldPoint(targetX, targetY);
    fSpeedCurrentPitch = MonoInstance<BaseballSim>.instance.CalculatePitchSpeedForPitchTypeAndArmRating(type, iArmRating);
    float initialSpeed = 1.466666666666667f * fSpeedCurrentPitch;
    float testValue = 0.79f + (iArmRating - 5) * 0.035f;
    float yOffset = initialSpeed * testValue * 0.2f;
    List<Vector3> tempTrajectory = new List<Vector3>();
    TrajectoryManager.CalculateTrajectory(tempTrajectory,
      releasePosition,
      targetWorldPoint,
      type,
      curveMultiplier,
      yOffset);
    testMesh.initSprite(tempTrajectory);
  }

  /// <summary>
  /// Runs as the callback once the pitcher's animation releases the ball. It counts the pitch,
  /// lowers the pitcher's vitality and throws from the current pitcher data.
  /// </summary>
  public void PitcherThrewBall()
  {
    MonoInstance<FieldingManager>.instance.Ball.SetTrailRender(true);
    AppManager.instance.ActiveGame.PitchingTeam.pitchesNum++;
    int a = (int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch;
    int pitchNum = AppManager.instance.StorageManager.PitchTypeDataList.GetDiffNum((int)MonoInstance<FieldingManager>.instance.Pitcher.currentPitch);
    // The vitality cost comes from GlobeData.PitchVitality. Its index is the difficulty number
    // that PitchTypeDataList gives for the current pitch type.
    AppManager.instance.ActiveGame.PitchingTeam.CurrentPitcherVitality -= GlobeData.PitchVitality[pitchNum];

    int modifiedArmRating = MonoInstance<FieldingManager>.instance.Pitcher.Data.ArmRating;
    // The arm rating is reduced for fatigue before ThrowPitch scales it by ten. This way a tired
    // pitcher throws slower and with a smaller offset.
    modifiedArmRating = MonoInstance<BaseballSim>.instance.GetModifiedArmRatingDueToCurrentPitcherFatigue(modifiedArmRating);
    ThrowPitch(
      MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget,
      MonoInstance<FieldingManager>.instance.Pitcher.fVerticalTarget,
      MonoInstance<FieldingManager>.instance.Pitcher.currentPitch,
      MonoInstance<FieldingManager>.instance.Pitcher.Handedness,
      modifiedArmRating);

    // LaunchBall needs the targetTrajectory and targetTime that ThrowPitch has just filled, so the
    // two calls must stay in this order.
    MonoInstance<FieldingManager>.instance.LaunchBall(targetTrajectory, targetTime);

    MonoInstance<FieldingManager>.instance.Pitcher.ReleaseBall();

    // When a steal was chosen before the pitch, fielders start moving as the ball is released.
    if (isStealing)
    {
      MonoInstance<FieldingManager>.instance.StartFieldersAtBeginningOfSteal();
    }

    if (TrajectoryManager.pitchData[a].pitchStyle == EPitchStyle.FastMovement)
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PitcherStrong);
    }
    else
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PitcherWeak);
    }
  }

  public void StartThrowPitchInThrow()
  {
    isStartInThrow = false;
    // Pitcher picks a pitch type and target using BaseballSim's throw offset before the throw
    // begins.
    MonoInstance<FieldingManager>.instance.Pitcher.determinePitchTypeAndTargetInThrow(MonoInstance<BaseballSim>.instance.fThrowOffset);

    StartCoroutine(startThrowPitch());
  }

  public void StartThrowPitch()
  {
    StartCoroutine(startThrowPitch());
  }

  /// <summary>
  /// Waits one frame and then starts the pitcher's throw. PitcherThrewBall is passed as the
  /// callback that runs when the ball leaves the hand.
  /// </summary>
  IEnumerator startThrowPitch()
  {
    yield return null;
    MonoInstance<FieldingManager>.instance.Pitcher.StartThrowPitch(PitcherThrewBall);
  }



  /// <summary>
  /// Launches the batted ball from the stored contact point, direction and angle. The spin it
  /// returns overwrites the pitch spin fields. Camera, fielders and runners then start in that
  /// order.
  /// </summary>
  public void StartHitBall()
  {
    MonoInstance<BaseballSim>.instance.DetermineHitBallPhysicsFromHitResultThenLaunchBall(
      hitPosition, hitDirection, hitAngle, out targetRotationAxis, out targetRotationSpeed);

    MonoInstance<CameraManager>.instance.StartHitBall();
    MonoInstance<FieldingManager>.instance.StartFieldersAfterBallHit();
    MonoInstance<FieldingManager>.instance.StartBaserunnersAfterBallHit();

    if (isBunting)
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BattingBunt);
    }
    else if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.GroundOutPossibleDP ||
        MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.GroundOutPossibleFieldersChoice ||
        MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.GroundOutRunnersAdvance)
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BattingTip);
    }
    else if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.FlyOut ||
        MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.ErrorOneBaseOnFlyBall ||
        MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.ErrorOneBaseOnGrounderField)
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BattingBigHit);
    }
    else
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.Batting);
    }


    // The crowd cheers when the user is batting and boos in every other game style.
    if ((GameplayManager.Instance.gameStyle == EGameStyle.HitBall))
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBatting2);
    }
    else
    {
      MonoInstance<AudioManager>.instance.PlaySound(SoundIds.CrowdBooShort);
    }
  }

  private void Update()
  {
    // Runs the contact countdown down only while it is positive. It can end slightly below zero
    // but is never decremented further.
    if (fDidHitTime > 0)
    {
      fDidHitTime -= Time.deltaTime;
    }
    gameTime += Time.deltaTime;
  }

  public bool DidBatterSwingAndMiss()
  {
    return didSwing && !didHit;
  }

  /// <summary>
  /// A swing and miss counts as a strike even when the pitch is outside the zone. Otherwise the
  /// pitcher's strike check decides.
  /// </summary>
  public bool WasPitchAStrike()
  {
    if (DidBatterSwingAndMiss())
    {
      return true;
    }

    if (MonoInstance<FieldingManager>.instance.Pitcher.IsStrike())
    {
      return true;
    }

    return false;
  }

  public void ShowPause()
  {
    MonoInstance<UIPlaying>.instance.ShowPause(SettingAction, HomeAction, ResumeAction);
  }

  public void ShowChange()
  {
    // In ThrowBall style, the user picks from two replacement pitchers. Otherwise the choice is
    // between two pinch hitters. Every choice, including going back, ends in a Restart transition.
    if (gameStyle == EGameStyle.ThrowBall)
    {
      PlayerData pitcher1 = AppManager.instance.StorageManager.PitcherDataList.getByID(MonoInstance<BaseballSim>.instance.GetIDForChangePitcher(true));
      PlayerData pitcher2 = AppManager.instance.StorageManager.PitcherDataList.getByID(MonoInstance<BaseballSim>.instance.GetIDForChangePitcher(false));
      MonoInstance<UIPlaying>.instance.ShowChange(
            true,
            MonoInstance<FieldingManager>.instance.Pitcher.Data,
            pitcher1,
            pitcher2,
            ChangePitcherSelectionChoice1,
            ChangePitcherSelectionChoice2,
            ChangeBack
          );
    }
    else
    {
      PlayerData batter1 = AppManager.instance.StorageManager.BatterDataList.getByID(MonoInstance<BaseballSim>.instance.GetIDForChangeBatter(true));
      PlayerData batter2 = AppManager.instance.StorageManager.BatterDataList.getByID(MonoInstance<BaseballSim>.instance.GetIDForChangeBatter(false));
      MonoInstance<UIPlaying>.instance.ShowChange(
        false,
        MonoInstance<FieldingManager>.instance.Batter.Data,
        batter1,
        batter2,
        ChangeBatterSelectionChoice1,
        ChangeBatterSelectionChoice2,
        ChangeBack
      );
    }
  }

  public void ShowPitcherInfo()
  {
    if (MonoInstance<UIPlaying>.instance.dialogGame.tutorialsStrikeOpponent.active)
    {
      MonoInstance<UIPlaying>.instance.dialogGame.tutorialsStrikeOpponent.SetActiveRecursively(false);
    }

    // Each menu option is passed as a flag plus its callback. A pick-off is offered only with a
    // runner on first and none on second. A pitcher change is offered only when fatigue rules
    // allow it.
    MonoInstance<UIPlaying>.instance.ShowPitcherInfo(
      MonoInstance<FieldingManager>.instance.Pitcher.Data,
      MonoInstance<FieldingManager>.instance.Batter.Data,
      AppManager.instance.ActiveGame.PitchingTeam,
      ShouldPickOff(), StartPickOff,
      ShouldChangePitcher(), ChangePictcherAction,
      ShouldDrink(), DrinkAction,
      PitcherThrowBall);
  }

  public void ShowBaseRun()
  {
    // A speed rating is looked up only for occupied bases. Empty bases are sent to the UI as 0.
    bool first = AppManager.instance.ActiveGame.ManOnBase(1);
    bool second = AppManager.instance.ActiveGame.ManOnBase(2);
    bool third = AppManager.instance.ActiveGame.ManOnBase(3);
    int firstValue = 0;
    int secondValue = 0;
    int thirdValue = 0;
    if (first)
    {
      firstValue = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnFirst).SpeedRating;
    }

    if (second)
    {
      secondValue = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond).SpeedRating;
    }

    if (third)
    {
      thirdValue = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).SpeedRating;
    }
    int batterValue = MonoInstance<FieldingManager>.instance.Batter.Data.SpeedRating;
    MonoInstance<UIPlaying>.instance.ShowBaseRun(first, second, third, firstValue, secondValue, thirdValue, batterValue);
  }

  void PitcherThrowBall()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);
  }

  /// <summary>
  /// Choice 1 and choice 2 pass true and false to BaseballSim to pick between the two offered
  /// pitchers, then restart the play. The batter choices below work the same way.
  /// </summary>
  void ChangePitcherSelectionChoice1()
  {
    MonoInstance<BaseballSim>.instance.ManualPutInNewPitcher(true);
    MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
  }

  void ChangePitcherSelectionChoice2()
  {
    MonoInstance<BaseballSim>.instance.ManualPutInNewPitcher(false);
    MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
  }

  void ChangeBatterSelectionChoice1()
  {
    MonoInstance<BaseballSim>.instance.ManualPutInPinchHitter(true);
    MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
  }

  void ChangeBatterSelectionChoice2()
  {
    MonoInstance<BaseballSim>.instance.ManualPutInPinchHitter(false);
    MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
  }

  void ChangeBack()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
  }

  void ChangePictcherAction()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.ShowChange);
  }

  /// <summary>
  /// Offered under exactly the same conditions as a pitcher change.
  /// </summary>
  bool ShouldDrink()
  {
    return ShouldChangePitcher();
  }

  void DrinkAction()
  {
  }

  /// <summary>
  /// Only the pick-off condition counts here. A pitcher change alone does not make the pitcher info
  /// show.
  /// </summary>
  public bool ShouldShowPitcherInfo()
  {
    if (ShouldPickOff())
    {
      return true;
    }

    return false;
  }

  public void ShowBatterInfo()
  {
    if (MonoInstance<UIPlaying>.instance.dialogGame.tutorialsWarmUp.active)
    {
      MonoInstance<UIPlaying>.instance.dialogGame.tutorialsWarmUp.SetActiveRecursively(false);
    }

    // When fatigue calls for a change, the first replacement pitcher is put in without asking. The
    // field is reset for the current game style before the batter info is shown.
    if (ShouldChangePitcher())
    {
      MonoInstance<BaseballSim>.instance.ManualPutInNewPitcher(true);
      MonoInstance<FieldingManager>.instance.Reset(gameStyle);
    }

    MonoInstance<UIPlaying>.instance.ShowBatterInfo(
      MonoInstance<FieldingManager>.instance.Pitcher.Data,
      MonoInstance<FieldingManager>.instance.Batter.Data,
      AppManager.instance.ActiveGame.PitchingTeam,
      ShouldBunt(),
      BuntAction,
      ShouldSteal(),
      StealAction,
      ShouldChangeBatter(),
      ChangeBatterAction,
      HitAction);
  }

  public void ShowEndOfInning()
  {
    // The visiting team is passed first and the home team second. The auto button shows only when
    // ShouldAuto allows it, which it never does.
    string inning = Utils.GetInning(AppManager.instance.ActiveGame.Scoreboard.Inning, AppManager.instance.ActiveGame.Scoreboard.InningHalf);
    string firstName = AppManager.instance.ActiveGame.VisitingTeam.RosterData.Name;
    string secondName = AppManager.instance.ActiveGame.HomeTeam.RosterData.Name;
    string firstScore = AppManager.instance.ActiveGame.Scoreboard.VisitingTeamScore.ToString();
    string secondScore = AppManager.instance.ActiveGame.Scoreboard.HomeTeamScore.ToString(); ;
    bool canShowAuto = ShouldAuto();

    int visitId = AppManager.instance.ActiveGame.VisitingTeam.RosterData.ArtId;
    int homeId = AppManager.instance.ActiveGame.HomeTeam.RosterData.ArtId;

    MonoInstance<UIPlaying>.instance.ShowEndOfInning(inning, firstName, secondName, firstScore, secondScore, visitId, homeId, canShowAuto, AutoAction, PlayAction);
  }

  public void ShowEndOfGame()
  {
    // Stores the match result and the win or loss flags on AppManager. Achievements are updated
    // with whether the user played as the home team, before the result dialog is shown.
    bool result = AppManager.instance.ActiveGame.IsPlayerWin();
    string resultMsg;
    if (result == true)
    {
      resultMsg = "You Win!";
    }
    else
    {
      resultMsg = "You Lost!";
    }

    string visitName = AppManager.instance.ActiveGame.VisitingTeam.RosterData.Name;
    string homeName = AppManager.instance.ActiveGame.HomeTeam.RosterData.Name;
    string visitScore = AppManager.instance.ActiveGame.Scoreboard.VisitingTeamScore.ToString();
    string homeScore = AppManager.instance.ActiveGame.Scoreboard.HomeTeamScore.ToString();

    string homeHit = AppManager.instance.ActiveGame.HomeTeam.hitNum.ToString();
    string homeError = AppManager.instance.ActiveGame.HomeTeam.errorNum.ToString();
    string visitHit = AppManager.instance.ActiveGame.VisitingTeam.hitNum.ToString();
    string visitError = AppManager.instance.ActiveGame.VisitingTeam.errorNum.ToString();
    AppManager.instance.StoreMatchupGameResult(AppManager.instance.ActiveGame.Matchup, result, false, -1, -1, -1);
    AppManager.instance.isGame = true;
    AppManager.instance.isLose = !result;

    Achievements.UpdateUserAchievementDataAtEndOfGame(AppManager.instance.ActiveGame, !AppManager.instance.ActiveGame.IsCurrentUserVisitingTeam());

    MonoInstance<UIPlaying>.instance.ShowEndOfGame(
      resultMsg,
      homeName, homeScore, homeHit, homeError,
      visitName, visitScore, visitHit, visitError,
      MenuAction);
  }

  /// <summary>
  /// Picks the menu the loading scene opens after the game: 1 for quick games, 2 for league games
  /// and 3 for cup games. First-finish flags are set once, with their analytics events.
  /// </summary>
  void MenuAction()
  {
    GlobeData.nextScene = 0;

    if (AppManager.instance.ActiveGame.Matchup == EMatchType.QuickGame)
    {
      if (!AppManager.instance.StoreManager.settingData.FirstQuickGameFinish)
      {
        AppManager.instance.StoreManager.settingData.FirstQuickGameFinish = true;
        Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstQuickGameFinish, 0);
      }

      GlobeData.nextMenu = 1;
    }
    else if (AppManager.instance.ActiveGame.Matchup == EMatchType.LeagueGame)
    {
      int innings = 0;
      // Maps the innings setting to a number, and any value other than one, three or six counts as
      // 9.
      if (AppManager.instance.ActiveGame.MatchInnings == EMatchInnings.one)
      {
        innings = 1;
      }
      else if (AppManager.instance.ActiveGame.MatchInnings == EMatchInnings.three)
      {
        innings = 3;
      }
      else if (AppManager.instance.ActiveGame.MatchInnings == EMatchInnings.six)
      {
        innings = 6;
      }
      else
      {
        innings = 9;
      }

      Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonGameFinish, innings);

      int analyticValue = 0;
      if (AppManager.instance.StoreManager.myTeamData.seasonData == null)
      {
      }
      else
      {
        // Packs the season position into one number. For example, finalNum 1 and gameNum 5 give
        // 105. No season event is logged when there is no season data.
        analyticValue = AppManager.instance.StoreManager.myTeamData.seasonData.finalNum * 100 + AppManager.instance.StoreManager.myTeamData.seasonData.gameNum;
        if (AppManager.instance.StoreManager.myTeamData.seasonData.type == SeasonType.SHORT)
        {
          Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonSmallIndexFinish, analyticValue);
        }
        else
        {
          Platform.FlurryLogEvent(Flurry.Season, FlurryType.SeasonBigIndexFinish, analyticValue);
        }

        if (!AppManager.instance.StoreManager.settingData.FirstSeasonGameFinish)
        {
          AppManager.instance.StoreManager.settingData.FirstSeasonGameFinish = true;
          Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstSeasonGameFinish, 0);
        }
      }

      GlobeData.nextMenu = 2;
    }
    else if (AppManager.instance.ActiveGame.Matchup == EMatchType.CupGame)
    {
      if (!AppManager.instance.StoreManager.settingData.FirstCupGameFinish)
      {
        AppManager.instance.StoreManager.settingData.FirstCupGameFinish = true;
        Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstCupGameFinish, 0);
      }

      int tournamentValue = AppManager.instance.StoreManager.myTeamData.cupDiffNum;
      int indexValue = AppManager.instance.StoreManager.myTeamData.cupData.roundNum;
      bool resultStatus = AppManager.instance.ActiveGame.IsPlayerWin();
      // Packs difficulty and round, then appends a digit: 0 for a win and 1 for a loss. For
      // example, difficulty 2 and round 3 give 23, which becomes 230 on a win and 231 on a loss.
      int analyticValue = tournamentValue * 10 + indexValue;
      if (resultStatus)
      {
        analyticValue *= 10;
      }
      else
      {
        analyticValue = analyticValue * 10 + 1;
      }
      Platform.FlurryLogEvent(Flurry.Cup, FlurryType.Finished, analyticValue);

      GlobeData.nextMenu = 3;
    }

    Application.LoadLevel("loading");
  }

  /// <summary>
  /// Offers the runner a chance to take an extra base after the hit. The runner shown must match
  /// the one GoExtraAction later picks, so both select third when it is occupied and second
  /// otherwise.
  /// </summary>
  public void ShowGoExtraBase()
  {
    string description;
    int iNameId = 0;
    string name;
    int iRunnerSpeed = 0;
    if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.Double)
    {
      // On a Double the runner is always taken from third base, without checking that third is
      // occupied.
      iBasesGainedBefore = 2;
      iNameId = 3; // 3rd base
      name = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).PlayerName;
      iRunnerSpeed = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).SpeedRating;
      description = "Double!";
    }
    else if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.Single)
    {
      // A player ID of -1 marks an empty base. The tutorial reset in HandleHitBallPlayEnd uses the
      // same value.
      if (AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird != -1)
      {
        iNameId = 3; // 3rd base 
        name = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).PlayerName;
        iRunnerSpeed = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).SpeedRating;
      }
      else
      {
        iNameId = 2; // 2nd base 
        name = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond).PlayerName;
        iRunnerSpeed = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond).SpeedRating;
      }
      description = "Single!";
      iBasesGainedBefore = 1;
    }
    else
    {
      if (AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird != -1)
      {
        iNameId = 3; // 3rd base
        name = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).PlayerName;
        iRunnerSpeed = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird).SpeedRating;
      }
      else
      {
        iNameId = 2; // 2nd base
        name = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond).PlayerName;
        iRunnerSpeed = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond).SpeedRating;
      }
      description = "Fly out!";
      iBasesGainedBefore = 0;
    }

    MonoInstance<UIPlaying>.instance.ShowGoExtraBase(GoExtraAction, StayBaseAction, description, iNameId, name, iRunnerSpeed);
  }

  void AutoAction()
  {
  }

  void PlayAction()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
  }

  /// <summary>
  /// Ends the play with ProcessFinish after 5 seconds. Meanwhile the camera follows the ball toward
  /// the wall at the final hit angle.
  /// </summary>
  void GoExtraAction()
  {
    MonoInstance<GameControl>.instance.SetTransition(5.0f, Transition.ProcessFinish);
    MonoInstance<CameraManager>.instance.FollowBallWithCameraRotating(
        MonoInstance<FieldingManager>.instance.Ball,
        MonoInstance<FieldingManager>.instance.GetWallPosAndHeight(MonoInstance<BaseballSim>.instance.fFinalHitAngleUsed),
        MonoInstance<BaseballSim>.instance.fCameraRelativeHitAngle,
        true);

    PlayerData runnerData;
    if (AppManager.instance.ActiveGame.ManOnBase(3))
    {
      runnerData = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird);
    }
    else
    {
      runnerData = AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond);
    }
    // The runner's speed and the ball's state decide whether the attempt is safe. The result is
    // read back as hitResult SafeGoingForExtraBase when runners and fielders are started.
    MonoInstance<BaseballSim>.instance.DetermineIfRunnerMakesExtraBaseSafely(
      runnerData.SpeedRating,
      MonoInstance<FieldingManager>.instance.Ball);

    MonoInstance<FieldingManager>.instance.StartBaserunnerGoingForExtraBase(
        iBasesGainedBefore,
        MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.SafeGoingForExtraBase);
    // Runners and fielders both use the same iBasesGainedBefore that ShowGoExtraBase stored.
    MonoInstance<FieldingManager>.instance.StartFieldersAndHaveFielderThrowBallOnExtraBaseAttempt(iFieldingPlayerWithBall, 1.0f, iBasesGainedBefore);
  }

  void StayBaseAction()
  {
    // Declining the extra base finishes the play through HandleHitBallPlayEnd after 1 second.
    MonoInstance<GameControl>.instance.SetTransition(1.0f, HandleHitBallPlayEnd);
  }

  void DismissBatterPopup()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);
  }

  // From BatterInfo, Submenu
  void StealAction()
  {
    // The flag stays set through the pitch. BeforeThrowBall skips wild pitches and hit-by-pitch
    // while it is set, and HandleHitBallPlayEnd clears it.
    isStealing = true;

    MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);
  }

  // From BatterInfo, Submenu
  void HitAction()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);
  }

  // From BatterInfo, Submenu
  void BuntAction()
  {
    // Makes Hit call StartBunt instead of StartSwing on the next pitch. It is cleared at the end
    // of the play.
    isBunting = true;

    MonoInstance<GameControl>.instance.SetTransition(Transition.ThrowBall);

  }

  // From BatterInfo, Submenu
  void ChangeBatterAction()
  {
    MonoInstance<GameControl>.instance.SetTransition(Transition.ShowChange);
  }

  bool ShouldAuto()
  {
    return false;
  }

  bool ShouldBunt()
  {
    if (AppManager.instance.isTutorials)
    {
      return false;
    }
    else
    {
      return MonoInstance<BaseballSim>.instance.ShouldUserGetChoiceForBunt();
    }
  }

  bool ShouldSteal()
  {
    if (AppManager.instance.isTutorials)
    {
      return false;
    }
    else
    {
      return MonoInstance<BaseballSim>.instance.ShouldUserGetChoiceForSteal();
    }
  }

  /// <summary>
  /// Offers a pinch hitter when the pitcher's control, stuff and arm total beats the batter's
  /// power, hitting and speed total by at least 90. For example, 240 against 150 qualifies, but
  /// only if a replacement ID other than 0 exists.
  /// </summary>
  bool ShouldChangeBatter()
  {
    if (AppManager.instance.isTutorials)
    {
      return false;
    }
    PlayerData pitcher = MonoInstance<FieldingManager>.instance.Pitcher.Data;
    PlayerData batter = MonoInstance<FieldingManager>.instance.Batter.Data;
    int pitcher_quality = pitcher.ControlRating + pitcher.StuffRating + pitcher.ArmRating;
    int batter_quality = batter.PowerRating + batter.HittingRating + batter.SpeedRating;

    if ((pitcher_quality - batter_quality) >= 90)
    {
      if (MonoInstance<BaseballSim>.instance.GetIDForChangeBatter(true) != 0)
        return true;
    }

    return false;
  }

  /// <summary>
  /// The batter info is shown only for a bunt or steal choice. A possible pinch hitter alone does
  /// not make it show.
  /// </summary>
  public bool ShouldShowBatterInfo()
  {
    if (ShouldBunt() || ShouldSteal())
    {
      return true;
    }

    return false;
  }

  bool ShouldPickOff()
  {
    if (AppManager.instance.isTutorials)
    {
      return false;
    }
    else
    {
      if (AppManager.instance.ActiveGame.ManOnBase(1) && !AppManager.instance.ActiveGame.ManOnBase(2))
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Compares the pitcher's remaining vitality with his full vitality. Through inning 5 a change
  /// needs a ratio below 0.2, and after that below 0.4. For example, 30 of 100 gives 0.3, which
  /// triggers a change only from inning 6 on.
  /// </summary>
  bool ShouldChangePitcher()
  {
    if (AppManager.instance.isTutorials)
    {
      return false;
    }
    bool changePitch = false;
    float rate = AppManager.instance.ActiveGame.PitchingTeam.CurrentPitcherVitality * 1.0f / AppManager.instance.GetVitality(AppManager.instance.ActiveGame.PitchingTeam.Pitcher);
    int inning = AppManager.instance.ActiveGame.Scoreboard.Inning;

    if (inning <= 5)
    {
      if (rate < 0.2f)
      {
        changePitch = true;
      }
    }
    else
    {
      if (rate < 0.4f)
      {
        changePitch = true;
      }
    }

    // No change is made when BaseballSim offers no replacement, which is signalled by ID 0.
    if (changePitch && MonoInstance<BaseballSim>.instance.GetIDForChangePitcher(true) == 0)
    {
      changePitch = false;
    }
    return changePitch;
  }

  void HomeAction()
  {
    GlobeData.nextScene = 0;
    Application.LoadLevel("loading");
  }

  void SettingAction()
  {

  }

  void ResumeAction()
  {

  }

  public void StartPrePitchInThrow()
  {
    Instance.isStartInThrow = true;
    MonoInstance<UIPlaying>.instance.ShowChoicePitch();
  }

  /// <summary>
  /// While isPickOff is still set from an earlier pick-off in this play cycle, another pick-off
  /// runs instead of a pitch.
  /// </summary>
  public void StartPrePitchInHit()
  {
    if (isPickOff)
    {
      StartPickOff();
    }
    else
    {
      StartThrowPitch();
      MonoInstance<UIPlaying>.instance.dialogGame.spriteBoxInHit.SetActiveRecursively(true);
    }
  }

  /// <summary>
  /// A pick-off costs the pitcher 1 vitality. Its outcome is decided before FieldingManager plays
  /// it out, and FieldingManager gets whether the runner is safe.
  /// </summary>
  public void StartPickOff()
  {
    isPickOff = true;
    AppManager.instance.ActiveGame.PitchingTeam.CurrentPitcherVitality--;

    MonoInstance<GameControl>.instance.SetTransition(Transition.BallInAir);
    MonoInstance<CameraManager>.instance.SetHit();

    MonoInstance<BaseballSim>.instance.DetermineIfRunnerPickOffSafely();
    MonoInstance<FieldingManager>.instance.StartPickOff(MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.SafeOnPickoff);
  }

  public void UpdateStatesAfterWildPitchOrPassedBall()
  {
    MonoInstance<FieldingManager>.instance.StartBaserunnersOnWildPitchOrPassedBall();
    MonoInstance<FieldingManager>.instance.StartFieldersAtBeginningOfSteal();
  }

  /// <summary>
  /// Runs once before each pitch to set up its outcome. The expected at-bat style is always
  /// computed, and then one side's automatic choice is made for the current game style.
  /// </summary>
  public void BeforeThrowBall()
  {
    var innings = AppManager.instance.StoreManager.myTeamData.InningsPlayed;
    MonoInstance<BaseballSim>.instance.ComputeAndSetAtBatExpectedStyle(
        MonoInstance<FieldingManager>.instance.Pitcher.Data,
        MonoInstance<FieldingManager>.instance.Batter.Data,
        innings);

    if (gameStyle == EGameStyle.HitBall)
    {
      // In HitBall style the user bats, so the pitcher's type and target are chosen here. In the
      // other style, BaseballSim decides whether a runner steals.
      MonoInstance<FieldingManager>.instance.Pitcher.determinePitchTypeAndTarget(innings);
    }
    else
    {
      isStealing = MonoInstance<BaseballSim>.instance.ShouldStealInThrow();
    }

    // Resets only the wild-pitch and passed-ball flags. isHitByPitch is not reset here and relies
    // on the reset at the end of HandleHitBallPlayEnd.
    flagWildPitch = false;
    flagPassedBall = false;

    if (AppManager.instance.isTutorials)
    {
    }
    else
    {
      // Outside tutorials, and only when nobody is stealing, at most one special event is chosen,
      // checked in order: wild pitch, then passed ball, then hit-by-pitch.
      if (!isStealing)
      {
        if (MonoInstance<BaseballSim>.instance.ShouldThePitcherThrowAWildPitch(MonoInstance<FieldingManager>.instance.Pitcher.Data))
        {
          flagWildPitch = true;
        }
        else if (MonoInstance<BaseballSim>.instance.ShouldTheCatcherAllowAPassedBall())
        {
          flagPassedBall = true;
        }
        else if (MonoInstance<BaseballSim>.instance.ShouldBatterBeHitByAPitch(MonoInstance<FieldingManager>.instance.Pitcher.Data, MonoInstance<FieldingManager>.instance.Batter.Data, false))
        {
          isHitByPitch = true;
        }
      }

    }

    // A steal decides its outcome right away. A wild pitch or passed ball sets hitResult directly.
    // A hit-by-pitch retargets the pitch at the batter.
    if (isStealing)
    {
      MonoInstance<BaseballSim>.instance.DetermineIfRunnerStealsSafely();
    }
    else if (flagWildPitch)
    {
      MonoInstance<BaseballSim>.instance.hitResult = BaseballSim.EHitResult.WildPitch;
    }
    else if (flagPassedBall)
    {
      MonoInstance<BaseballSim>.instance.hitResult = BaseballSim.EHitResult.PassedBall;
    }
    else if (isHitByPitch)
    {
      MonoInstance<FieldingManager>.instance.Pitcher.OverridePitchTypeAndTargetForHitByPitch(MonoInstance<FieldingManager>.instance.Batter);
    }
  }

  /// <summary>
  /// The batter may back away only when no hit-by-pitch is planned and he has neither swung nor
  /// already backed away. The ball must be within 6 on x or z, and the pitch target must be above
  /// 3.
  /// </summary>
  public bool IsBackAway()
  {
    bool isValidCond = !isHitByPitch && !didSwing && !didBackAway;
    if (!isValidCond)
    {
      return false;
    }

    if (MonoInstance<FieldingManager>.instance.Ball.transform.position.x < 6.0f || MonoInstance<FieldingManager>.instance.Ball.transform.position.z < 6.0f)
    {
      if (MonoInstance<FieldingManager>.instance.Pitcher.fVerticalTarget > 3.0f)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// The ball must come within 3 on x or z for a planned hit-by-pitch to trigger. DidHitByPitch
  /// then waits until it is within 0.5.
  /// </summary>
  public bool IsHitByPitch()
  {
    if (isHitByPitch && !didHitByPitch)
    {
      if (MonoInstance<FieldingManager>.instance.Ball.transform.position.x < 3.0f || MonoInstance<FieldingManager>.instance.Ball.transform.position.z < 3.0f)
      {
        return true;
      }
    }
    return false;
  }

  public bool DidHitByPitch()
  {
    if (didHitByPitch)
    {
      if (MonoInstance<FieldingManager>.instance.Ball.transform.position.x < 0.5f || MonoInstance<FieldingManager>.instance.Ball.transform.position.z < 0.5f)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Forces the hit result to hit-by-pitch and relaunches the ball from its current position along
  /// (1, 0, 1) at 45 degrees. The spin outputs are thrown away, and runners advance as on a walk
  /// with the value 1.4.
  /// </summary>
  public void StartHitByPitch()
  {
    MonoInstance<BaseballSim>.instance.ForceHitResultToHitByPitch();
    Vector3 curveAxis = Vector3.zero;
    float spin = 0.0f;
    MonoInstance<BaseballSim>.instance.DetermineHitBallPhysicsFromHitResultThenLaunchBall(
      MonoInstance<FieldingManager>.instance.Ball.CurrentPosition(),
      new Vector3(1.0f, 0, 1.0f),
      45.0f,
      out curveAxis,
      out spin);

    MonoInstance<FieldingManager>.instance.StartBaserunnersAfterWalk(true, 1.4f);
  }

  /// <summary>
  /// Settles the state after each play and picks the next transition. All per-play flags are
  /// cleared at the end, except where a tutorial branch returns early.
  /// </summary>
  public void HandleHitBallPlayEnd()
  {
    MonoInstance<UIPlaying>.instance.HideBaseRun();

    if (AppManager.instance.isTutorials)
    {
      if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
      {
        // On the third tutorial batting pitch, this logs whether the user swung and resets
        // uniforms and the scoreboard to an empty bottom half. It then restarts and returns before
        // the flags are cleared.
        if (AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 3)
        {
          if (didSwing)
          {
            Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 41);
          }
          else
          {
            Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 40);
          }

          // Reset Color
          MonoInstance<PlayerOutfitManager>.instance.TransitionClothes(GlobeData.UniformHomeID, GlobeData.UniformVisitingID, true);
          AppManager.instance.ActiveGame.Scoreboard.InningHalf = EInningHalf.Bottom;
          AppManager.instance.ActiveGame.Scoreboard.Strikes = 0;
          AppManager.instance.ActiveGame.Scoreboard.Balls = 0;
          AppManager.instance.ActiveGame.Scoreboard.Outs = 0;
          AppManager.instance.ActiveGame.Scoreboard.PlayerOnFirst = -1;
          AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond = -1;
          AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird = -1;
          AppManager.instance.ActiveGame.PlayStyle = EPlayStyle.InningOfStart;
          MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
          return;
        }
      }
      else
      {
        // In the pitching tutorial, the first pitch ends the tutorial.
        if (AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 1)
        {
          MonoInstance<GameControl>.instance.SetTransition(Transition.EndOfTutorials);
          return;
        }
      }
    }

    // A hit result restarts the play with PlayStyle Nothing, without advancing the batter or
    // touching the count here.
    if (MonoInstance<BaseballSim>.instance.IsHitResult())
    {
      MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
      AppManager.instance.ActiveGame.PlayStyle = EPlayStyle.Nothing;
    }
    else if (isStealing || isPickOff || flagPassedBall || flagWildPitch)
    {
      if (AppManager.instance.ActiveGame.Scoreboard.Outs >= 3)
      {
        AppManager.instance.ActiveGame.Scoreboard.Strikes = 0;
        AppManager.instance.ActiveGame.Scoreboard.Balls = 0;

        if (AppManager.instance.ActiveGame.IsGameNowOver())
        {
          MonoInstance<GameControl>.instance.SetTransition(Transition.EndOfGame);
        }
        else
        {
          MonoInstance<BaseballSim>.instance.CreditTeamPitcherWithInningPitchedForFatigueComputation();
          MonoInstance<GameControl>.instance.SetTransition(Transition.EndOfInning);
          AppManager.instance.ActiveGame.PlayStyle = EPlayStyle.InningOfStart;
        }
      }
      else
      {
        AppManager.instance.ActiveGame.PlayStyle = EPlayStyle.Nothing;
        MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
      }
    }
    else
    {
      if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Top)
      {
        // Any other outcome ends the at-bat, so the batting team's order moves on and wraps after
        // 9. For example, slot 8 goes to 9 and then becomes 0. The top half advances the visitors
        // and the bottom half the home team.
        AppManager.instance.ActiveGame.VisitingTeam.NextBatterSlot++;
        if (AppManager.instance.ActiveGame.VisitingTeam.NextBatterSlot >= 9)
        {
          AppManager.instance.ActiveGame.VisitingTeam.NextBatterSlot = 0;
        }
      }
      else
      {
        AppManager.instance.ActiveGame.HomeTeam.NextBatterSlot++;
        if (AppManager.instance.ActiveGame.HomeTeam.NextBatterSlot >= 9)
        {
          AppManager.instance.ActiveGame.HomeTeam.NextBatterSlot = 0;
        }
      }

      AppManager.instance.ActiveGame.Scoreboard.Strikes = 0;
      AppManager.instance.ActiveGame.Scoreboard.Balls = 0;
      AppManager.instance.ActiveGame.PlayStyle = EPlayStyle.ChangeBatter;
      // With three or more outs, the game either ends or moves to the next inning. Otherwise the
      // next batter comes up through Restart.
      if (AppManager.instance.ActiveGame.Scoreboard.Outs >= 3)
      {
        if (AppManager.instance.ActiveGame.IsGameNowOver())
        {
          MonoInstance<GameControl>.instance.SetTransition(Transition.EndOfGame);
        }
        else
        {
          MonoInstance<GameControl>.instance.SetTransition(Transition.EndOfInning);
          AppManager.instance.ActiveGame.PlayStyle = EPlayStyle.InningOfStart;
        }
      }
      else
      {
        MonoInstance<GameControl>.instance.SetTransition(Transition.Restart);
      }
    }

    // These resets run on every path except the early tutorial returns, so a new play starts
    // without bunt, steal, pick-off or hit-by-pitch carried over.
    isStealing = false;
    isPickOff = false;
    isBunting = false;
    isHitByPitch = false;
  }

  public bool IsBunting
  {
    get { return isBunting; }
  }

  public bool IsStealing
  {
    get { return isStealing; }
  }

  public bool IsPickOff
  {
    get { return isPickOff; }
  }
}
