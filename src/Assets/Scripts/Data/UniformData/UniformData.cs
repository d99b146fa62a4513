/*
 * Describes one uniform as five XML attributes: its ID, a sale flag read from sellOrNot, a price
 * type, a price and an art ID.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class UniformData
{
    [XmlAttribute("id")]
    public int id { get; set; }

    [XmlAttribute("sellOrNot")]
    public bool isSell { get; set; }

    [XmlAttribute("priceType")]
    public int priceType { get; set; }

    [XmlAttribute("price")]
    public int price { get; set; }

    [XmlAttribute("artID")]
    public int artID { get; set; }

    public UniformData()
    {
    }
}
