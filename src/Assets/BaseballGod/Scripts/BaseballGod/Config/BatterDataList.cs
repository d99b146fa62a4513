/*
 * Keeps the deserialized PlayerData array and fills an ID index in its setter, so getByID finds
 * players through a dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

[Serializable]
[XmlType("BatterDataList")]
public class BatterDataList {

	[XmlElement("PlayerData")]
	public PlayerData[] Players {
		get {
			return _Players;
		}
		set {
			_Players=value;
			int pc=Players.Length;
			for(int i=0;i<pc;i++)
			{
				// ID 0 is left out of the index. A repeated nonzero ID makes Dictionary.Add throw.
				if(_Players[i].ID!=0)
					byID.Add(_Players[i].ID,_Players[i]);
			}
		}
	}
	public PlayerData getByID(int ID)
	{
		if(byID.ContainsKey(ID))
		{
			return byID[ID];
		}
		return null;
	}
	private PlayerData[] _Players;
	private Dictionary<int, PlayerData> byID=new Dictionary<int, PlayerData> ();

}
