/// <summary>
/// Fills the new-season greeting with the stored user name and the team's season year, so a year of
/// 2016 gives "Welcome to 2016 Season!".
/// </summary>
public class DialogNewSeason : UIDialog
{
	
	public UILabel labelName;
	
	public UILabel labelWelcome;
	
	public UILabel labelInfo;
	
	public void Setup()
	{
		this.labelName.text = GlobeData.UserName;
		int seasonYears = AppManager.instance.StoreManager.myTeamData.seasonYears;
		this.labelWelcome.text = "Welcome to " + seasonYears + " Season!";
	}
}
