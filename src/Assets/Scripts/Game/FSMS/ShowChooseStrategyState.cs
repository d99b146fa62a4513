/*
 * Registers the ShowChooseStrategy state ID. Every override is empty, so entering or updating this
 * state changes nothing.
 */
using UnityEngine;

/// <summary>
/// Show choose strategy state.
/// </summary>
public class ShowChooseStrategyState : FSMState
{
	public ShowChooseStrategyState()
	{
		stateID = StateID.ShowChooseStrategy;
	}

	public override void Act()
	{
	}

	public override void Reason()
	{
	}

	public override void DoBeforeEntering()
	{

	}

	public override void DoBeforeLeaving()
	{
	}
}
