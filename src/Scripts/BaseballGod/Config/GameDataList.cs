/*
 * Keeps an in-memory list of GameData records keyed by their string ID. Lookups, updates and
 * removals each scan the list in order and act on the first record whose ID matches. Every method
 * does nothing, or returns null, when dataList is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GameDataList : RWData
{
    public readonly static string prefsKey = "GameDataList";
    
    public List<GameData> dataList = new List<GameData>();

    /// <summary>
    /// Returns the first record whose ID equals the given string, or null when none matches.
    /// </summary>
    public GameData GetByID(string ID)
    {
        if (dataList != null)
        {
            int num = dataList.Count;
            for (int i = 0; i < num; i++)
            {
                if (ID == dataList[i].ID)
                {
                    return dataList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces the first record with the same ID in place, keeping its position; if none matches,
    /// the game is appended to the end.
    /// </summary>
    public void Store(GameData game)
    {
        if (dataList != null)
        {
            int num = dataList.Count;
            for (int i = 0; i < num; i++)
            {
                if (game.ID == dataList[i].ID)
                {
                    dataList[i] = game;
                    return;
                }
            }
            dataList.Add(game);
        }
    }

    /// <summary>
    /// Breaking after the first RemoveAt keeps the loop from running on with a count that no longer
    /// matches the shortened list.
    /// </summary>
    public void Remove(GameData game)
    {
        if (dataList != null)
        {
            int num = dataList.Count;
            for (int i = 0; i < num; i++)
            {
                if (game.ID == dataList[i].ID)
                {
                    dataList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    public void Remove(string str)
    {
        if (dataList != null)
        {
            int num = dataList.Count;
            for (int i = 0; i < num; i++)
            {
                if (str == dataList[i].ID)
                {
                    dataList.Remove(dataList[i]);
                    break;
                }
            }
        }
    }
}
