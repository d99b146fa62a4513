/*
 * On entry, GameplayManager shows the side change. The state never requests a transition itself,
 * so leaving it depends on other code.
 */
using UnityEngine;

/// <summary>
/// 该状态用于显示攻守交换
/// </summary>
public class ShowChangeState : FSMState
{
	public ShowChangeState()
	{
		stateID = StateID.ShowChange;
	}

	public override void Act()
	{
	}

	public override void Reason()
	{
	}

	public override void DoBeforeEntering()
	{
		GameplayManager.Instance.ShowChange();
	}

	public override void DoBeforeLeaving()
	{
	}
}
