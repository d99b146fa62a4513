/*
 * Displays a player who can be swapped in and reports the choice back to its owner. Set stores the
 * callback and player id and fills the batter or pitcher stat layout, name, picture, stars and
 * background. It also shows the player's roster position. SwapAction later passes the stored id to
 * that callback.
 */
using System;
using eDmitriyAssets;
using UnityEngine;

public class PlayerSwapItem : MonoBehaviour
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

	public UILabel labelRosterPosition;

	public GameObject buttonChange;

	public UISprite[] playerBg;

	/// <summary>
	/// Supplied by the owner in Set; while it is null, SwapAction does nothing.
	/// </summary>
	private Action<int> _SwapAction;

	private int id;

	public void SwapAction()
	{
		if (_SwapAction != null)
		{
			_SwapAction(id);
		}
	}

	public void Set(int playerID, Action<int> swapAction)
	{
		_SwapAction = swapAction;
		id = playerID;
		PlayerData playerByID = AppManager.instance.StorageManager.GetPlayerByID(playerID);
		if (playerByID.Handedness == EHandedness.Left)
		{
			labelNum1.text = "L";
		}
		else
		{
			labelNum1.text = "R";
		}
		// Batters get power, hitting and speed; all others get arm, control and stuff.
		if (playerByID.IsBatter())
		{
			label1.text = "BAT";
			label2.text = "POW";
			label3.text = "HIT";
			label4.text = "SPD";
			labelNum2.text = playerByID.PowerRating.ToString();
			labelNum3.text = playerByID.HittingRating.ToString();
			labelNum4.text = playerByID.SpeedRating.ToString();
		}
		else
		{
			label1.text = "PITCH";
			label2.text = "ARM";
			label3.text = "CTL";
			label4.text = "STF";
			labelNum2.text = playerByID.ArmRating.ToString();
			labelNum3.text = playerByID.ControlRating.ToString();
			labelNum4.text = playerByID.StuffRating.ToString();
		}
		playerName.text = playerByID.PlayerName;
		labelPosition.text = Utils.Abbr(playerByID.PlayerPosition);
		playerImg.mainTexture = (Texture)Resources.Load("Player/" + playerByID.Photo);
		Utils.SetStar(stars, playerByID.OverallRating);
		Utils.SetPlayerBg(playerBg, playerByID.OverallRating);
		// Unlike labelPosition, which abbreviates the player's own position, this reads where the
		// team's roster data places the player.
		labelRosterPosition.text = Utils.Abbr(AppManager.instance.StoreManager.myTeamData.rosterData.GetPosition(playerID));
	}
}
