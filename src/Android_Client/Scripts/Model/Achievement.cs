public class Achievement {
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Achievement"/> class.
	/// </summary>
	/// <param name='iID'>
	/// IID.
	/// </param>
	/// <param name='strNameID'>
	/// Describes the achievement.
	/// </param>
	/// <param name='achType'>
	/// The type of achievement this is.
	/// </param>
	/// <param name='iBronze'>
	/// I bronze.
	/// </param>
	/// <param name='iSilver'>
	/// I silver.
	/// </param>
	/// <param name='iGold'>
	/// I gold.
	/// </param>
	public Achievement(int iID, string strNameID, EAchievements achType, int iBronze, int iSilver, int iGold, EAchSortCategory sortCat)
	{
		ID = iID;
		NameID = strNameID;
		Type = achType;
		
		iNeededForBronze = iBronze;
		iNeededForSilver = iSilver;
		iNeededForGold = iGold;
		
		sortCategory = sortCat;
	}
	public int ID { get; set; }
	public int iNeededForBronze { get; set; }		
	public int iNeededForGold { get; set; }
	public int iNeededForSilver { get; set; }
	public string NameID { get; set; }
	public EAchSortCategory sortCategory { get; set; }
	public EAchievements Type { get; set; }
}
