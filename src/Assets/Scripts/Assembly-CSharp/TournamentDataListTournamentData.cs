/*
 * One tournament row that XmlSerializer maps from the attributes of a TournamentData element. Each
 * attribute is typed as integer in the schema but kept as a string, so nothing checks that it is
 * numeric at load time. TournamentDataList parses the columns it uses with int.Parse when they are
 * looked up.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[Serializable, DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class TournamentDataListTournamentData
{
    [XmlAttribute(DataType = "integer")]
    public string ID
    {
        get;
        set;
    }

    /// <summary>
    /// TournamentDifficulty is a column of its own, separate from the per-round bounds below.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string TournamentDifficulty
    {
        get;
        set;
    }

    /// <summary>
    /// The four Bottom and Top pairs hold the difficulty bounds for the first, second, semi and
    /// final rounds, chosen by num 0 to 3 in GetMinDifficulty and GetMaxDifficulty. Nothing here
    /// ensures that Bottom is no greater than Top.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string FirstDifficultyBottom
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string FirstDifficultyTop
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string SecondDifficultyBottom
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string SecondDifficultyTop
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string SemiDifficultyBottom
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string SemiDifficultyTop
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string FinalDifficultyBottom
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string FinalDifficultyTop
    {
        get;
        set;
    }

    /// <summary>
    /// Each reward type attribute pairs with the amount that follows it, one pair for a win and one
    /// for a loss.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string WinRewardType
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string WinReward
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string LostRewardType
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string LostReward
    {
        get;
        set;
    }

    /// <summary>
    /// GetRewardPack returns this value after parsing.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string LimitedTimeReward
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string RefreshTime
    {
        get;
        set;
    }

    /// <summary>
    /// EntryFeeType pairs with EntryFee, and GetEntryFeeNum parses only the amount.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string EntryFeeType
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string EntryFee
    {
        get;
        set;
    }

    public TournamentDataListTournamentData()
	{
	}
}
