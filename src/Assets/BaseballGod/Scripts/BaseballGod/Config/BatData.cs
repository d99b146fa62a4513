/*
 * Holds one bat's settings as read by XmlSerializer. Each property maps to an XML attribute of the
 * same name, except isSell.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class BatData
{
	[XmlAttribute("id")]
    public int id { get; set; }

    [XmlAttribute("name")]
    public string name { get; set; }

    /// <summary>
    /// Read from the sellOrNot attribute, so the XML must use that name.
    /// </summary>
    [XmlAttribute("sellOrNot")]
    public bool isSell { get; set; }

    [XmlAttribute("priceType")]
    public int priceType { get; set; }

    [XmlAttribute("price")]
    public int price { get; set; }

    [XmlAttribute("power")]
    public int power { get; set; }

    [XmlAttribute("hit")]
    public int hit { get; set; }

    [XmlAttribute("artID")]
    public int artID { get; set; }

    [XmlAttribute("unlockLv")]
    public int unlockLv { get; set; }
}
