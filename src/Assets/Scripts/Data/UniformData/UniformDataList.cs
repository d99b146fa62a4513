/*
 * Wraps the uniform array read from UniformData elements. Its getters take a 1-based number, so
 * num 1 reads uniform[0], while 0 or a number past the end throws.
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlType("UniformDataList")]
public class UniformDataList
{
    [XmlElement("UniformData")]
    public UniformData[] uniform { get; set; }
    
    public UniformDataList()
    {
    }

    public int GetArtId(int num)
    {
        return uniform[num - 1].artID;
    }

    public int GetType(int num)
    {
        return uniform[num - 1].priceType;
    }

    public int GetPrice(int num)
    {
        return uniform[num - 1].price;
    }
}
