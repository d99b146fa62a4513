/*
 * Holds the rosters read from XML and, when the array is assigned, indexes each roster with a
 * nonzero ID in a dictionary; getByID returns the roster, or null for an unknown ID. A repeated
 * nonzero ID makes Dictionary.Add throw during assignment.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
[XmlType("RosterDataList")]
public class RosterDataList
{
    [XmlElement("RosterData")]    
    public RosterData[] Rosters
    {
        get { return _Rosters; }
        set
        {
            _Rosters = value;

            for (int i = 0, length = _Rosters.Length; i < length; i++)
            {
                if (_Rosters[i].ID != 0)
                {
                    byID.Add(_Rosters[i].ID, _Rosters[i]);
                }
            }
        }
    }
    private RosterData[] _Rosters;

    private Dictionary<int, RosterData> byID = new Dictionary<int, RosterData>(); 
    
    public RosterDataList()
    {
    }


    public RosterData getByID(int ID)
    {
        if (byID.ContainsKey(ID) == true)
        {
            return byID[ID];
        }
        return null;
    }
}
