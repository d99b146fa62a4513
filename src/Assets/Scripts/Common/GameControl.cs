/*
 * Drives each baseball play as a finite-state machine held in a singleton component. Start builds
 * every state and its transition table once. Each frame, Update lets the current state decide
 * (Reason) and then run (Act). States steer the flow by calling SetTransition on this instance,
 * either at once or after a delay that Update counts down. The delay is one shared timer, pending
 * transition and pending action, so a new delayed request replaces the timer of the one before.
 */
using UnityEngine;
using System;

public class GameControl : MonoInstance<GameControl>
{
    FSMSystem fsm;
    /// <summary>
    /// Seconds left on the pending delayed step. Only a positive value is counted down, so the
    /// default 0 and the -1 from Reset both mean nothing is pending.
    /// </summary>
    float fTime;
    Transition delayTransition;
    System.Action delayAction;

	// Use this for initialization
	public void Start ()
    {							
		MakeFSM ();
	}

    /// <summary>
    /// Clears every pending delay, so a delay left by the old state cannot fire in the new one.
    /// </summary>
    void Reset()
    {
        fTime = -1f;
        delayTransition = Transition.NullTransition;
        delayAction = null;
    }

    public void SetTransition(Transition t)
    {
        // Reset runs before PerformTransition, so a delay requested while the transition is being
        // performed is kept rather than wiped.
        Reset();
        fsm.PerformTransition(t);
    }

    /// <summary>
    /// Leaves delayAction as it is. If a transition and an action are both pending when the timer
    /// expires, Update performs only the transition.
    /// </summary>
    public void SetTransition(float time, Transition tran)
    {
        fTime = time;
        delayTransition = tran;
    }

    public void SetTransition(float time, System.Action action)
    {
        fTime = time;
        delayAction = action;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Reason may switch states. CurrentState is read again for Act, so Act runs on whichever
        // state is current afterwards.
        fsm.CurrentState.Reason();
        fsm.CurrentState.Act();

        // Example: SetTransition(1f, ...) at 60 frames per second subtracts about 0.0167 each
        // frame. It fires on the first frame fTime drops below zero, about a second later, and the
        // immediate transition then clears the timer through Reset.
        if (fTime > 0)
        {
            fTime -= Time.deltaTime;
            if (fTime < 0)
            {
                if (delayTransition != Transition.NullTransition)
                {
                    SetTransition(delayTransition);
                }
                else if (delayAction != null)
                {
                    delayAction();
                }
            }
        }
	}

