/*
 * Runs the draft pick reel and signs its player. Set fills a 30-entry strip of PlayerItem objects
 * from the draft pick pool and starts one randomly chosen tween group rolling. It then adds the
 * bought player to the team and saves while the reel is still moving. That player always sits at
 * index 27, between two picks drawn from the lowest and highest rated, and Close passes it and its
 * roster slot to the get-player dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogDraftSpin : UIDialog
{
    private int currentTweenGroup = 0;

    private UITweener[] rollTweens = null;

    public GameObject playerItemPrefab = null;
    public Transform PlayersListRoot = null;
    public float DefaultItemSpacing = 0f;

    private PlayerData playerToBuy = null;

    public int[] rollTweenGroups;

    private bool started = false;

    private int id = 0;

    private ERosterPositionType swapPosition;

    /// <summary>
    /// Every draw receives this list and every drawn ID is appended, so later draws can skip
    /// players already on the strip.
    /// </summary>
    private List<int> playerExclusionList = new List<int>();

    /// <summary>
    /// Sized 40, but InitPlayers uses only indices 0 to 29.
    /// </summary>
    private PlayerItem[] potentialPlayerInstances = new PlayerItem[40];

    private int PLAYER_LIST_NUM = 30;

    public void Set(int id)
    {
        this.id = id;

        rollTweens = PlayersListRoot.GetComponentsInChildren<UITweener>(true);

        InitPlayers();

        Spin();

        AddPlayerToRoster();
    }

    private void Spin()
    {
        if (rollTweens != null && rollTweenGroups != null && rollTweenGroups.Length > 0)
        {
            currentTweenGroup = rollTweenGroups[UnityEngine.Random.Range(0, rollTweenGroups.Length)];

            for (int i = 0; i < rollTweens.Length; i++)
            {
                if (rollTweens[i].tweenGroup == currentTweenGroup)
                {
                    rollTweens[i].ResetToBeginning();
                    rollTweens[i].Play(true);
                }
            }
        }

        started = true;
    }

    private void AddPlayerEntry(PlayerData player, int index, float y)
    {
        //do not create a new player item if it's already available
        if (potentialPlayerInstances[index] == null)
        {
            // Transform setup happens only on creation; a reused entry keeps its place and just
            // gets the new player ID. Entries run along the local x axis.
            GameObject playerInstance = (GameObject)(GameObject)Instantiate(playerItemPrefab);

            if (playerInstance != null)
            {
                playerInstance.transform.parent = PlayersListRoot;

                playerInstance.transform.localPosition = new Vector3(y, 0.0f, 0.0f);

                playerInstance.transform.localScale = Vector3.one;

                playerInstance.transform.localRotation = Quaternion.identity;

                potentialPlayerInstances[index] = playerInstance.GetComponent<PlayerItem>();
            }
        }
        potentialPlayerInstances[index].Set(player.ID);
    }

    private void InitPlayers()
    {
        float currentXPosition = 0;

        // Four end slots are reserved, so 30 - 4 = 26 random fillers come first, at x = 0,
        // spacing, 2 × spacing and so on.
        int numPlayers = PLAYER_LIST_NUM - 4;

        for (int i = 0; i < numPlayers; i++)
        {
            PlayerData player = AppManager.instance.StorageManager.GetPlayerFromDraftPick(id, playerExclusionList);

            AddToExclusionList(player.ID);

            AddPlayerEntry(player, i, currentXPosition);

            currentXPosition += DefaultItemSpacing;
        }

        // grab the purchase player!
        playerToBuy = AppManager.instance.StorageManager.GetPlayerFromDraftPick(id, playerExclusionList);

        AddToExclusionList(playerToBuy.ID);

        // A and C are lowest-rated draws and B the highest, each excluded from the draws after it.
        PlayerData topPlayerA = AppManager.instance.StorageManager.GetLowestRatingPlayerFromDraftPick(id, playerExclusionList);

        AddToExclusionList(topPlayerA.ID);

        PlayerData topPlayerB = AppManager.instance.StorageManager.GetHighestRatingPlayerFromDraftPick(id, playerExclusionList);

        AddToExclusionList(topPlayerB.ID);

        PlayerData topPlayerC = AppManager.instance.StorageManager.GetLowestRatingPlayerFromDraftPick(id, playerExclusionList);

        AddToExclusionList(topPlayerC.ID);

        bool firstPlayerIsTopPlayerA = false;
        bool secondPlayerIsTopPlayerB = false;

        // About even odds set the A flag and about two in three the B flag. Traced order around
        // the buy player: both flags give A, buy, C; A alone gives A, buy, B; B alone gives C,
        // buy, A; neither gives B, buy, A. So B shows only when the B flag is off.
        if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
            firstPlayerIsTopPlayerA = true;

        if (UnityEngine.Random.Range(0f, 1f) > 0.33f)
            secondPlayerIsTopPlayerB = true;

        // top guys, in sequential order

        AddPlayerEntry(firstPlayerIsTopPlayerA ? topPlayerA : (secondPlayerIsTopPlayerB ? topPlayerC : topPlayerB), numPlayers, currentXPosition);

        currentXPosition += DefaultItemSpacing;

        // the guy we're buying.

        AddPlayerEntry(playerToBuy, numPlayers + 1, currentXPosition);

        currentXPosition += DefaultItemSpacing;

        AddPlayerEntry(firstPlayerIsTopPlayerA ? (secondPlayerIsTopPlayerB ? topPlayerC : topPlayerB) : topPlayerA, numPlayers + 2, currentXPosition);

        currentXPosition += DefaultItemSpacing;

        PlayerData bottomPlayer = AppManager.instance.StorageManager.GetPlayerFromDraftPick(id, playerExclusionList);

        AddToExclusionList(bottomPlayer.ID);

        AddPlayerEntry(bottomPlayer, numPlayers + 3, currentXPosition);
    }

    private void AddToExclusionList(int playerID)
    {
        if (playerExclusionList != null)
        {
            playerExclusionList.Add(playerID);
        }
    }

    /// <summary>
    /// Replaces the base Close so that closing the reel leads into the get-player dialog.
    /// </summary>
    public void Close()
    {
        base.Close();

        // close dialog and display offer to sign player

        ShellManager.instance.ShowDialogGetPlayer(playerToBuy, swapPosition);
    }

    private void AddPlayerToRoster()
    {
        // The player joins the inactive list first; the reorganize call may then move it onto the
        // active roster and reports the chosen slot in swapPosition, which Close passes on.
        AppManager.instance.StoreManager.myTeamData.AddInactivePlayer(playerToBuy.ID);

        // attempt to reorganize to active roster
        if (AppManager.instance.StoreManager.myTeamData.rosterData.ReorganizeNewlyAcquiredPlayerOntoRosterAsMakesSense(playerToBuy.ID, out swapPosition))
        {
        }

        ShellManager.instance.UpdateMenusAfterPlayerBought();

        AppManager.instance.StoreManager.Save();
    }
}
