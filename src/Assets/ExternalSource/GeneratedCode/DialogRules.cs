/// <summary>
/// Switches between a rules page and a rewards page, each with a highlighted tab button. Setup
/// opens on rules, and both tab actions play a click before switching.
/// </summary>
public class DialogRules : UIDialog
{
	
	public UnityEngine.GameObject rules;
	
	public UnityEngine.GameObject rewards;
	
	public UnityEngine.GameObject buttonRulesYellow;
	
	public UnityEngine.GameObject buttonRulesBlack;
	
	public UnityEngine.GameObject buttonRewardsYellow;
	
	public UnityEngine.GameObject buttonRewardsBlack;
	
	public void Setup()
	{
		MonoInstance<TutorialsManager>.instance.SetHandFalse();
		this.SetIsRules(true);
		this.rewards.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// True shows rules with the rules tab yellow and the rewards tab black; false inverts all six
	/// objects.
	/// </summary>
	private void SetIsRules(bool flag)
	{
		this.rules.SetActiveRecursively(flag);
		this.rewards.SetActiveRecursively(!flag);
		this.buttonRulesYellow.SetActiveRecursively(flag);
		this.buttonRulesBlack.SetActiveRecursively(!flag);
		this.buttonRewardsYellow.SetActiveRecursively(!flag);
		this.buttonRewardsBlack.SetActiveRecursively(flag);
	}
	
	public void RulesAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		this.SetIsRules(true);
	}
	
	public void RewardsAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		this.SetIsRules(false);
	}
}
