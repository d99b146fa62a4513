/*
 * Runs a timed batting challenge as a per-frame state machine. Update counts the clock down,
 * pitches a new ball every five seconds, and waits in throwball until Hit() predicts a bat-ball
 * contact. At the contact moment DetermineChallenge picks a random distance and speed, limits it
 * by the wall found by raycast, and relaunches the ball. On landing the hit is judged out or not,
 * scored and added to the streak, then pitching resumes after two seconds. When the clock expires,
 * UpdateDataInEnd stores the record, task progress and money.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HitChallenge : MonoInstance<HitChallenge>
{
    /// <summary>
    /// The only states this class sets are throwball, hitInAir, hitLand and gameOver; gameOver has
    /// no case in Update, so once reached only the clock and its display keep updating.
    /// </summary>
    public enum ChallengeState {
        throwball,
        hitInAir,
        hitLand,
        showStart,
        showInfo,
        gameOver
    };

	public Batter Batter;
	public Pitcher Pitcher;
	public Ball Ball;

    private Vector3 PitchingRubberPos = new Vector3(11.89f, 0f, 11.89f);
    /// <summary>
    /// Starting negative makes the first throwball frame pitch at once; it is set to 5 after each
    /// pitch and back to -1 after each landing pause.
    /// </summary>
    private float throwBallTime = -1;
    /// <summary>
    /// Challenge length in seconds, copied into challengeTime at Start.
    /// </summary>
    private float gameTime = 100;

	/// <summary>
	/// Filled by reference from BaseballSim in Hit(), then read by StartHitBall once the ball
	/// reaches the contact time.
	/// </summary>
	private float hitBallTime;
	private float hitAngle;
	private Vector3 hitPosition;
	private Vector3 hitDirection;
    /// <summary>
    /// Set by Hit() when contact is predicted; cleared by Init before every pitch and again after
    /// the landing pause.
    /// </summary>
    private bool didHit;

    // The pitch that will be thrown
    //
	private List<Vector3> targetTrajectory;
	/// <summary>
	/// Flight time of the pitch, written together with targetTrajectory by ThrowPitch and passed to
	/// LaunchBall.
	/// </summary>
	private float targetTime;
	private float landTime;
    private float challengeTime;
    private int hitScore;
    /// <summary>
    /// Count of consecutive hits that were not outs; it is reported to the task system and reset to
    /// zero after an out or after a pitch that was not hit.
    /// </summary>
    private int hitStreakNum;
    /// <summary>
    /// Becomes true once the current pitch produces a counted hit; it is checked when the next
    /// pitch starts to decide whether the streak ends.
    /// </summary>
    private bool isHit;
	
	private ChallengeState state;

	private Vector3 targetRotationAxis;
	private float targetRotationSpeed;
	/// <summary>
	/// Direction of the hit in the XZ plane, in degrees, derived from the landing offset in
	/// DetermineChallenge.
	/// </summary>
	public float fCameraRelativeHitAngle;
    public float fFinalHitAngleUsed;

    /// <summary>
    /// Hit distance chosen in DetermineChallenge and later used for scoring and the result display.
    /// </summary>
    float fDistance;
    /// <summary>
    /// Seconds left until the ball reaches the predicted contact point; counted down in Update.
    /// </summary>
    public float fDidHitTime = -1;
    public bool isHomeRun = false;

    /// <summary>
    /// Sideways offset profile passed to ApplyTrajectoryOffsetCurved after a hit: zero at both
    /// ends, with -2 in x at the middle entry.
    /// </summary>
    Vector2[] AfterHitCurve = new Vector2[] 
    {   
        new Vector2( 0f, 0.0f),
        new Vector2(-1.5f, 0.0f),
        new Vector2(-2f*1.0f, 0.0f),
        new Vector2(-1.5f, 0.0f),
        new Vector2(0f,   0.0f),
    };
	
    /// <summary>
    /// Prepares the first pitch through Init, then starts the clock and zeroes the score and
    /// streak.
    /// </summary>
    void Start()
	{
        Init();

        state = ChallengeState.throwball;
        challengeTime = gameTime;

        hitScore = 0;
        hitStreakNum = 0;
        isHit = false;


        Platform.FlurryLogEvent(Flurry.BatterChallenge, FlurryType.GamePlay, 0);
	}
	
	/// <summary>
	/// Runs at Start and again before every pitch. Each run resets player positions, hands the ball
	/// back to the pitcher, hides the trail, clears didHit, resets the camera, refreshes the record
	/// display and replays the crowd sound. The first-start flag is checked each time but logged
	/// only once.
	/// </summary>
	void Init()
	{
        if (!AppManager.instance.StoreManager.settingData.FirstBatterChallengeStart)
        {
            AppManager.instance.StoreManager.settingData.FirstBatterChallengeStart = true;
            Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstBatterChallengeStart, 0);
        }
        
        // Players are taken from PlayerOutfitManager only when Batter was not assigned on this
        // component.
        if (Batter == null)
        {
            Batter = PlayerOutfitManager.instance.Batter;
            Pitcher = PlayerOutfitManager.instance.Pitcher;
        }

        // The trail stays hidden until PitcherThrewBall enables it.
        Ball.GetComponent<TrailRenderer>().enabled = false;

		Batter.InitPosition(0);
		Pitcher.InitPosition(PitchingRubberPos);

		Batter.SetHandedness( EHandedness.Right );
		Batter.SetFacing(Player.FacingState.FacePitchingRubber);
	    Pitcher.SetFacing(Player.FacingState.FaceHomePlate);

        Pitcher.ModelInfo.Animator[AnimationName.idleThrow].wrapMode = WrapMode.Loop;
	    Pitcher.ModelInfo.Animator.Play(AnimationName.idleThrow);
		Pitcher.ForceBallToPlayer( Ball );

        didHit = false;

        if (CameraManager.instance != null)
        {
            CameraManager.instance.Reset();
        }
        
        AppManager.instance.StoreManager.myTeamData.tutorialsData.firstChallengeKick = true;

        UIPlaying.instance.InitRecord(AppManager.instance.StoreManager.myTeamData.ChallengeRecrod);
        AudioManager.instance.PlaySound(SoundIds.CrowdNormal);
	}
	
	void Update()
	{
        // The clock runs in every state, but the challenge can end only once play is back in
        // throwball.
        challengeTime -= Time.deltaTime;
        UIPlaying.instance.UpdateChallenge(challengeTime);
        switch (state)
        {
            case ChallengeState.throwball:
                if (challengeTime < 0)
                {
                    print("game Over");
                    UpdateDataInEnd();
                    state = ChallengeState.gameOver;
                    break;
                }
                // After a predicted contact, wait until the ball reaches the contact moment, then
                // switch it to the hit flight.
                if (didHit)
                {
                    if (fDidHitTime > 0)
                    {
                        fDidHitTime -= Time.deltaTime;                        
                        if (fDidHitTime <= 0)
                        {
                            AudioManager.instance.PlaySound(SoundIds.BattingBigHit);
                            AudioManager.instance.PlaySound(SoundIds.CrowdBatting2);

                            StartHitBall();
                            state = ChallengeState.hitInAir;
                        }
                    }
                }
                else
                {
                    throwBallTime -= Time.deltaTime;
                    if (throwBallTime < 0)
                    {
                        throwBallTime = 5.0f;
                        // A new pitch with isHit still false means the previous pitch was not hit,
                        // so the streak is reported and reset; on the very first pitch this
                        // reports a streak of 0.
                        if (!isHit)
                        {   
                            UpdateLevelDataInHit();
                            hitStreakNum = 0;
                        }
                        isHit = false;

                        StartThrowPitch();
                    }
                }
                
                break;
            case ChallengeState.hitInAir:
                
                 if (Ball.HasLanded())
                 {
                     bool isOut = false;

                     // Fair landings count unless BaseballSim overrides them as a grounder; foul
                     // landings are outs unless BaseballSim overrides them.
                     if (Ball.IsLandingPositionFair()) 
                     {
                         if (BaseballSim.instance.ShouldWeOverrideAFairLandingSpotOnAGrounder(Ball)) 
                         {
                            isOut = true;
                         }
                     } 
                     else 
                     {
                         if (!BaseballSim.instance.ShouldWeOverrideAFoulLandingSpotOnAGrounder(Ball)) 
                         {
                             isOut = true;
                         }
                     }

                     int score = 0;

                     if (!isOut)
                     {
                         isHit = true;
                         hitStreakNum ++;

                         // The streak is incremented first, so the first hit of a run scores with
                         // no streak bonus.
                         score = GetScore(hitStreakNum, fDistance, isHomeRun);

                         hitScore += score;

                         UIPlaying.instance.UpdateScore(hitScore);
                     }
                     else
                     {
                         // The streak is reported before it is zeroed, so the task system sees its
                         // final length.
                         UpdateLevelDataInHit();
                         hitStreakNum = 0;
                     }

                     if (isOut)
                     {
                     }
                     else if (isHomeRun)
                     {
                         AudioManager.instance.PlaySound(SoundIds.CrowdBigHit2);
                         AudioManager.instance.PlaySound(SoundIds.HomeRun);
                     }
                     else
                     {
                         AudioManager.instance.PlaySound(SoundIds.CrowdHit);
                         AudioManager.instance.PlaySound(SoundIds.Hit);
                     }

                     UIPlaying.instance.ShowResult(isOut, fDistance, score, hitStreakNum, isHomeRun);

                     landTime = 2;
                     state = ChallengeState.hitLand;
                 }
                    
                break;

            case ChallengeState.hitLand:
                landTime -= Time.deltaTime;
                if (landTime < 0)
                {
                    // Clearing didHit and setting throwBallTime negative makes the next throwball
                    // frame pitch immediately.
                    didHit = false;
                    throwBallTime = -1;

                    state = ChallengeState.throwball;
                }
                break;

		}
	}

    /// <summary>
    /// The multiplier starts at 1, adds 0.5 for a home run, and adds a streak bonus from 0.1 at a
    /// streak of 2 up to 0.5 at 6 or more. The product with the distance is scaled by 3.28 and
    /// truncated. Example: a streak of 3 at distance 100 without a home run gives 1.2 * 100 * 3.28
    /// = 393.6, returned as 393. A home run on a streak of 1 at the fixed 120 gives 590.
    /// </summary>
    public int GetScore(int hitStreakNum, float dis, bool isHomeRun)
    {   
        float s = 1.0f;

        if (isHomeRun)
        {
            s += 0.5f;
        }

        if (hitStreakNum >= 6)
        {
            s += 0.5f;
        }
        else if (hitStreakNum >= 5)
        {
            s += 0.4f;
        }
        else if (hitStreakNum >= 4)
        {
            s += 0.3f;
        }
        else if (hitStreakNum >= 3)
        {
            s += 0.2f;
        }
        else if (hitStreakNum >= 2)
        {
            s += 0.1f;
        }


        int score = (int)(s * dis * 3.28f);

        return score;
    }
	
	/// <summary>
	/// Starts the swing and asks BaseballSim whether the bat will meet the ball, filling the hit
	/// fields by reference. A contact time earlier than the ball's current time is treated as a
	/// miss. Otherwise Update counts fDidHitTime down to the contact moment.
	/// </summary>
	public void Hit()
	{
        AudioManager.instance.PlaySound(SoundIds.BatterSwingStrong);

		Batter.StartSwing();
		
		didHit = BaseballSim.instance.CalculateBatBallCollision(Ball, Batter.Bat,  ref hitBallTime, ref hitAngle, ref hitPosition, ref hitDirection);

        if (didHit)
        {
            fDidHitTime = hitBallTime - Ball.CurrentTime();
            if (fDidHitTime < 0)
            {
                didHit = false;
            }
        }
	}

    /// <summary>
    /// Calls Init before every pitch, then passes PitcherThrewBall to the pitcher as the callback
    /// that launches the ball.
    /// </summary>
    public void StartThrowPitch()
    {
        Init();
        
        Pitcher.StartThrowPitch(PitcherThrewBall);
    }

	/// <summary>
	/// ThrowPitch must run before LaunchBall because it fills targetTrajectory and targetTime;
	/// every pitch is a right-handed fastball aimed at the same target-box point.
	/// </summary>
	public void PitcherThrewBall()
	{
        int iArmRating = 80;

		ThrowPitch(2f, 2f, EPitchType.Fastball, EHandedness.Right, iArmRating);

		// Make it leave the pitcher's hand
		LaunchBall(targetTrajectory, targetTime);

		Pitcher.ReleaseBall();

        AudioManager.instance.PlaySound(SoundIds.PitcherStrong);

        // The trail is shown only at Medium quality or above.
        if (QualityManager.CurrentQuality >= QualityManager.Quality.Medium)
        {
            Ball.GetComponent<TrailRenderer>().enabled = true;
        }
	}

	public void LaunchBall( List<Vector3> trajectory, float flightDuration)
	{
		Ball.Launch(trajectory,  flightDuration, 0f);
	}

	public void ThrowPitch( float targetX, float targetY, EPitchType type, EHandedness hand, int  iArmRating)
	{   
        iArmRating = iArmRating / 10;

		// Calculate the target's release point
	    Vector3 targetReleasePoint;
		Vector3 actualReleasePoint = Pitcher.GetReleasePosition();
		float accuracyModifier = 0;
		
		// The target point comes from the sim's target box, and the pitch starts at the pitcher's
		// actual release position; the trajectory list is rebuilt on every pitch.
		targetReleasePoint = BaseballSim.instance.targetBox.CalculateTargetWorldPoint( targetX, targetY );
		
		targetTrajectory = new List<Vector3>();

		TrajectoryManager.CalculateTrajectory( targetTrajectory, ref targetTime, actualReleasePoint, targetReleasePoint, type, accuracyModifier, 25f);
	}

	public void StartHitBall()
    {
        // Cleared before DetermineChallenge, which may set it again.
        isHomeRun = false;
        DetermineChallenge( hitPosition, hitDirection, hitAngle );
		CameraManager.instance.StartHitBall();
	}

    /// <summary>
    /// Builds the post-hit flight. It picks a random distance (50 to 120) and speed (30 to 40),
    /// limits the distance by the wall along the hit angle, and lands the ball at ground level
    /// relative to the contact point.
    /// </summary>
    private void DetermineChallenge(Vector3 v3BallStartPos, Vector3 v3HitDirection, float fHitAngle) 
    {
        // Angle fun - Unity coordinate swap y/z
        //
        Vector3 hitDir = Quaternion.Euler( 0,  -fHitAngle, 0 ) * Vector3.right;

        Vector3 endPos = Vector3.zero;

        float speed;

        fDistance = UnityEngine.Random.Range(50f, 120f);

        speed = UnityEngine.Random.Range(30f, 40f);

        // 预设飞行时间
        float hitTimet = fDistance / speed;

        // The wall distance is measured from the field origin, while the landing point is offset
        // from the ball's start position.
        Vector3 fenceHit = GetWallPosAndHeight(fHitAngle);

        float fFenceDistance = fenceHit.magnitude;

        // Example with a wall 100 away: a roll of 115 becomes a home run at 120, a roll of 105 is
        // held to 100 at the wall, and a roll of 80 stays 80.
        if (fDistance > fFenceDistance + 10)
        {
            fDistance = 120;
            isHomeRun = true;
        }
        else if (fDistance > fFenceDistance)
        {
            fDistance = fFenceDistance;
        }

        fFinalHitAngleUsed = fHitAngle;
        // hitDir turns from +X toward +Z as the angle grows, so 0 degrees lands along +X and 90
        // degrees along +Z.
        endPos.x = hitDir.x * fDistance;
        endPos.y = 0;
        endPos.z = hitDir.z * fDistance;
        endPos.x += v3BallStartPos.x;
        endPos.z += v3BallStartPos.z;

        Vector3 diff = endPos - v3BallStartPos;

        // Converts the landing offset back into an XZ angle using the arctangent of absolute
        // values plus quadrant fixes. This matches Atan2(z, x), except that the third quadrant
        // comes out as 180 to 270, and a zero x always gives 90. Example: (-1, 1) gives 45 +
        // 2*(90-45) = 135, (-1, -1) gives 225, and (1, -1) gives -45.
        if (diff.x == 0)
        {
            fCameraRelativeHitAngle = 90;
        }
        else
        {
            bool xNegative = false;
            bool zNegative = false;

            if (diff.x < 0)
            {
                diff.x = -diff.x;
                xNegative = true;
            }

            if (diff.z < 0)
            {
                diff.z = -diff.z;
                zNegative = true;
            }

            fCameraRelativeHitAngle = Mathf.Atan(diff.z / diff.x) * Mathf.Rad2Deg;

            if (xNegative && zNegative)
            {
                fCameraRelativeHitAngle += 180;
            }
            else if (xNegative)
            {
                fCameraRelativeHitAngle += 2 * (90 - fCameraRelativeHitAngle);
            }
            else if (zNegative)
            {
                fCameraRelativeHitAngle = -fCameraRelativeHitAngle;
            }
        }

        LaunchBallAfterHit(v3BallStartPos, endPos, speed);
    }

    /// <summary>
    /// Flight time and the gravity arc come from TrajectoryManager for the given speed; the arc is
    /// bent by AfterHitCurve before the ball is launched along it.
    /// </summary>
    public void LaunchBallAfterHit( Vector3 ballStartPos, Vector3 target, float speed )
    {
        float hitTime = 0;
        hitTime = TrajectoryManager.CalculateTotalTime(ballStartPos, target, speed);

        List<Vector3> points = new List<Vector3>();

        TrajectoryManager.CalculateGravityTrajectory(points, ballStartPos, target, speed);
        
        TrajectoryManager.ApplyTrajectoryOffsetCurved(points, AfterHitCurve, 1f);

        Ball.Launch(points, hitTime, 0f);
    }


    /// <summary>
    /// Casts from 0.1 above the origin against the in-field and foul wall layers, up to 1000 units,
    /// and returns the hit point. RotateTowards turns +X toward +Z by the angle, which matches
    /// hitDir for 0 to 90 degrees. With no hit it returns (300, 100, 300), about 436 long, which
    /// exceeds every rolled distance, so no home run is possible.
    /// </summary>
    public Vector3 GetWallPosAndHeight(float angle)
    {
        RaycastHit hit;
        Vector3 posSpace = Vector3.up * 0.1f;
        Vector3 hitDirection = Vector3.RotateTowards(Vector3.right, Vector3.forward, angle * Mathf.Deg2Rad, 0);

        int mask1 = 1 << LayerMask.NameToLayer("CollisionInFieldWall");
        int mask2 = 1 << LayerMask.NameToLayer("CollisionFoulWall");
        if (Physics.Raycast(posSpace, hitDirection, out hit, 1000, mask1 | mask2))
        {
            return hit.point;
        }

        return new Vector3(300, 100, 300);
    }

    public void ShowPause()
    {
        UIPlaying.instance.ShowPause(SettingAction, HomeAction, ResumeAction);
    }

    /// <summary>
    /// Records the menu as the next scene before loading the "loading" scene.
    /// </summary>
    void HomeAction()
    {
        GlobeData.nextScene = (int)EScene.Menu;
        Application.LoadLevel("loading");
    }

    void SettingAction()
    {
    }

    void ResumeAction()
    {
    }

    /// <summary>
    /// Reports the current streak, so callers must call it before zeroing hitStreakNum.
    /// </summary>
    void UpdateLevelDataInHit()
    {
        MyLevelDataAndDailyTask myTask = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;

        myTask.UpdateLevelUpAndDailyTask(ETask.HitStreakInChallenge, hitStreakNum);
    }

    /// <summary>
    /// Runs when the clock expires during throwball. It reports the final streak, and a score
    /// strictly above the stored record replaces it, so a tie is not a new record. The score is
    /// reported as task progress, and money grows by hitScore/10 with integer division (393 adds
    /// 39) before everything is saved.
    /// </summary>
    void UpdateDataInEnd()
    {
        if (!AppManager.instance.StoreManager.settingData.FirstBatterChallengeFinish)
        {
            AppManager.instance.StoreManager.settingData.FirstBatterChallengeFinish = true;
            Platform.FlurryLogEvent(Flurry.First, FlurryType.FirstBatterChallengeFinish, 0);
        }

        UpdateLevelDataInHit();

        if (hitScore > AppManager.instance.StoreManager.myTeamData.ChallengeRecrod)
        {
            AppManager.instance.StoreManager.myTeamData.ChallengeRecrod = hitScore;

            UIPlaying.instance.ShowEndOfChallenge(hitScore, true);
        }
        else
        {
            UIPlaying.instance.ShowEndOfChallenge(hitScore, false);
        }

        MyLevelDataAndDailyTask myTask = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
        myTask.UpdateLevelUpAndDailyTask(ETask.ScoreInChallenge, hitScore);

        AppManager.instance.StoreManager.myTeamData.money += hitScore / 10;
        AppManager.instance.StoreManager.Save();
        Platform.ShowFeatureView();
        Platform.ShowFullScreenSmall();
    }
}
