/*
 * Drives a baserunner or batter-runner through a queue of StateInfo steps. The public AddQueue
 * methods build a play by appending steps through the Queue helpers. Each Update counts down the
 * swing and celebrate timers, starts the dive or slide animation near the target base, and asks
 * IsCurrentTaskFinished whether the current step is done. When it is, AdvanceTasksQueue takes the
 * next step, or goes idle on an empty queue, and OnNewState issues the movement, facing or
 * animation calls for it. Finished running steps record their base in lastBaseTouched and
 * FieldingManager.currentManOnBase, and the wait steps poll the static flags shared by all
 * runners.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Runner : Player
{
    protected float baseRunningAccel;

    /// <summary>
    /// Index into FieldingManager.BaseRunningTrajectory of the point the current rounding leg heads
    /// for, taken from Base_Running_Start_Index for the leg's target base.
    /// </summary>
    protected int baseRunningCurvePosLast;

    /// <summary>
    /// Shared by every Runner: DelayUntilBallCaught steps stay unfinished until this is true.
    /// Nothing in this class sets or clears it.
    /// </summary>
    public static bool bBallCaught;

    /// <summary>
    /// Shared by every Runner and polled by DelayUntilBallDropsIn steps. Nothing in this class sets
    /// or clears it.
    /// </summary>
    public static bool bBallDroppedIn;

    /// <summary>
    /// Base index given to InitPosition; SetIdle reuses it as the target base of the idle step.
    /// </summary>
    protected int currentBase;

    /// <summary>
    /// Step being executed; replaced by AdvanceTasksQueue or SetIdle, and checked for null in
    /// Update before use.
    /// </summary>
    protected StateInfo currentState;

    /// <summary>
    /// Time.time when the current DelayTime step started; the step ends once Time.time passes this
    /// plus the step's duration.
    /// </summary>
    private float delayStartTime;

    /// <summary>
    /// If a player gets thrown out between base, without ever reaching a base, this keeps track the last base they were on
    /// so they can advance from that base,
    /// </summary>
    public int lastBaseTouched;

    /// <summary>
    /// Set when the slide or dive animation starts so it plays once; only Init and InitPosition
    /// clear it, so at most one slide or dive starts per placement.
    /// </summary>
    protected bool slideStarted;

    /// <summary>
    /// Seconds left before a DelayUntilSwingEnd step ends; OnNewState sets 0.5, Update counts it
    /// down, and the step finishes once it drops below zero.
    /// </summary>
    private float swingTime;

    /// <summary>
    /// Seconds left in a Celebrate step; set to 2 by OnNewState and counted down in Update.
    /// </summary>
    private float celebrateTime;

    /// <summary>
    /// Kinds of step a runner can execute. Idle, RunReady and the facing steps finish on the first
    /// check after they start; running steps wait for the movement, and the wait steps wait for a
    /// flag or timer.
    /// </summary>
    public enum RunnerState
    {
        Idle = 0,
        RunReady = 1,
        RunToBaseStraight = 2,
        RunToBaseStraightWithSuperAcceleration = 3,
        RunToBaseWithRounding = 4,
        DelayUntilBallCaught = 5,
        DelayUntilBallDropsIn = 6,
        DelayTime = 7,
        GoHalfwayToBase = 8,
        GoALittleBitTowardBase = 9,
        ReturnToBench = 10,
        ReadyToTagUpFromBase = 11,
        FaceBall = 12,
        FaceRunningDirection = 13,
        FaceHomePlate = 14,
        FaceFirstBase = 15,
        FacePitchingRubber = 16,
        DelayUntilSwingEnd = 17,
        DiveIntoBase = 18,
        Celebrate = 19,
    }

    /// <summary>
    /// One queued step. The constructor stores a quarter of the given speed, so callers pass values
    /// like 35 and OnNewState compares against the quarter: 35 becomes 8.75 and 45 becomes 11.25.
    /// For FaceRunningDirection, duration only matters as zero or nonzero.
    /// </summary>
    protected class StateInfo
    {
        public float duration;
        public bool slide;
        public float speed;
        public RunnerState state;
        public bool stopOnTarget;
        public int targetBase;

        public StateInfo(RunnerState state, float speed, int targetBase, float duration, bool slide = false, bool stopOnTarget = false)
        {
            this.state = state;
            this.speed = speed * 0.25f;
            this.targetBase = targetBase;
            this.duration = duration;
            this.slide = slide;
            this.stopOnTarget = stopOnTarget;
        }
    }

    /// <summary>
    /// Steps waiting to run, in order; AdvanceTasksQueue takes index 0 next.
    /// </summary>
    private List<StateInfo> statesQueue = new List<StateInfo>();

    /// <summary>
    /// Set by QueueReturnToBenchBatter so that the bench step, when it starts, has the batter drop
    /// the bat once and then clears the flag.
    /// </summary>
    private bool isBatter;

    /// <summary>
    /// Moves to the next step and starts it. With an empty queue SetIdle installs an Idle step;
    /// Idle reports finished on every check, so Update calls this each frame while idle and a step
    /// queued while idle starts on the next frame.
    /// </summary>
    private void AdvanceTasksQueue()
    {
        if (statesQueue.Count > 0)
        {
            currentState = statesQueue[0];
            statesQueue.RemoveAt(0);
        }
        else
        {
            SetIdle();
        }
        OnNewState();
    }

    /// <summary>
    /// Target base of the last queued step, or of the current step when the queue is empty. Steps
    /// that do not move use it so their targetBase follows the run queued ahead of them.
    /// </summary>
    private int GetLastTargetBase()
    {
        if (statesQueue.Count > 0)
        {
            return statesQueue[statesQueue.Count - 1].targetBase;
        }
        return currentState.targetBase;
    }

    /// <summary>
    /// Starts as an Idle step at base 0; statesQueue is not cleared here.
    /// </summary>
    public override void Init(PlayerData data)
    {
        base.Init(data);

        currentState = new StateInfo(RunnerState.Idle, 0, 0, 0, false, false);
        currentBase = 0;
        lastBaseTouched = 0;
        slideStarted = false;
    }

    /// <summary>
    /// Places the runner at the leading position for baseIndex and drops any queued steps through
    /// SetIdle, making baseIndex both the current and the last touched base.
    /// </summary>
    public virtual void InitPosition(int baseIndex)
    {
        currentBase = baseIndex;
        base.InitPosition(FieldingManager.LeadingPositions[baseIndex]);
        SetIdle();
        lastBaseTouched = baseIndex;
        slideStarted = false;
    }

    /// <summary>
    /// Polled every Update for the current step. It also has side effects: RunReady starts the run
    /// animation here, since OnNewState does nothing for it, and finished running, tag-up and dive
    /// steps record their base as reached.
    /// </summary>
    private bool IsCurrentTaskFinished()
    {
        switch (currentState.state)
        {
            case RunnerState.RunReady:
                CrossfadeAnimation(AnimationName.run, 0.2f);
                return true;
            case RunnerState.RunToBaseStraight:
            case RunnerState.RunToBaseStraightWithSuperAcceleration:
            case RunnerState.RunToBaseWithRounding:
            case RunnerState.ReadyToTagUpFromBase:
                if (!currentRunningTaskFinished)
                    return false;

                // Rounding legs also count their base as reached. A batter's first rounding leg
                // starts with lastBaseTouched 0, so it gets acceleration 45; the straight run to
                // the same base that follows starts with lastBaseTouched already 1.
                lastBaseTouched = currentState.targetBase;
                FieldingManager.currentManOnBase[currentState.targetBase] = true;
                return true;
            case RunnerState.DelayUntilBallCaught:
                if (!bBallCaught)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case RunnerState.DelayUntilBallDropsIn:
                if (!bBallDroppedIn)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case RunnerState.DelayTime:
                // Strictly greater, so even a zero duration lasts until a later frame.
                if (Time.time > delayStartTime + currentState.duration)
                {
                    return true;
                }
                return false;
            case RunnerState.GoHalfwayToBase:
                if (!currentRunningTaskFinished)
                    return false;
                return true;
            case RunnerState.GoALittleBitTowardBase:
                if (!currentRunningTaskFinished)
                    return false;
                return true;
            case RunnerState.ReturnToBench:
                if (!currentRunningTaskFinished)
                    return false;
                return true;
            case RunnerState.DelayUntilSwingEnd:
                if (swingTime < 0)
                {
                    return true;
                }
                return false;
            case RunnerState.DiveIntoBase:
                if (!currentRunningTaskFinished)
                    return false;
                lastBaseTouched = currentState.targetBase;
                FieldingManager.currentManOnBase[currentState.targetBase] = true;
                return true;
            case RunnerState.Celebrate:
                if (celebrateTime > 0)
                    return false;
                return true;
        }
        // Idle and every facing step fall through here and count as finished at once.
        return true;
    }

    /// <summary>
    /// Issues the commands that start the step just made current. The straight-run and tag-up cases
    /// break out of the switch to share the RunTo call at the end; every other case returns from
    /// its own branch.
    /// </summary>
    private void OnNewState()
    {
        // Local acceleration handed to RunTo; the field of the same name is not touched here.
        float baseRunningAccel;
        float runningSpeed;
        switch (currentState.state)
        {
            case RunnerState.RunToBaseStraight:
            case RunnerState.RunToBaseStraightWithSuperAcceleration:
            case RunnerState.ReadyToTagUpFromBase:
                // 11.25 is the stored quarter of 45, which among the queue methods here only
                // QueueRunToBaseWithSuperAcceleration passes, and that step gets 13.5. Other
                // straight runs and tag-ups get 12.
                if (currentState.speed == 11.25f)
                {
                    if (currentState.state == RunnerState.RunToBaseStraightWithSuperAcceleration)
                    {
                        baseRunningAccel = 13.5f;
                    }
                    else
                    {
                        baseRunningAccel = 35;
                    }
                }
                else
                {
                    baseRunningAccel = 12;
                }
                break;
            case RunnerState.RunToBaseWithRounding:
                // 8.75 is the stored quarter of the fast rounding speed 35; the slow 17 is stored
                // as 4.25 and gets acceleration 12.
                if (currentState.speed == 35 * 0.25f)
                {
                    baseRunningAccel = 13.5f;
                }
                else
                {
                    baseRunningAccel = 12;
                }
                // A rounding leg heads for a point on the trajectory curve chosen by its target
                // base, not for the base itself, and always passes false where straight runs pass
                // stopOnTarget.
                baseRunningCurvePosLast = FieldingManager.Base_Running_Start_Index[currentState.targetBase];
                // A runner whose last touched base is index 0 gets acceleration 45, overriding the
                // speed-based choice; the shared tail applies the same rule to straight runs.
                if (lastBaseTouched == 0)
                    baseRunningAccel = 45f;
                RunTo(FieldingManager.BaseRunningTrajectory[baseRunningCurvePosLast], currentState.speed, baseRunningAccel, 0, false);
                return;
            case RunnerState.DelayUntilBallCaught:
            case RunnerState.DelayUntilBallDropsIn:
                PlayAnimation(AnimationName.idlePlayer);
                StopRunning(true);
                return;
            case RunnerState.DelayTime:
                delayStartTime = Time.time;
                return;
            case RunnerState.GoHalfwayToBase:

                // For target 0 the midpoint is taken between positions 4 and 3. The step's stored
                // speed is ignored: it always moves at speed 5 with acceleration 5.
                if (currentState.targetBase == 0)
                {
                    RunTo((FieldingManager.RunnerBasePositions[4] + FieldingManager.RunnerBasePositions[3]) * .5f, 5, 5, 0, true);
                }
                else
                {
                    RunTo((FieldingManager.RunnerBasePositions[currentState.targetBase] +
                        FieldingManager.RunnerBasePositions[currentState.targetBase - 1]) * 0.5f, 5, 5, 0, true);
                }
                return;
            case RunnerState.GoALittleBitTowardBase:
                // The unscaled values 35 or 17 go to RunTo here, where other running steps pass
                // the stored quarter speed.
                if (currentState.speed == 35 * 0.25f)
                {
                    runningSpeed = 35;
                    baseRunningAccel = 13.5f;
                }
                else
                {
                    runningSpeed = 17;
                    baseRunningAccel = 12;
                }
                RunTo(FieldingManager.ALittleBitTowardBase[currentState.targetBase], runningSpeed, baseRunningAccel, 0, true);
                return;
            case RunnerState.ReturnToBench:
                // Clearing the flag before dropping the bat means a later bench step does not drop
                // it again.
                if (isBatter)
                {
                    isBatter = false;
                    MonoInstance<FieldingManager>.instance.Batter.DropBat();
                }
                // Fixed bench point at speed 5 and acceleration 12; the queued speed of 20 is not
                // used.
                RunTo(new Vector3(-55, 0, 15), 5, 12, 0, true);
                return;
            case RunnerState.FaceBall:
                SetFacing(FacingState.FaceBall, 0.2f);
                return;
            case RunnerState.FaceRunningDirection:
                // QueueFaceRunningDirection stores 1 for a blended turn and 0 for an instant one;
                // the value only selects the 0.2 blend and adds no wait.
                if (currentState.duration != 0)
                {
                    SetFacing(FacingState.FaceRunDirection, 0.2f);
                    return;
                }
                SetFacing(FacingState.FaceRunDirection, 0);
                return;
            case RunnerState.FaceHomePlate:
                SetFacing(FacingState.FaceHomePlate, 0.2f);
                CrossfadeAnimation(AnimationName.idlePlayer, 0.2f);
                return;
            case RunnerState.FaceFirstBase:
                SetFacing(FacingState.FaceFirstBase, 0.2f);
                return;
            case RunnerState.FacePitchingRubber:
                SetFacing(FacingState.FacePitchingRubber, 0.2f);
                return;
            case RunnerState.DelayUntilSwingEnd:
                // Update counts this down, and IsCurrentTaskFinished ends the step once it goes
                // negative, about half a second later.
                swingTime = 0.5f;
                return;
            case RunnerState.DiveIntoBase:
                // A dive runs straight at the base with fixed speed 35 and acceleration 45, not
                // the queued 10; Update starts the dive animation once within 4 units of the base.
                RunTo(FieldingManager.RunnerBasePositions[currentState.targetBase], 35, 45, 0, false, true);
                SetFacing(FacingState.FaceRunDirection, 0.2f);
                return;
            case RunnerState.Celebrate:
                CrossfadeAnimation(AnimationName.celebrate, 0.2f);
                // Two seconds, counted down in Update; the step finishes when the timer reaches
                // zero or below.
                celebrateTime = 2f;
                return;
            default:
                return;
        }
        // Shared tail for straight runs and tag-ups. Example: a batter queued by QueueRunToBase(1,
        // true) has lastBaseTouched 0, so it runs at 8.75 with acceleration 45 instead of 12.
        if (lastBaseTouched == 0)
            baseRunningAccel = 45f;
        RunTo(FieldingManager.RunnerBasePositions[currentState.targetBase], currentState.speed, baseRunningAccel, 0, currentState.stopOnTarget);
        // The deceleration rate is set after RunTo. The queue methods force stopOnTarget true for
        // every sliding step.
        if (currentState.slide)
        {
            SetDecelerationRate(80);
        }
    }

    /// <summary>
    /// RunReady only starts the run animation and finishes on its first check; QueueRunToBase and
    /// QueueRunToBaseWithRounding put one before every run.
    /// </summary>
    public void QueueRunReady()
    {
        statesQueue.Add(new StateInfo(RunnerState.RunReady, 0, GetLastTargetBase(), 0, false, false));
    }

    /// <summary>
    /// Straight run to base 1 at 25.5, stored as 6.375, with acceleration 12, or 45 while
    /// lastBaseTouched is 0. No RunReady step goes before it.
    /// </summary>
    public void QueueBatterRunToBaseALittleSlowerThanNormal()
    {
        statesQueue.Add(new StateInfo(RunnerState.RunToBaseStraight, 25.5f, 1, 0, false, false));
    }

    /// <summary>
    /// Stores target base 0 rather than the last queued target.
    /// </summary>
    public void QueueCelebrate()
    {
        statesQueue.Add(new StateInfo(RunnerState.Celebrate, 0, 0, 0, false, false));
    }

    /// <summary>
    /// The wait is measured from when the step starts, not from when it is queued.
    /// </summary>
    public void QueueDelay(float duration)
    {
        statesQueue.Add(new StateInfo(RunnerState.DelayTime, 0, GetLastTargetBase(), duration, false, false));
    }

    public void QueueDelayUntilBallCaught()
    {
        statesQueue.Add(new StateInfo(RunnerState.DelayUntilBallCaught, 0, GetLastTargetBase(), 0, false, false));
    }

    public void QueueDelayUntilBallDropsIn()
    {
        statesQueue.Add(new StateInfo(RunnerState.DelayUntilBallDropsIn, 0, GetLastTargetBase(), 0, false, false));
    }

    public void QueueDelayUntilSwingEnd()
    {
        statesQueue.Add(new StateInfo(RunnerState.DelayUntilSwingEnd, 0, GetLastTargetBase(), 0, false, false));
    }

    public void QueueDiveIntoBase(int iBase)
    {
        statesQueue.Add(new StateInfo(RunnerState.DiveIntoBase, 10, iBase, 0, false, false));
    }

    public void QueueFaceBall()
    {
        statesQueue.Add(new StateInfo(RunnerState.FaceBall, 0, GetLastTargetBase(), 0, false, false));
    }

    public void QueueFaceFirstBase()
    {
        statesQueue.Add(new StateInfo(RunnerState.FaceFirstBase, 0, GetLastTargetBase(), 0, false, false));
    }

    public void QueueFaceHomePlate()
    {
        statesQueue.Add(new StateInfo(RunnerState.FaceHomePlate, 0, GetLastTargetBase(), 0, false, false));
    }

    public void QueueFacePitchingRubber()
    {
        statesQueue.Add(new StateInfo(RunnerState.FacePitchingRubber, 0, GetLastTargetBase(), 0, false, false));
    }

    /// <summary>
    /// The default turn blends over 0.2 seconds; instant stores duration 0 and turns without a
    /// blend.
    /// </summary>
    public void QueueFaceRunningDirection(bool instant = false)
    {
        float duration = 1;
        if (instant)
            duration = 0;
        statesQueue.Add(new StateInfo(RunnerState.FaceRunningDirection, 0, GetLastTargetBase(), duration, false, false));
    }

    /// <summary>
    /// Straight run to targetBase at 35 or 17, stored as 8.75 or 4.25. Both get acceleration 12, or
    /// 45 while lastBaseTouched is 0, and on arrival the base is marked occupied. No RunReady step
    /// is added.
    /// </summary>
    public void QueueGetReadyToTagUpFromBase(int targetBase, bool bFast)
    {
        if (bFast)
        {
            statesQueue.Add(new StateInfo(RunnerState.ReadyToTagUpFromBase, 35, targetBase, 0, false, false));
        }
        else
        {
            statesQueue.Add(new StateInfo(RunnerState.ReadyToTagUpFromBase, 17, targetBase, 0, false, false));
        }
    }

    /// <summary>
    /// When the step starts, fast means speed 35 with acceleration 13.5 and slow means 17 with
    /// acceleration 12.
    /// </summary>
    public void QueueGoALittleBitTowardBase(int targetBase, bool bFast)
    {
        if (bFast)
        {
            statesQueue.Add(new StateInfo(RunnerState.GoALittleBitTowardBase, 35, targetBase, 0, false, false));
        }
        else
        {
            statesQueue.Add(new StateInfo(RunnerState.GoALittleBitTowardBase, 17, targetBase, 0, false, false));
        }
        int num = statesQueue.Count - 1;
        while (num >= 0)
        {
            RunnerState state = statesQueue[num].state;
            switch (state)
            {
                case RunnerState.RunToBaseStraight:
                case RunnerState.RunToBaseStraightWithSuperAcceleration:
                case RunnerState.RunToBaseWithRounding:
                case RunnerState.GoHalfwayToBase:
                case RunnerState.ReturnToBench:
                case RunnerState.ReadyToTagUpFromBase:
                    break;

                default:
                    break;
            }
            statesQueue[num].stopOnTarget = false;
            return;
        }
    }

    /// <summary>
    /// The speed 35 stored here is not used when the step starts.
    /// </summary>
    public void QueueGoHalfwayToBase(int targetBase)
    {
        statesQueue.Add(new StateInfo(RunnerState.GoHalfwayToBase, 35, targetBase, 0, false, false));
    }

    public void QueueReturnToBench()
    {
        statesQueue.Add(new StateInfo(RunnerState.ReturnToBench, 20, GetLastTargetBase(), 0, false, false));
    }

    /// <summary>
    /// Same bench run as QueueReturnToBench, but marks the runner as the batter so the bat drops
    /// when the step starts rather than now.
    /// </summary>
    public void QueueReturnToBenchBatter()
    {
        isBatter = true;
        statesQueue.Add(new StateInfo(RunnerState.ReturnToBench, 20, GetLastTargetBase(), 0, false, false));
    }

    /// <summary>
    /// Queues RunReady and then a straight run. Speeds before quartering: 29 for a steal of third
    /// regardless of bFast, otherwise 35 fast or 20 slow. Asking for a slide forces bStopOnTarget
    /// true.
    /// </summary>
    public void QueueRunToBase(int targetBase, bool bFast, bool bSlide = false, bool bStopOnTarget = true, bool isStealThird = false)
    {
        QueueRunReady();
        if (bSlide)
        {
            bStopOnTarget = true;
        }
        if (isStealThird)
        {
            statesQueue.Add(new StateInfo(RunnerState.RunToBaseStraight, 29, targetBase, 0, bSlide, bStopOnTarget));
        }
        else if (bFast)
        {
            statesQueue.Add(new StateInfo(RunnerState.RunToBaseStraight, 35, targetBase, 0, bSlide, bStopOnTarget));
        }
        else
        {
            statesQueue.Add(new StateInfo(RunnerState.RunToBaseStraight, 20, targetBase, 0, bSlide, bStopOnTarget));
        }
    }

    /// <summary>
    /// Queues RunReady and a leg toward the curve point for targetBase at 35 or 17. bStopOnTarget
    /// is stored, but OnNewState does not pass it for rounding legs; the slide flag still drives
    /// the slide check in Update.
    /// </summary>
    public void QueueRunToBaseWithRounding(int targetBase, bool bFast, bool bSlide = false, bool bStopOnTarget = true)
    {
        QueueRunReady();
        if (bSlide)
        {
            bStopOnTarget = true;
        }
        if (bFast)
        {
            statesQueue.Add(new StateInfo(RunnerState.RunToBaseWithRounding, 35, targetBase, 0, bSlide, bStopOnTarget));
        }
        else
        {
            statesQueue.Add(new StateInfo(RunnerState.RunToBaseWithRounding, 17, targetBase, 0, bSlide, bStopOnTarget));
        }
    }

    /// <summary>
    /// Speed 45 is stored as 11.25, which OnNewState maps to acceleration 13.5, or 45 while
    /// lastBaseTouched is 0. No RunReady step is queued first.
    /// </summary>
    public void QueueRunToBaseWithSuperAcceleration(int targetBase, bool bSlide = false, bool bStopOnTarget = true)
    {
        if (bSlide)
        {
            bStopOnTarget = true;
        }
        statesQueue.Add(new StateInfo(RunnerState.RunToBaseStraightWithSuperAcceleration, 45, targetBase, 0, bSlide, bStopOnTarget));
    }

    /// <summary>
    /// Drops every queued step, stops the runner and installs an Idle step at currentBase.
    /// </summary>
    public void SetIdle()
    {
        statesQueue.Clear();
        StopRunning();
        currentState = new StateInfo(RunnerState.Idle, 0, currentBase, 0);
    }

    /// <summary>
    /// Counts down both timers, then handles the current step. The dive or slide animation starts
    /// within 4 units of the target base, where sqrMagnitude is under 16, and a finished step is
    /// replaced by the next in the same frame.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (swingTime > 0)
        {
            swingTime -= Time.deltaTime;
        }

        if (celebrateTime > 0)
        {
            celebrateTime -= Time.deltaTime;
        }

        if (currentState != null)
        {
            switch (currentState.state)
            {
                case RunnerState.DiveIntoBase:
                    {
                        var diff = cachedTransform.position - FieldingManager.RunnerBasePositions[currentState.targetBase];
                        if (diff.sqrMagnitude < 16 && !slideStarted)
                        {
                            PlayAnimation(AnimationName.dive);
                            slideStarted = true;
                        }
                        break;
                    }
            }
            // Applies to any step queued with the slide flag. Dive steps are queued without it, so
            // only the dive block above runs for them.
            if (currentState.slide)
            {
                var diff = cachedTransform.position - FieldingManager.RunnerBasePositions[currentState.targetBase];
                if (diff.sqrMagnitude < 16 && !slideStarted)
                {
                    MonoInstance<AudioManager>.instance.PlaySound(SoundIds.FielderSliding);
                    PlayAnimation(AnimationName.slide);
                    slideStarted = true;
                }
            }

            if (IsCurrentTaskFinished())
            {
                AdvanceTasksQueue();
            }
        }
    }

    /// <summary>
    /// STATE-CONTROL METHODS
    /// These methods initialize the sequences which run the player through a series of states
    /// </summary>
    /// 
    public void AddQueueBatterFlyOut()
    {
        // Fly-out for the batter: wait out the swing, turn toward first, take a rounding leg and a
        // straight run to first without stopping, wait for the catch, then head for the bench.
        QueueDelayUntilSwingEnd();
        QueueFaceRunningDirection();
        QueueRunToBaseWithRounding(1, false, false, false);
        QueueRunToBase(1, false, false, false);
        QueueDelayUntilBallCaught();
        QueueReturnToBench();
    }

    public void AddQueueBatterLineOut()
    {
        // Line-out: the batter only goes to the midpoint of positions 0 and 1, then leaves for the
        // bench once the ball is caught.
        QueueDelayUntilSwingEnd();
        QueueFaceRunningDirection();
        QueueGoHalfwayToBase(1);
        QueueDelayUntilBallCaught();
        QueueReturnToBench();
    }

    public void AddQueueBatterPopOut()
    {
        // Pop-out: a fast straight run to first without stopping, then the bench after the catch.
        QueueDelayUntilSwingEnd();
        QueueFaceRunningDirection();
        QueueRunToBase(1, true, false, false);
        QueueDelayUntilBallCaught();
        QueueReturnToBench();
    }

    public void AddQueueBatterHomeRun()
    {
        // Home run: each base from 1 to 4 gets a rounding leg and then a straight run, each
        // preceded by RunReady, for eight running steps and eight RunReady steps. The leg toward 4
        // stores stopOnTarget true, which rounding legs do not pass on.
        QueueDelayUntilSwingEnd();
        QueueFaceRunningDirection();
        QueueRunToBaseWithRounding(1, true, false, false);
        QueueRunToBase(1, true, false, false);
        QueueRunToBaseWithRounding(2, true, false, false);
        QueueRunToBase(2, true, false, false);
        QueueRunToBaseWithRounding(3, true, false, false);
        QueueRunToBase(3, true, false, false);
        QueueRunToBaseWithRounding(4, true);
        QueueRunToBase(4, true, false, false);
        QueueReturnToBench();
    }

    public void AddQueueBatterBase(int iBase)
    {
        // Only 1 and 2 are handled; any other value queues just the swing wait and the turn. Each
        // branch ends with a short, slow lead toward the next base and a slow run back that stops
        // on the base reached.
        QueueDelayUntilSwingEnd();
        QueueFaceRunningDirection();
        if (iBase == 1)
        {
            QueueRunToBase(1, true, false, false);
            QueueGoALittleBitTowardBase(2, false);
            QueueRunToBase(1, false);
            QueueFaceHomePlate();
        }
        else if (iBase == 2)
        {
            QueueRunToBaseWithRounding(1, true, false, false);
            QueueRunToBase(1, true, false, false);
            QueueRunToBaseWithRounding(2, true, false, false);
            QueueRunToBase(2, true, false, false);
            QueueGoALittleBitTowardBase(3, false);
            QueueRunToBase(2, false);
            QueueFaceHomePlate();
        }
    }

    /// <summary>
    /// These methods are to be called externally on a Runner class instance
    /// to set the state-sequence that you would like to have the object run through
    /// </summary>

    public void AddQueueRunnerBase(int iBase)
    {
        // Fast straight run that stops on iBase; reaching 4 ends at the bench, and any other base
        // ends facing home plate.
        QueueRunToBase(iBase, true, false);
        if (iBase == 4)
        {
            QueueReturnToBench();
        }
        else
        {
            QueueFaceHomePlate();
        }
    }

    public void AddQueueRunnerGoHalf(int iBase)
    {
        // Goes halfway toward iBase, waits for the catch, then runs slowly back to iBase - 1. For
        // iBase 1 the return target is base index 0.
        QueueGoHalfwayToBase(iBase);
        QueueDelayUntilBallCaught();
        QueueRunToBase(iBase - 1, false);
        QueueFaceHomePlate();
    }

    public void AddQueueRunnerGoALittle(int iBase)
    {
        // Leads off toward iBase, then heads back to iBase - 1 as a tag-up step that marks iBase -
        // 1 occupied on arrival, and waits for the catch.
        QueueGoALittleBitTowardBase(iBase, true);
        QueueGetReadyToTagUpFromBase(iBase - 1, true);
        QueueDelayUntilBallCaught();
        QueueFaceHomePlate();
    }

    public void AddQueueRunnerGetReadyToTagUpFromBase(int iBase)
    {
        // Fast straight run to iBase as a tag-up step with no RunReady before it, then waits for
        // the catch and faces home plate.
        QueueGetReadyToTagUpFromBase(iBase, true);
        QueueDelayUntilBallCaught();
        QueueFaceHomePlate();
    }

    public void AddQueueRunnerBaseToBench(int iBase1, int iBase2)
    {
        // Bases iBase1 through iBase2 - 1 are taken fast without stopping, and iBase2 is
        // approached slowly and stopped on. Example: (2, 4) runs 2 and 3 fast and 4 slow, then the
        // bench. When iBase1 is not below iBase2, only the final base is queued.
        for (int i = iBase1; i < iBase2; i++)
        {
            QueueRunToBaseWithRounding(i, true, false, false);
            QueueRunToBase(i, true, false, false);
        }
        QueueRunToBaseWithRounding(iBase2, false, false, false);
        QueueRunToBase(iBase2, false, false, true);
        QueueReturnToBench();
    }

    public void AddQueueRunnerHomeRun(int iBase)
    {
        // Each base from iBase through 4 gets a fast rounding leg and a straight run that does not
        // stop. Example: iBase 2 queues bases 2, 3 and 4, then the bench; with iBase above 4 only
        // the bench run is queued.
        for (int i = iBase; i <= 4; i++)
        {
            if (i == iBase)
            {
                QueueRunToBaseWithRounding(i, true, false, false);
                QueueRunToBase(i, true, false, false);
            }
            else
            {
                QueueRunToBaseWithRounding(i, true, false, false);
                QueueRunToBase(i, true, false, false);
            }
        }
        QueueReturnToBench();
    }

    public void AddQueueRunnerSingle(int iBase)
    {
        // Scoring at 4 is a stopping straight run plus a two-second celebration. Otherwise the
        // runner takes iBase, leads off slowly toward iBase + 1 and returns to stop on iBase.
        if (iBase == 4)
        {
            QueueRunToBase(iBase, true, false);
            QueueCelebrate();
            QueueReturnToBench();
        }
        else
        {
            QueueRunToBaseWithRounding(iBase, true, false, false);
            QueueRunToBase(iBase, true, false, false);
            QueueGoALittleBitTowardBase(iBase + 1, false);
            QueueRunToBase(iBase, false, false, true, false);
            QueueFaceHomePlate();
        }
    }

    public void AddQueueRunnerDouble(int iBase)
    {
        // With 4 the runner scores and goes to the bench; with 3 it takes third, then home, then
        // the bench. Any other value takes iBase and iBase + 1, stops on the latter and faces home
        // plate.
        if (iBase == 4)
        {
            QueueRunToBaseWithRounding(iBase, true);
            QueueRunToBase(iBase, true);
            QueueReturnToBench();
        }
        else if (iBase == 3)
        {
            QueueRunToBaseWithRounding(iBase, true, false, false);
            QueueRunToBase(iBase, true, false, false);
            QueueRunToBaseWithRounding(iBase + 1, true, false, false);
            QueueRunToBase(iBase + 1, true, false, true);
            QueueReturnToBench();
        }
        else
        {
            QueueRunToBaseWithRounding(iBase, true, false, false);
            QueueRunToBase(iBase, true, false, false);
            QueueRunToBaseWithRounding(iBase + 1, true, false, false);
            QueueRunToBase(iBase + 1, true, false, true, false);
            QueueFaceHomePlate();
        }
    }

    /// <summary>
    /// Also true while the runner is still moving toward the bench, not only once it is idle.
    /// </summary>
    public bool IsRunningOver()
    {
        return (currentState.state == RunnerState.ReturnToBench ||
            currentState.state == RunnerState.Idle);
    }
}
