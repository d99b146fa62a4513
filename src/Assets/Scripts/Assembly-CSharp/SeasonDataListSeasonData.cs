/*
 * One season team row that XmlSerializer maps from the attributes of a SeasonData element.
 * Attributes typed as integer in the schema are still kept as strings, and SeasonDataList parses
 * them with int.Parse when they are read.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[Serializable, DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class SeasonDataListSeasonData
{

    [XmlAttribute(DataType = "integer")]
    public string Id
    {
        get;
        set;
    }

    [XmlAttribute]
    public string Name
    {
        get;
        set;
    }

    /// <summary>
    /// SeasonDifficulty is separate from TeamDifficulty; GetDifficulty returns TeamDifficulty.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string SeasonDifficulty
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string TeamDifficulty
    {
        get;
        set;
    }

    /// <summary>
    /// District is returned by GetDistrict after parsing.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string District
    {
        get;
        set;
    }

    /// <summary>
    /// This and the coach, catcher, infield and outfield columns below are read by GetUpgradeLevel,
    /// which picks one by EUpgradeCategory.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string HittingCoach
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string BaseCoach
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string Trainer
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string PitchingCoach
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string PitchCalling
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string CatcherArm
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string InfieldHands
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string OutfieldHands
    {
        get;
        set;
    }

    [XmlAttribute(DataType = "integer")]
    public string OutfieldArms
    {
        get;
        set;
    }

    /// <summary>
    /// ArtID has no integer data type on its attribute, yet GetArtId parses it with int.Parse, so a
    /// non-numeric value throws only at lookup.
    /// </summary>
    [XmlAttribute]
    public string ArtID
    {
        get;
        set;
    }

    public SeasonDataListSeasonData()
	{
	}
}
