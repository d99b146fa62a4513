/*
 * Fills a home-run player card: photo loaded from the Resources Player folder, stars and
 * background from OverallRating, and the player's name.
 */
using UnityEngine;

public class HomeRunPlayer : MonoBehaviour
{
    public UITexture playerTexture;
    public UISprite[] playerStar;
    public UISprite[] playerBg;
    public UILabel name;

    public void Set(PlayerData playerData)
    {
        playerTexture.mainTexture = (Texture)Resources.Load("Player/" + playerData.Photo);
        Utils.SetStar(playerStar,playerData.OverallRating);
        Utils.SetPlayerBg(playerBg,playerData.OverallRating);

        name.text = playerData.PlayerName;
    }

 
}
