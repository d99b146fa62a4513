using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The transitions between the match states. NullTransition means none is pending.
/// </summary>
public enum Transition
{
    NullTransition = 0,
    BatterInfo, PitherInfo, ThrowBall, ShowChange, Restart, BallInAir, HitBall, HitLose, HitByPitch,
    ProcessFinish, Stealing, WildPitch, PickOff, CaughtOnFly, ErrorBall, HitLand, HitInfield, HitOutfield,
    WatingInfield, GoExtraBase, EndOfInning, EndOfGame, EndOfTutorials
}

/// <summary>
/// One id per match state.
/// </summary>
public enum StateID
{
    ReadyState, ShowBatterInfo, ShowPitcherInfo, ShowChange, ShowChooseStrategy, ThrowBallState, BallInTheAirState,
    HitInAirState, PostPitch, HitByPitch, Stealing, WildPitch, PickOff, CaughtOnFlyState, ErrorBall, HitLand,
    FieldedInfield, FieldedOutfield, BaseWithBall, WatingField, GoExtraBase, FinishState, ShowEndOfInning,
    ShowEndOfGame, ShowEndOfTutorials
}

/// <summary>
/// A match state: which state each of its transitions leads to, and what it does every frame.
/// </summary>
public abstract class FSMState
{
    protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
    public StateID stateID;

    public void AddTransition(Transition trans, StateID id)
    {
        map[trans] = id;
    }

    public bool GetOutputState(Transition trans, out StateID id)
    {
        return map.TryGetValue(trans, out id);
    }

    public virtual void DoBeforeEntering() { }

    public virtual void DoBeforeLeaving() { }

    /// <summary>Decides whether the state should hand over to another.</summary>
    public abstract void Reason();

    /// <summary>Runs the state for one frame.</summary>
    public abstract void Act();
}

/// <summary>
/// The match's state machine: the first state added is the current one; a transition leaves it and enters the
/// state that the transition names.
/// </summary>
public class FSMSystem
{
    private List<FSMState> states = new List<FSMState>();
    private FSMState currentState;

    public FSMState CurrentState { get { return currentState; } }

    public void AddState(FSMState s)
    {
        states.Add(s);
        if (currentState == null)
        {
            currentState = s;
        }
    }

    public void PerformTransition(Transition trans)
    {
        StateID id;
        if (!currentState.GetOutputState(trans, out id))
        {
            Debug.LogError("FSM: state " + currentState.stateID + " has no transition " + trans);
            return;
        }
        FSMState next = states.Find(s => s.stateID == id);
        currentState.DoBeforeLeaving();
        currentState = next;
        currentState.DoBeforeEntering();
    }
}
