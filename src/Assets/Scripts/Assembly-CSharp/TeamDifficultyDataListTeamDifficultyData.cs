/*
 * Holds one team difficulty record read from XML and turns its ten star probability attributes
 * into a float array. XmlSerializer fills ID, Description and Star1Prob through Star10Prob as
 * strings. Init must then be called to build starProb, which stays null until then. Init reads the
 * backing fields directly, which hold exactly what the properties return.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Serialization;

[Serializable, DesignerCategory("code"), DebuggerStepThrough, GeneratedCode("xsd", "4.0.30319.17929"), XmlType(AnonymousType=true)]
public class TeamDifficultyDataListTeamDifficultyData
{
	/// <summary>
	/// Backing fields for Star1Prob to Star10Prob, written by the serializer through the setters
	/// and read by Init.
	/// </summary>
	private string star1ProbField;

	private string star2ProbField;

	private string star3ProbField;

	private string star4ProbField;

	private string star5ProbField;

	private string star6ProbField;

	private string star7ProbField;

	private string star8ProbField;

	private string star9ProbField;

	private string star10ProbField;

	/// <summary>
	/// Index k holds the probability for star k+1; for example, Star3Prob "0.1" becomes starProb[2]
	/// == 0.1f.
	/// </summary>
	public float[] starProb;

    /// <summary>
    /// Kept as text and never parsed by Init.
    /// </summary>
    [XmlAttribute(DataType = "integer")]
    public string ID
    {
        get;
        set;
    }

    /// <summary>
    /// Free text with no DataType, never parsed.
    /// </summary>
    [XmlAttribute]
    public string Description
    {
        get;
        set;
    }

    /// <summary>
    /// Has no DataType, so any text is accepted at load time; only Init checks that it is a number.
    /// </summary>
    [XmlAttribute]
    public string Star1Prob
    {
        get
        {
            return this.star1ProbField;
        }
        set
        {
            this.star1ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star2Prob
    {
        get
        {
            return this.star2ProbField;
        }
        set
        {
            this.star2ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star3Prob
    {
        get
        {
            return this.star3ProbField;
        }
        set
        {
            this.star3ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star4Prob
    {
        get
        {
            return this.star4ProbField;
        }
        set
        {
            this.star4ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star5Prob
    {
        get
        {
            return this.star5ProbField;
        }
        set
        {
            this.star5ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star6Prob
    {
        get
        {
            return this.star6ProbField;
        }
        set
        {
            this.star6ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star7Prob
    {
        get
        {
            return this.star7ProbField;
        }
        set
        {
            this.star7ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star8Prob
    {
        get
        {
            return this.star8ProbField;
        }
        set
        {
            this.star8ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star9Prob
    {
        get
        {
            return this.star9ProbField;
        }
        set
        {
            this.star9ProbField = value;
        }
    }

    [XmlAttribute]
    public string Star10Prob
    {
        get
        {
            return this.star10ProbField;
        }
        set
        {
            this.star10ProbField = value;
        }
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor; it leaves starProb null.
    /// </summary>
    public TeamDifficultyDataListTeamDifficultyData()
	{
	}

	/// <summary>
	/// Each call allocates a new ten-element array before parsing. If any StarNProb is null or
	/// non-numeric, float.Parse throws, leaving starProb with the earlier entries set and the rest
	/// at 0.
	/// </summary>
	public void Init()
	{
		this.starProb = new float[10];
		// The invariant culture makes "0.5" parse as one half regardless of the machine's locale.
		this.starProb[0] = float.Parse(this.star1ProbField, CultureInfo.InvariantCulture);
		this.starProb[1] = float.Parse(this.star2ProbField, CultureInfo.InvariantCulture);
		this.starProb[2] = float.Parse(this.star3ProbField, CultureInfo.InvariantCulture);
		this.starProb[3] = float.Parse(this.star4ProbField, CultureInfo.InvariantCulture);
		this.starProb[4] = float.Parse(this.star5ProbField, CultureInfo.InvariantCulture);
		this.starProb[5] = float.Parse(this.star6ProbField, CultureInfo.InvariantCulture);
		this.starProb[6] = float.Parse(this.star7ProbField, CultureInfo.InvariantCulture);
		this.starProb[7] = float.Parse(this.star8ProbField, CultureInfo.InvariantCulture);
		this.starProb[8] = float.Parse(this.star9ProbField, CultureInfo.InvariantCulture);
		// Star10Prob fills the last index, 9, so the array matches the ten attributes one to one.
		this.starProb[9] = float.Parse(this.star10ProbField, CultureInfo.InvariantCulture);
	}
}
