using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene's players and dresses the two teams: the batting side (batter and runners)
/// in one uniform, the fielding side (pitcher and fielders) in the other.
/// </summary>
public class PlayerOutfitManager : MonoInstance<PlayerOutfitManager>
{
    public Batter Batter;
    public Pitcher Pitcher;
    public List<Player> DefendingPlayers = new List<Player>();
    public Runner FirstBaseRunner;
    public Runner SecondBaseRunner;
    public Runner ThirdBaseRunner;

    void Start()
    {
        int userUniform = AppManager.instance.StoreManager.myTeamData.uniform;
        GameData game = AppManager.instance.ActiveGame;
        if (game != null && game.HomeTeam.UserName != GlobeData.UserName)
        {
            GlobeData.UniformHomeID = GlobeData.UniformDefault1;
            GlobeData.UniformVisitingID = userUniform;
        }
        else
        {
            GlobeData.UniformHomeID = userUniform;
            GlobeData.UniformVisitingID = GlobeData.UniformDefault2;
        }
        TransitionClothes(GlobeData.UniformVisitingID, GlobeData.UniformHomeID, false);
    }

    public void SetPlayersActive(bool active)
    {
        foreach (Player player in AllPlayers())
        {
            player.gameObject.SetActiveRecursively(active);
        }
    }

    /// <summary>
    /// Dresses the batting side in uniform uniformA and the fielding side in uniform uniformB.
    /// </summary>
    public void TransitionClothes(int uniformA, int uniformB, bool isPlayDoorBell)
    {
        Texture batting = UniformTexture(uniformA);
        Texture fielding = UniformTexture(uniformB);
        Dress(Batter, batting);
        Dress(FirstBaseRunner, batting);
        Dress(SecondBaseRunner, batting);
        Dress(ThirdBaseRunner, batting);
        Dress(Pitcher, fielding);
        foreach (Player player in DefendingPlayers)
        {
            Dress(player, fielding);
        }
        if (isPlayDoorBell)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.DoorBell);
        }
    }

    private Texture UniformTexture(int uniformId)
    {
        return Resources.Load("Clothes/" + AppManager.instance.StorageManager.UniformDataList.GetArtId(uniformId)) as Texture;
    }

    private void Dress(Player player, Texture uniform)
    {
        if (player != null)
        {
            player.ModelInfo.MeshesForUniform.material.mainTexture = uniform;
        }
    }

    private List<Player> AllPlayers()
    {
        List<Player> players = new List<Player>(DefendingPlayers);
        players.Add(Batter);
        players.Add(Pitcher);
        players.Add(FirstBaseRunner);
        players.Add(SecondBaseRunner);
        players.Add(ThirdBaseRunner);
        players.RemoveAll(p => p == null);
        return players;
    }
}
