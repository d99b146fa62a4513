/*
 * Holds one upgrade's values; XmlSerializer maps each public property to an XML attribute of one
 * element.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class UpgradeData {
	[XmlAttributeAttribute("id")]
	public int id{get;set;}
	
	[XmlAttributeAttribute("type")]
	public int type{get;set;}
	
	[XmlAttributeAttribute("name")]
	public string name{get;set;}
	
	/// <summary>
	/// The XML attribute upgradeQuantity fills addNum.
	/// </summary>
	[XmlAttributeAttribute("upgradeQuantity")]
	public float addNum{get;set;}
	
	/// <summary>
	/// shortDescription and description fill shortInfo and longInfo.
	/// </summary>
	[XmlAttributeAttribute("shortDescription")]
	public string shortInfo{get;set;}
	
	[XmlAttributeAttribute("description")]
	public string longInfo{get;set;}
}
