/*
 * Closes a half-inning. Entry sets isFinish, and one second later the pitcher is credited with the
 * inning, outs and bases are cleared, and the end-of-inning display is shown. Leaving flips the
 * half-inning, swaps the uniforms and saves, so the scoreboard only moves on once this state is
 * left.
 */
using UnityEngine;

/// <summary>
/// 该状态用于显示结束的局
/// </summary>
public class ShowEndOfInningState : FSMState
{
    public ShowEndOfInningState()
    {
        stateID = StateID.ShowEndOfInning;
    }

    public override void Act()
    {

    }

    public override void Reason()
    {

    }

    public override void DoBeforeEntering()
    {
        GameplayManager.Instance.isFinish = true;
		MonoInstance<GameControl>.instance.SetTransition(1f, Init);

	}

	private void Init()
	{
		// Runs through the one-second delayed transition set up on entry, so this reset happens
		// one second after entering.
		MonoInstance<BaseballSim>.instance.CreditTeamPitcherWithInningPitchedForFatigueComputation();

		AppManager.instance.ActiveGame.Scoreboard.Outs = 0;
		AppManager.instance.ActiveGame.Scoreboard.PlayerOnFirst = -1;
		AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond = -1;
		AppManager.instance.ActiveGame.Scoreboard.PlayerOnThird = -1;

		GameplayManager.Instance.ShowEndOfInning();
	}

    public override void DoBeforeLeaving()
    {
        GameplayManager.Instance.isFinish = false;
        // Top becomes Bottom in the same inning. Bottom becomes Top and increases Inning and
        // InningsPlayed, so the bottom of 3 becomes the top of 4. The two uniform IDs are passed
        // in swapped order for the two cases.
        if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Top)
        {
            MonoInstance<PlayerOutfitManager>.instance.TransitionClothes(GlobeData.UniformHomeID, GlobeData.UniformVisitingID, isPlayDoorBell:true);
            AppManager.instance.ActiveGame.Scoreboard.InningHalf = EInningHalf.Bottom;
        }
        else if (AppManager.instance.ActiveGame.Scoreboard.InningHalf == EInningHalf.Bottom)
        {
            MonoInstance<PlayerOutfitManager>.instance.TransitionClothes(GlobeData.UniformVisitingID, GlobeData.UniformHomeID, isPlayDoorBell:true);
            AppManager.instance.ActiveGame.Scoreboard.Inning++;
            AppManager.instance.ActiveGame.Scoreboard.InningHalf = EInningHalf.Top;
            AppManager.instance.StoreManager.myTeamData.InningsPlayed++;
        }
        
        AppManager.instance.StoreManager.Save();
    }
}
