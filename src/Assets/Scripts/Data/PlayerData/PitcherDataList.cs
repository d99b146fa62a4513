/*
 * Holds the player records read from XML; assigning the array indexes each record with a nonzero
 * ID in a dictionary and calls its Init, and getByID looks records up, returning null for an
 * unknown ID.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
[XmlType("PitcherDataList")]
public class PitcherDataList
{
    [XmlElement("PlayerData")]
    public PlayerData[] Players
    {
        get { return _Players; }
        set
        {
            _Players = value;

            for (int i = 0, length = Players.Length; i < length; i++)
            {
                // Records with ID 0 are neither indexed nor initialized, and a repeated nonzero ID
                // makes Dictionary.Add throw during assignment.
                if (_Players[i].ID != 0)
                {
                    byID.Add(_Players[i].ID, _Players[i]);
                    _Players[i].Init();
                }
            }
        }
    }

    private PlayerData[] _Players;
    private Dictionary<int, PlayerData> byID = new Dictionary<int, PlayerData>();

    public PitcherDataList()
    {
    }


    public PlayerData getByID(int ID)
    {
        if (byID.ContainsKey(ID) == true)
        {
            return byID[ID];
        }
        return null;
    }
}
