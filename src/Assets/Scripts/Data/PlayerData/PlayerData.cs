/*
 * Holds one player's roster record as read by XmlSerializer, each property filled from the XML
 * attribute of the same name. The pitch list arrives as the text PitchTypeArray and becomes the
 * PitchTypes array only once Init is called, because PitchTypes is excluded from the XML; IsBatter
 * classifies the player by testing the pitcher role bits of PlayerPosition.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// A player of BatterDataList or PitcherDataList: ratings, position and, for pitchers, the pitches he throws.
/// </summary>
[Serializable]
public class PlayerData
{
    [XmlAttribute("ID")]
    public int ID { get; set; }

    [XmlAttribute("PlayerName")]
    public string PlayerName { get; set; }

    [XmlAttribute("Photo")]
    public string Photo { get; set; }

    [XmlAttribute("Skin")]
    public int Skin { get; set; }

    [XmlAttribute("Handedness")]
    public EHandedness Handedness { get; set; }

    [XmlAttribute("PlayerPosition")]
    public EPlayerPosition PlayerPosition { get; set; }

    [XmlAttribute("OverallRating")]
    public int OverallRating { get; set; }

    [XmlAttribute("HittingRating")]
    public int HittingRating { get; set; }

    [XmlAttribute("PowerRating")]
    public int PowerRating { get; set; }

    [XmlAttribute("SpeedRating")]
    public int SpeedRating { get; set; }

    [XmlAttribute("ArmRating")]
    public int ArmRating { get; set; }

    [XmlAttribute("ControlRating")]
    public int ControlRating { get; set; }

    [XmlAttribute("StuffRating")]
    public int StuffRating { get; set; }

    [XmlAttribute("Vitality")]
    public int Vitality { get; set; }

    [XmlAttribute("PitchTypeArray")]
    public string PitchTypeArray { get; set; }

    /// <summary>
    /// Stays null until Init runs with a non-null PitchTypeArray, so code that reads it must run
    /// after Init.
    /// </summary>
    [XmlIgnore]
    public EPitchType[] PitchTypes { get; set; }

    /// <summary>
    /// Reads the pitcher's comma separated pitch list.
    /// </summary>
    public void Init()
    {
        if (PitchTypeArray != null)
        {
            string[] names = PitchTypeArray.Split(',');
            PitchTypes = new EPitchType[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Trim lets a list such as "A, B" parse as well as "A,B". A name that is not an
                // EPitchType member, or an empty entry from a trailing or doubled comma, makes
                // Enum.Parse throw, which leaves PitchTypes allocated but only partly filled.
                PitchTypes[i] = (EPitchType)Enum.Parse(typeof(EPitchType), names[i].Trim());
            }
        }
    }

    public bool IsBatter()
    {
        // If any of the four pitcher role bits is set, the AND is nonzero and the result is false.
        // A value with none of those bits, 0 included, gives true.
        return (PlayerPosition & (EPlayerPosition.Starter | EPlayerPosition.LongRelief | EPlayerPosition.MiddleRelief | EPlayerPosition.ShortRelief)) == 0;
    }
}
