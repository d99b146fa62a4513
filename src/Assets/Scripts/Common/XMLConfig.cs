/*
 * XmlSerializer shapes for team upgrade lists and their costs; GetMoney and GetGem index the cost
 * array directly.
 */
using System;
using System.Xml.Serialization;

[Serializable,XmlTypeAttribute("TeamUpgradeDataList")]
public class UpgradeDataList
{
	[XmlElementAttribute("TeamUpgrade")]
	public UpgradeData[] Upgrade{get;set;}
}

[Serializable,XmlTypeAttribute("TeamUpgradeCostDataList")]
public class UpgradeCostDataList
{
	[XmlElementAttribute("TeamUpgradeCostData")]
	public UpgradeCostData[] UpgradeCost{get;set;}
	
	public int GetMoney(int num)
	{
		// num is a zero-based array index; an out-of-range value throws.
		return UpgradeCost[num].money;
	}
	
	public int GetGem(int num)
	{
		return UpgradeCost[num].gem;
	}
}
