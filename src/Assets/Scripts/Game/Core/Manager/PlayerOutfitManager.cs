/*
 * Singleton that equips the scene's players and puts them in team colours. After base.Awake
 * registers the instance, Awake instantiates separate copies of the equipment prefabs for each
 * distinct, non-null player from AllPlayers, so no two players share an object. Start works out
 * from the active game whether the user's team is at home, records the home and visiting uniform
 * ids in GlobeData, and calls TransitionClothes. Later calls to TransitionClothes can repeat this
 * with other ids. Catcher detection depends on DefendingPlayers being indexed by
 * FieldingManager.DefensePosition.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the scene's players and outfits them: each gets a body, a cap (the catcher his mask), a glove and numbers.
/// Dresses the two teams: the batting side (batter and runners) in one uniform, the fielding side in the other.
/// </summary>
public class PlayerOutfitManager : MonoInstance<PlayerOutfitManager>
{
    public Batter Batter;
    public Pitcher Pitcher;
    public List<Player> DefendingPlayers = new List<Player>();
    public Runner FirstBaseRunner;
    public Runner SecondBaseRunner;
    public Runner ThirdBaseRunner;

    public PlayerModelInfo playerModel;
    public GameObject cap;
    public GameObject catcherHat;
    public GameObject glove;
    public GameObject bigNumber;
    public GameObject smallNumber;

    public override void Awake()
    {
        base.Awake();
        foreach (Player player in AllPlayers())
        {
            // The body prefab is cloned and cast to PlayerModelInfo, so the playerModel field must
            // hold that component type.
            player.SetBodyType((PlayerModelInfo)Instantiate(playerModel));
            if (IsCatcher(player))
            {
                player.SetCatcherHat((GameObject)Instantiate(catcherHat));
            }
            else
            {
                player.SetCap((GameObject)Instantiate(cap));
            }
            // Runners get no glove. Batter, pitcher and fielders each get their own.
            if (!(player is Runner))
            {
                player.SetGlove((GameObject)Instantiate(glove));
            }
            // Each player gets fresh instances of both number prefabs, so a later change to one
            // player's numbers touches no other player.
            player.SetNum((GameObject)Instantiate(bigNumber), (GameObject)Instantiate(smallNumber));
        }
    }

    void Start()
    {
        // The user's team always wears the user's stored uniform, and the other side takes one of
        // the two defaults.
        int userUniform = AppManager.instance.StoreManager.myTeamData.uniform;
        GameData game = AppManager.instance.ActiveGame;
        // With no active game (null), the user's team counts as home. Example: when the user is
        // away, home gets UniformDefault1 and visiting gets the user's uniform.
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
        // The visiting id is passed as uniformA and the home id as uniformB. The door bell stays
        // silent for this first dressing.
        TransitionClothes(GlobeData.UniformVisitingID, GlobeData.UniformHomeID, false);
    }

    public void SetPlayersActive(bool active)
    {
        foreach (Player player in AllPlayers())
        {
            // SetActiveRecursively acts on each player's game object together with its children.
            player.gameObject.SetActiveRecursively(active);
        }
    }

    /// <summary>
    /// Dresses the batting side in uniform uniformA and the fielding side in uniform uniformB.
    /// </summary>
    public void TransitionClothes(int uniformA, int uniformB, bool isPlayDoorBell)
    {
        foreach (Player player in AllPlayers())
        {
            // Runners take uniformA. Every other player, the batter included, takes uniformB, so
            // after Start's call the runners wear the visiting uniform and everyone else wears the
            // home one.
            int uniform = player is Runner ? uniformA : uniformB;
            // The uniform id maps to an art id, which names the three material resources. For
            // example, art id 3 loads Uniform/cap3, Uniform/uniform3 and Uniform/number3. A
            // missing resource reaches ChangeMaterial as null through the as cast.
            int artId = AppManager.instance.StorageManager.UniformDataList.GetArtId(uniform);
            player.ChangeMaterial(Resources.Load("Uniform/cap" + artId) as Material, Resources.Load("Uniform/uniform" + artId) as Material,
                Resources.Load("Uniform/number" + artId) as Material, IsCatcher(player));
        }
        if (isPlayDoorBell)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.DoorBell);
        }
    }

    private bool IsCatcher(Player player)
    {
        // True only when the player's index in DefendingPlayers equals the Catcher value cast to
        // int. A player who is not in the list has index -1, and a player listed twice is judged
        // by his first index.
        return DefendingPlayers.IndexOf(player) == (int)FieldingManager.DefensePosition.Catcher;
    }

    private List<Player> AllPlayers()
    {
        List<Player> players = new List<Player>(DefendingPlayers) { Batter, Pitcher, FirstBaseRunner, SecondBaseRunner, ThirdBaseRunner };
        // Defenders come first, then batter, pitcher and the three runners. Unassigned slots are
        // dropped, and Distinct keeps one entry for an object referenced twice, so no player is
        // equipped or dressed twice.
        return players.Where(p => p != null).Distinct().ToList();
    }
}
