/*
 * Fills a small player card: photo from Player/ resources, position abbreviation, and stars and
 * background chosen from the overall rating.
 */
using eDmitriyAssets;
using UnityEngine;

public class PlayerItem : MonoBehaviour
{
	public UITexture img;

	public UILabel position;

	public UISprite[] stars;

	public UISprite[] playerBg;

	public void Set(int id)
	{
		PlayerData playerByID = AppManager.instance.StorageManager.GetPlayerByID(id);
		img.mainTexture = (Texture)Resources.Load("Player/" + playerByID.Photo);
		position.text = Utils.Abbr(playerByID.PlayerPosition);
		Utils.SetStar(stars, playerByID.OverallRating);
		Utils.SetPlayerBg(playerBg, playerByID.OverallRating);
	}
}
