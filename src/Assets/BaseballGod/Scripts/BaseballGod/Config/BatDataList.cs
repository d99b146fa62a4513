/*
 * Wraps the deserialized BatData elements and reads single fields by a one-based number, so num 1
 * reads bat[0].
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlType("BatDataList")]
public class BatDataList
{
    [XmlElement("BatData")]
	public BatData[] bat { get; set; }

    public int GetArtId(int num)
    {
        // A num below 1 or above bat.Length throws IndexOutOfRangeException, and the same holds
        // for each getter below.
        return bat[num - 1].artID;
    }

    public int GetType(int num)
    {
        return bat[num - 1].priceType;
    }

    public int GetPrice(int num)
    {
        return bat[num - 1].price;
    }

    public int GetPower(int num)
    {
        return bat[num - 1].power;
    }

    public int GetHit(int num)
    {
        return bat[num - 1].hit;
    }
}
