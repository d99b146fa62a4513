/*
 * Shows the end-of-tutorials UI on entry. It requests no transition itself, so leaving it depends
 * on transitions requested elsewhere.
 */
using UnityEngine;

/// <summary>
/// Show end of tutorials state.
/// 该状态表示所有的引导进行完毕
/// </summary>
public class ShowEndOfTutorialsState : FSMState
{
	public ShowEndOfTutorialsState()
	{
		stateID = StateID.ShowEndOfTutorials;
	}

	public override void Act()
	{
	}

	public override void Reason()
	{
	}

	public override void DoBeforeEntering()
	{
		MonoInstance<UIPlaying>.instance.ShowEndOfTutorials();
	}

	public override void DoBeforeLeaving()
	{
	}
}
