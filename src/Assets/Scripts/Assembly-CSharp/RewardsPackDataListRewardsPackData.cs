/*
 * Holds one rewards pack record read from XML by XmlSerializer and turns its nine item slots into
 * parallel numeric arrays. Each slot arrives as four string attributes (type, id, count,
 * probability), which the serializer stores in the properties. Init must be called after
 * deserialization, because the arrays stay null until it runs. Init parses every slot, so a record
 * with any of the thirty-six slot attributes missing or holding non-numeric text makes Init throw.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Serialization;

/// <summary>
/// Serializable and the Xml attributes let XmlSerializer build instances from XML;
/// DebuggerStepThrough makes the debugger step over this class's members.
/// </summary>
[Serializable, DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class RewardsPackDataListRewardsPackData
{
	/// <summary>
	/// Item ids per slot, filled by Init. Index k holds slot k+1, and the same index in itemNum,
	/// itemType and itemProb describes the same slot. These public arrays have no XmlIgnore, so
	/// XmlSerializer also maps them as child elements.
	/// </summary>
	public int[] itemId;

	/// <summary>
	/// Count per slot, parsed from ItemNNo; for example, Item4No "3" gives itemNum[3] == 3.
	/// </summary>
	public int[] itemNum;

	/// <summary>
	/// Type code per slot, parsed from ItemNType.
	/// </summary>
	public int[] itemType;

	/// <summary>
	/// Probability per slot, parsed with the invariant culture, so "0.25" gives 0.25f whatever the
	/// machine's locale.
	/// </summary>
	public float[] itemProb;

    /// <summary>
    /// Kept as text, since XmlSerializer maps the schema integer type to string here; Init never
    /// parses ID.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string ID
    {
        get;
        set;
    }

    /// <summary>
    /// Each slot N uses the four attributes ItemNType, ItemNId, ItemNNo and ItemNProb. An absent
    /// attribute leaves its property null, and Init then throws on it.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string Item1Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item1Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item1No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item1Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item2Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item2Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item2No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item2Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item3Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item3Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item3No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item3Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item4Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item4Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item4No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item4Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item5Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item5Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item5No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item5Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item6Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item6Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item6No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item6Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item7Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item7Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item7No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item7Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item8Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item8Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item8No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item8Prob
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item9Type
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item9Id
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item9No
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Item9Prob
    {
        get;
        set;
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances; it sets nothing, so
    /// the arrays are still null afterwards.
    /// </summary>
    public RewardsPackDataListRewardsPackData()
	{
	}

	/// <summary>
	/// Rebuilds all four arrays from the string properties, and each call replaces them with new
	/// arrays.
	/// </summary>
	public void Init()
	{
		// Probabilities are parsed first. If a later int.Parse throws, itemProb has already been
		// replaced while the other arrays keep their previous values or stay null.
		this.itemProb = new float[9];
		this.itemProb[0] = float.Parse(this.Item1Prob, CultureInfo.InvariantCulture);
		this.itemProb[1] = float.Parse(this.Item2Prob, CultureInfo.InvariantCulture);
		this.itemProb[2] = float.Parse(this.Item3Prob, CultureInfo.InvariantCulture);
		this.itemProb[3] = float.Parse(this.Item4Prob, CultureInfo.InvariantCulture);
		this.itemProb[4] = float.Parse(this.Item5Prob, CultureInfo.InvariantCulture);
		this.itemProb[5] = float.Parse(this.Item6Prob, CultureInfo.InvariantCulture);
		this.itemProb[6] = float.Parse(this.Item7Prob, CultureInfo.InvariantCulture);
		this.itemProb[7] = float.Parse(this.Item8Prob, CultureInfo.InvariantCulture);
		this.itemProb[8] = float.Parse(this.Item9Prob, CultureInfo.InvariantCulture);
		// These int.Parse calls use the current culture, unlike the float parses above. They throw
		// on null, empty or non-integer text such as "2.0".
		this.itemId = new int[9];
		this.itemId[0] = int.Parse(this.Item1Id);
		this.itemId[1] = int.Parse(this.Item2Id);
		this.itemId[2] = int.Parse(this.Item3Id);
		this.itemId[3] = int.Parse(this.Item4Id);
		this.itemId[4] = int.Parse(this.Item5Id);
		this.itemId[5] = int.Parse(this.Item6Id);
		this.itemId[6] = int.Parse(this.Item7Id);
		this.itemId[7] = int.Parse(this.Item8Id);
		this.itemId[8] = int.Parse(this.Item9Id);
		// Counts come from the ItemNNo attributes, in slot order.
		this.itemNum = new int[9];
		this.itemNum[0] = int.Parse(this.Item1No);
		this.itemNum[1] = int.Parse(this.Item2No);
		this.itemNum[2] = int.Parse(this.Item3No);
		this.itemNum[3] = int.Parse(this.Item4No);
		this.itemNum[4] = int.Parse(this.Item5No);
		this.itemNum[5] = int.Parse(this.Item6No);
		this.itemNum[6] = int.Parse(this.Item7No);
		this.itemNum[7] = int.Parse(this.Item8No);
		this.itemNum[8] = int.Parse(this.Item9No);
		// Types are parsed last, so itemType is the array left unfilled if any earlier line
		// throws.
		this.itemType = new int[9];
		this.itemType[0] = int.Parse(this.Item1Type);
		this.itemType[1] = int.Parse(this.Item2Type);
		this.itemType[2] = int.Parse(this.Item3Type);
		this.itemType[3] = int.Parse(this.Item4Type);
		this.itemType[4] = int.Parse(this.Item5Type);
		this.itemType[5] = int.Parse(this.Item6Type);
		this.itemType[6] = int.Parse(this.Item7Type);
		this.itemType[7] = int.Parse(this.Item8Type);
		this.itemType[8] = int.Parse(this.Item9Type);
	}
}
