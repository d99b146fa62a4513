/*
 * Holds one upgrade level's cost, read from the XML attributes lvl, costCoin and costGem into
 * level, money and gem.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class UpgradeCostData
{
    [XmlAttribute("lvl")]
    public int level { get; set; }

    [XmlAttribute("costCoin")]
    public int money { get; set; }

    [XmlAttribute("costGem")]
    public int gem { get; set; }

    public UpgradeCostData()
    {
    }
}
