/*
 * Displays one player offered for sale and buys it with hard or soft currency. Set loads the
 * player by id, fills the rating labels, picture, stars, background and both prices, and keeps the
 * id for the purchase. On a successful purchase the player is added as inactive and placed by the
 * roster data. The store is then saved, the top bar refreshed, and a dialog shows the player with
 * the position that was swapped.
 */
using eDmitriyAssets;
using UnityEngine;

public class FreePlayerItem : MonoBehaviour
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

	public UILabel price1;

	public UILabel price2;

	private int id;

	/// <summary>
	/// Written by the roster reorganisation in AddPlayerToRoster and read by the dialog opened
	/// afterwards; it only holds a value after a successful purchase.
	/// </summary>
	private ERosterPositionType swapPosition;

	public void Set(int playerID)
	{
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
		// Batters show power, hitting and speed; every other player shows arm, control and stuff
		// in the same four label slots.
		if (playerByID.IsBatter())
		{
			label1.text = "BAT";
			label2.text = "PWR";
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
		price1.text = Utils.GetFreePlayerGem(playerByID.OverallRating);
		price2.text = Utils.GetFreePlayerMoney(playerByID.OverallRating);
	}

	private void BuyAction(ECurrencyType type)
	{
		AppManager.instance.StorageManager.PurchaseFreePlayer(id, type, OnPurchaseFinished);
	}

	public void BuyWithHardCurrency()
	{
		BuyAction(ECurrencyType.HARD);
	}

	public void BuyWithSoftCurrency()
	{
		BuyAction(ECurrencyType.SOFT);
	}

	private void AddPlayerToRoster()
	{
		AppManager.instance.StoreManager.myTeamData.AddInactivePlayer(id);
		// Runs after the player is added as inactive; its out value is kept for the dialog shown
		// in OnPurchaseFinished.
		AppManager.instance.StoreManager.myTeamData.rosterData.ReorganizeNewlyAcquiredPlayerOntoRosterAsMakesSense(id, out swapPosition);
		ShellManager.instance.UpdateMenusAfterPlayerBought();
		AppManager.instance.StoreManager.Save();
	}

	public void OnPurchaseFinished(bool success)
	{
		// A failed purchase changes nothing here: no sound, no roster change, no dialog.
		if (success)
		{
			MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
			AddPlayerToRoster();
			ShellManager.instance.topMenu.Refresh();
			ShellManager.instance.ShowDialogGetPlayer(AppManager.instance.StorageManager.GetPlayerByID(id), swapPosition);
		}
	}
}