    void MakeFSM()
    {
        fsm = new FSMSystem();

        FSMState s0 = new ThrowBallState();
        FSMState s1 = new HitInAirState();
        FSMState s2 = new FinishState();				        
        FSMState s4 = new ReadyState();	                    
        FSMState s5 = new BallInTheAirState();	                    
        FSMState s6 = new CaughtOnFlyState();
        FSMState s7 = new HitLandState();                        
        FSMState s8 = new FieldedInfieldState();         
        FSMState s9 = new FieldedOutfieldState();         
        FSMState s10 = new BaseWithBallState();               
        FSMState s11 = new WatingFieldState();                
        FSMState s12 = new PostPitchState();                  
        FSMState s13 = new ShowEndOfInningState();            
        FSMState s14 = new ShowBatterInfoState();             
        FSMState s15 = new ShowPitcherInfoState();
        FSMState s16 = new StealingState();                   
        FSMState s17 = new GoExtraBaseState();                
        FSMState s18 = new WildPitchState();                  
        FSMState s19 = new ErrorBallState();                  
        FSMState s20 = new HitByPitchState();                 
        FSMState s21 = new ShowEndOfGameState();              
        FSMState s22 = new ShowChangeState();                 
        FSMState s23 = new PickOffState();                    
        FSMState s24 = new ShowEndOfTutorialsState();         

        fsm.AddState(s4);
        fsm.AddState(s0);
        fsm.AddState(s1);
        fsm.AddState(s2);
        fsm.AddState(s5);
        fsm.AddState(s6);
        fsm.AddState(s7);
        fsm.AddState(s8);
        fsm.AddState(s9);
        fsm.AddState(s10);
        fsm.AddState(s11);
        fsm.AddState(s12);
        fsm.AddState(s13);
        fsm.AddState(s14);
        fsm.AddState(s15);
        fsm.AddState(s16);
        fsm.AddState(s17);
        fsm.AddState(s18);
        fsm.AddState(s19);
        fsm.AddState(s20);
        fsm.AddState(s21);
        fsm.AddState(s22);
        fsm.AddState(s23);
        fsm.AddState(s24);

        // Before a pitch, ReadyState may show batter or pitcher info or go straight to the throw.
        // The info screens lead to the throw or to ShowChange, and ShowPitcherInfo can also jump
        // straight to the ball in the air.
        s4.AddTransition(Transition.BatterInfo, StateID.ShowBatterInfo);
        s4.AddTransition(Transition.ThrowBall, StateID.ThrowBallState);
        s4.AddTransition(Transition.PitherInfo, StateID.ShowPitcherInfo);
        s15.AddTransition(Transition.ThrowBall, StateID.ThrowBallState);
        s14.AddTransition(Transition.ThrowBall, StateID.ThrowBallState);
        s15.AddTransition(Transition.ShowChange, StateID.ShowChange);
        s14.AddTransition(Transition.ShowChange, StateID.ShowChange);
        s22.AddTransition(Transition.ThrowBall, StateID.ThrowBallState);
        s22.AddTransition(Transition.Restart, StateID.ReadyState);
        s15.AddTransition(Transition.BallInAir, StateID.BallInTheAirState);

        // A pitch goes from throw to ball in the air, which ends as a hit, a hit-by-pitch, or
        // HitLose into PostPitch. PostPitch can branch to a steal, a wild pitch or a pick-off, and
        // each of these ends in FinishState.
        s0.AddTransition(Transition.BallInAir, StateID.BallInTheAirState);
        s5.AddTransition(Transition.HitBall, StateID.HitInAirState);
        s5.AddTransition(Transition.HitLose, StateID.PostPitch);
        s5.AddTransition(Transition.HitByPitch, StateID.HitByPitch);
        s20.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s12.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s12.AddTransition(Transition.Stealing, StateID.Stealing);
        s12.AddTransition(Transition.WildPitch, StateID.WildPitch);
        s12.AddTransition(Transition.PickOff, StateID.PickOff);

        s18.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s16.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s23.AddTransition(Transition.ProcessFinish, StateID.FinishState);


        s1.AddTransition(Transition.CaughtOnFly, StateID.CaughtOnFlyState);
        s1.AddTransition(Transition.ErrorBall, StateID.ErrorBall);
        s1.AddTransition(Transition.HitLand, StateID.HitLand);

        s19.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s6.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s7.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        // The same Transition can lead to different states. HitInfield from HitLand goes to
        // FieldedInfield, but from FieldedInfield and WatingField it goes to BaseWithBall, which
        // loops with WatingField through WatingInfield until the play is over.
        s7.AddTransition(Transition.HitInfield, StateID.FieldedInfield);
        s7.AddTransition(Transition.HitOutfield, StateID.FieldedOutfield);
        s7.AddTransition(Transition.ErrorBall, StateID.ErrorBall);

        s8.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s8.AddTransition(Transition.HitInfield, StateID.BaseWithBall);
        s10.AddTransition(Transition.WatingInfield, StateID.WatingField);
        s10.AddTransition(Transition.ProcessFinish, StateID.FinishState);        
        s11.AddTransition(Transition.HitInfield, StateID.BaseWithBall);
        s11.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s9.AddTransition(Transition.ProcessFinish, StateID.FinishState);

        s17.AddTransition(Transition.ProcessFinish, StateID.FinishState);
        s17.AddTransition(Transition.Restart, StateID.ReadyState);

        // FinishState is the hub after a play: extra-base choice, restart at ReadyState, or an end
        // screen. Of the end screens, only ShowEndOfInning gets a transition, Restart back to
        // ReadyState.
        s2.AddTransition(Transition.GoExtraBase, StateID.GoExtraBase);
        s2.AddTransition(Transition.Restart, StateID.ReadyState);
        s2.AddTransition(Transition.EndOfInning, StateID.ShowEndOfInning);
        s2.AddTransition(Transition.EndOfGame, StateID.ShowEndOfGame);
        s2.AddTransition(Transition.EndOfTutorials, StateID.ShowEndOfTutorials);

        s13.AddTransition(Transition.Restart, StateID.ReadyState);
    }
}
