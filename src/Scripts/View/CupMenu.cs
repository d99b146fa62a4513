/*
 * Shows the player's progress through a four-round cup bracket. OnEnter first makes sure the team
 * has cup progress, building it from storage at the stored difficulty and saving it if it is
 * missing, and only then calls UpdateItem, which reads that data without a null check. UpdateItem
 * colours and hides the bracket from the round number, then shows the difficulty pips and the
 * prize icon.
 */
using UnityEngine;



public class CupMenu : ShellMenu 
{
	public UISprite[] line1;
	public UISprite[] line2;
	public UISprite[] line3;
	public UISprite[] line4;
	
	public UILabel[] name1;
	public UILabel[] name2;
	public UILabel[] name3;
	public UILabel[] name4;
	
	public GameObject[] labelWin;
	public GameObject[] bgGray;
	public GameObject[] bgYellow;
	public GameObject[] difficultY;
	public UILabel difficultNum;
	
	public RewardItem reward;
	public UILabel[] labelRound;
	public UISprite[] spriteArrow;
	
	public override void OnEnter ()
	{
		base.OnEnter();
		MonoInstance<TutorialsManager>.instance.SetFirstCup();
		if(AppManager.instance.StoreManager.myTeamData.cupData == null)
		{
			AppManager.instance.StoreManager.myTeamData.cupData = AppManager.instance.StorageManager.GetMyCupData(AppManager.instance.StoreManager.myTeamData.cupDiffNum);
			AppManager.instance.StoreManager.Save();
		}
		UpdateItem();
	}
	
	/// <summary>
	/// The round number splits the bracket three ways: indices below it are finished rounds, the
	/// index equal to it is the current match, and indices above it are future rounds. Every
	/// per-round array is indexed at [round], so the round must lie between 0 and 3 here.
	/// </summary>
	void UpdateItem()
	{
		MyCupData cup = AppManager.instance.StoreManager.myTeamData.cupData;
		int round = cup.roundNum;
		// The four separate inspector fields are gathered into jagged arrays so that one loop
		// index can select a whole round.
		UISprite[][] lines = new UISprite[4][];
		UILabel[][] names = new UILabel[4][];
		
		lines[0] = line1;
		lines[1] = line2;
		lines[2] = line3;
		lines[3] = line4;
		
		names[0] = name1;
		names[1] = name2;
		names[2] = name3;
		names[3] = name4;
		
		for(int i = 0; i < round; i++)
		{
			// Only elements 0, 1 and 4 of each bracket line are recoloured; any other sprites in a
			// line keep their editor colour.
			lines[i][0].color =  new Color(0.91f,0.58f,0.1f);
			lines[i][1].color =  new Color(0.91f,0.58f,0.1f);
			lines[i][4].color =  new Color(0.91f,0.58f,0.1f);
		}
		
		for(int i = round; i < 4; i++)
		{
			lines[i][0].color =  Color.white;
			lines[i][1].color =  Color.white;
			lines[i][4].color =  Color.white;
		}
		
		// For a finished round the player's name fills both outer slots and the opponent comes
		// from rosterData[i]. For example, with round 2, rounds 0 and 1 are filled, round 2 shows
		// the player against rosterData[2], and round 3 is hidden, so rosterData needs at least
		// round+1 entries.
		for(int i = 0; i < round; i++)
		{
			names[i][0].color =  new Color(0.91f,0.58f,0.1f);
			names[i][2].color =  new Color(0.91f,0.58f,0.1f);
			names[i][0].text = GlobeData.UserName;
			names[i][1].text = cup.rosterData[i].Name;
			names[i][2].text = GlobeData.UserName;
		}
		
		names[round][0].color =  new Color(0.91f,0.58f,0.1f);
		names[round][0].text = GlobeData.UserName;
		names[round][1].text = cup.rosterData[round].Name;
		names[round][2].gameObject.SetActiveRecursively(false);
		
		for(int i = round + 1; i < 4; i++)
		{
			names[i][0].gameObject.SetActiveRecursively(false);
			names[i][1].gameObject.SetActiveRecursively(false);
			names[i][2].gameObject.SetActiveRecursively(false);
		}
		
		// Finished rounds lose the yellow background. The current round loses the gray background
		// and the win label, and future rounds lose the win label and the yellow background.
		for(int i = 0; i < round; i++)
		{
			bgYellow[i].gameObject.SetActiveRecursively(false);
		}
		
		bgGray[round].gameObject.SetActiveRecursively(false);
		labelWin[round].gameObject.SetActiveRecursively(false);
		
		for(int i = round + 1; i < 4; i++)
		{
			labelWin[i].gameObject.SetActiveRecursively(false);
			bgYellow[i].gameObject.SetActiveRecursively(false);
		}
		
		// Arrows and round labels are dimmed gray for past rounds, orange for the current round
		// and white for rounds still ahead.
		for(int i = 0; i < round; i++)
		{
			spriteArrow[i].color = new Color(0.35f,0.35f,0.35f);
			labelRound[i].color = new Color(0.35f,0.35f,0.35f);
		}
		
		spriteArrow[round].color = new Color(0.91f,0.58f,0.1f);
		labelRound[round].color = new Color(0.91f,0.58f,0.1f);
		
		for(int i = round + 1; i < 4; i++)
		{
			spriteArrow[i].color = Color.white;
			labelRound[i].color = Color.white;
		}
		
		UpdateReward();
		UpdateDiffcult();
	}
	
	/// <summary>
	/// Lights the first num of eight pips. For example, num 3 turns on indices 0 to 2 and turns off
	/// indices 3 to 7; any value of 8 or more lights all eight.
	/// </summary>
	void UpdateDiffcult()
	{
		int num = AppManager.instance.StoreManager.myTeamData.cupDiffNum;
		for(int i = 0; i < 8 ; i++)
		{
			if(i <= num - 1)
			{
				difficultY[i].SetActiveRecursively(true);
			}
			
			else 
			{
				difficultY[i].SetActiveRecursively(false);
			}
		}
		
		difficultNum.text = "DIFFICULTY:" + num;
	}
	
	/// <summary>
	/// Maps the cup prize to one of nine icon slots. Shoes use the last digit of the id minus one
	/// (id 12 gives slot 1), gloves use the same value shifted by 3 (id 21 gives slot 3), chips use
	/// slot 8 and anything else uses slot 7. Every other slot is turned off before the chosen one
	/// is shown.
	/// </summary>
	void UpdateReward()
	{ 
		RewardData re = AppManager.instance.StoreManager.myTeamData.cupReward;
		int dataId;
		
		if(re.type == (int)RewardType.SHOES)
		{
			dataId = re.id%10 -1;
		}
		
		else if(re.type == (int)RewardType.GLOVE)
		{
			dataId = re.id%10 -1 + 3;
		}
		
		else if(re.type == (int)RewardType.CHIP)
		{
			dataId = 8;
		}
		
		else {
			dataId = 7;
		}
		
		for(int i = 0; i < 9; i++)
		{
			if(i != dataId)
			{
				reward.obj[i].SetActiveRecursively(false);
			}
		}
		
		reward.obj[dataId].SetActiveRecursively(true);
		reward.labelNum.text = "X"+ re.num;
	}
}
