/*
 * Holds draft entries read from XML attributes and turns each entry's comma-separated probability
 * text into float arrays. The list's Drafts setter runs Init on every element as soon as the array
 * is assigned, so the four float arrays are ready by the time a caller reads them. GetType and
 * GetPrice then look entries up by a 1-based number.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Globalization;

[Serializable]
public class DraftData
{
    [XmlAttribute("id")]
    public int id { get; set; }

    [XmlAttribute("name")]
    public string name { get; set; }

    [XmlAttribute("description")]
    public string description { get; set; }

    [XmlAttribute("firstProbabilityArray")]
    public string firstProbabilityArray { get; set; }

    [XmlAttribute("threeDaysProbabilityArray")]
    public string threeDaysProbabilityArray { get; set; }

    [XmlAttribute("dayFirstProbabilityArray")]
    public string dayFirstProbabilityArray { get; set; }

    [XmlAttribute("normalProbabilityArray")]
    public string normalProbabilityArray { get; set; }

    [XmlAttribute("priceType")]
    public int priceType { get; set; }

    [XmlAttribute("price")]
    public int price { get; set; }

    public float[] firstProbability { get; set; }    

    public float[] threeDaysProbability { get; set; }

    public float[] dayFirstProbability { get; set; }

    public float[] normalProbability { get; set; }

    /// <summary>
    /// Each of the four strings is split on commas and parsed with the invariant culture, so a dot
    /// is the decimal separator whatever the device locale; "0.5,0.3,0.2" becomes {0.5f, 0.3f,
    /// 0.2f}. A null string leaves its array untouched, and every piece, including an empty one
    /// from a trailing comma, must parse as a float or float.Parse throws.
    /// </summary>
    public void Init()
    {
        if (firstProbabilityArray != null)
        {
            string[] fpArry = firstProbabilityArray.Split(',');
            int length = fpArry.Length;
            firstProbability = new float[length];
            for (int i = 0; i < length; i++)
            {
                firstProbability[i] = float.Parse(fpArry[i], CultureInfo.InvariantCulture);
            }
        }
        if (threeDaysProbabilityArray != null)
        {
            string[] pArry = threeDaysProbabilityArray.Split(',');
            int length = pArry.Length;
            threeDaysProbability = new float[length];
            for (int i = 0; i < length; i++)
            {
                threeDaysProbability[i] = float.Parse(pArry[i], CultureInfo.InvariantCulture);
            }
        }
        if (dayFirstProbabilityArray != null)
        {
            string[] dfpArry = dayFirstProbabilityArray.Split(',');
            int length = dfpArry.Length;
            dayFirstProbability = new float[length];
            for (int i = 0; i < length; i++)
            {
                dayFirstProbability[i] = float.Parse(dfpArry[i], CultureInfo.InvariantCulture);
            }
        }
        if (normalProbabilityArray != null)
        {
            string[] nArry = normalProbabilityArray.Split(',');
            int length = nArry.Length;
            normalProbability = new float[length];
            for (int i = 0; i < length; i++)
            {
                normalProbability[i] = float.Parse(nArry[i], CultureInfo.InvariantCulture);
            }
        }
    }
}

[Serializable]
[XmlType("DraftDataList")]
public class DraftDataList
{
    private DraftData[] _Drafts;

    [XmlElement("DraftData")]
    public DraftData[] Drafts
    {
        get
        {
            return _Drafts;
        }
        set
        {
            // The setter reads Length and calls Init on each element, so it expects a non-null
            // array with no null entries.
            _Drafts = value;
            int length = _Drafts.Length;
            for (int i = 0; i < length; i++)
            {
                _Drafts[i].Init();
            }
        }
    }

    /// <summary>
    /// The number is 1-based: num 1 reads _Drafts[0], and num 0 or a value above the array length
    /// goes out of range.
    /// </summary>
    public int GetType(int num)
    {
        return _Drafts[num - 1].priceType;
    }

    public int GetPrice(int num)
    {
        return _Drafts[num - 1].price;
    }
}
