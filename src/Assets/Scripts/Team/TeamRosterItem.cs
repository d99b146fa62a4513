/*
 * Shows one player row in the team roster. The row has handedness, three role-specific ratings,
 * name, position, photo, stars, a background chosen by overall rating and the player's roster
 * slot. Set stores the player id and two callbacks, then draws the row from the stored player
 * data. InfoAction and SwapAction call the stored callback with that id.
 */
using UnityEngine;

public class TeamRosterItem : MonoBehaviour
{
	public UILabel label1;
	public UILabel labelNum1;
	
	public UILabel label2;
	public UILabel labelNum2;
	
	public UILabel label3;
	public UILabel labelNum3;
	
	public UILabel label4;
	public UILabel labelNum4;
	
	public UILabel playerName;
	public UITexture playerImg;
	
	public UILabel labelPosition; 

	public UISprite[] stars; 
	public UISprite[] playerBg;
	public UILabel labelRosterPosition;

	public ControlStateController SwapInAnimationController;
	public ControlStateController SwapOutAnimationController;
		
	int playerID = 0;
	/// <summary>
	/// Callbacks supplied by whoever built the row; each takes the player id.
	/// </summary>
	System.Action<int> _InfoAction = null;
	System.Action<int> _SwapAction = null;
	
	public void InfoAction()
	{
		// A row set up without a callback ignores the button press instead of throwing.
		if(_InfoAction != null)
		{
			_InfoAction(playerID);
		}
	}
	
	public void SwapAction()
	{
		if(_SwapAction != null)
		{
			_SwapAction(playerID);
		}
	}
	
	public void Set(int playerId, System.Action<int> infoAction, System.Action<int> swapAction)
	{
		playerID = playerId;
		// cache actions to run on button press
		_InfoAction = infoAction;
		_SwapAction = swapAction;
		
		PlayerData player = AppManager.instance.StorageManager.GetPlayerByID(playerID);
		
		if (player.Handedness == EHandedness.Left)
		{
			// The first stat column always shows handedness, L for left and R for every other
			// value.
			labelNum1.text = "L";
		}
		else
		{
			labelNum1.text = "R";	
		}
		
		// Batters show power, hitting and speed; everyone else shows arm, control and stuff.
		if (player.IsBatter())
		{
			label1.text = "BAT";
			label2.text = "PWR";
			label3.text = "HIT";
			label4.text = "SPD";

			labelNum2.text = player.PowerRating.ToString();
			labelNum3.text = player.HittingRating.ToString();
			labelNum4.text = player.SpeedRating.ToString();
		}
		else
		{
			label1.text = "PITCH";
			label2.text = "ARM";
			label3.text = "CTL";
			label4.text = "STF";

			labelNum2.text = player.ArmRating.ToString();
			labelNum3.text = player.ControlRating.ToString();
			labelNum4.text = player.StuffRating.ToString();
		}
		
		
		playerName.text = player.PlayerName;
		labelPosition.text = Utils.Abbr(player.PlayerPosition);
		// The photo loads from Resources at "Player/<Photo>".
		playerImg.mainTexture = Resources.Load("Player/"+player.Photo) as Texture;
		Utils.SetStar(stars, player.OverallRating);
		Utils.SetPlayerBg(playerBg, player.OverallRating);
		// The roster position comes from the team's roster data, while labelPosition above shows
		// the player's own position.
		labelRosterPosition.text = Utils.Abbr(AppManager.instance.StoreManager.myTeamData.rosterData.GetPosition(playerId));
	}
}
