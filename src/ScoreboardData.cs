using System;
using System.Xml.Serialization;

[Serializable]
[XmlTypeAttribute( "ScoreboardData")]
public class ScoreboardData
{
    public ScoreboardData()
    {

    }

    #region Properties
    /// <summary>
    /// Gets or sets the strikes.
    /// </summary>
    /// <value>The strikes.</value>
    public int Strikes { get; set; }
 
    /// <summary>
    /// Gets or sets the balls.
    /// </summary>
    /// <value>The balls.</value>
    public int Balls { get; set; }

    /// <summary>
    /// Gets or sets the inning.
    /// </summary>
    /// <value>The inning.</value>
    public int Inning { get; set; }

    /// <summary>
    /// Gets or sets the outs.
    /// </summary>
    /// <value>The outs.</value>
    public int Outs { get; set; }

    /// <summary>
    /// Gets or sets the first base.
    /// </summary>
    /// <value>The first base.</value>
    public int PlayerOnFirst { get; set; }

    /// <summary>
    /// Gets or sets the second base.
    /// </summary>
    /// <value>The second base.</value>
    public int PlayerOnSecond { get; set; }

    /// <summary>
    /// Gets or sets the third base.
    /// </summary>
    /// <value>The third base.</value>
    public int PlayerOnThird { get; set; }

    /// <summary>
    /// Gets or sets the home team score.
    /// </summary>
    /// <value>The home team score.</value>
    public int HomeTeamScore { get; set; }

    /// <summary>
    /// Gets or sets the visiting team score.
    /// </summary>
    /// <value>The visiting team score.</value>
    public int VisitingTeamScore { get; set; }


    public int EarnedRunOuts { get; set; }

    public int EarnedRunPlayerOnFirst { get; set; }

    public int EarnedRunPlayerOnSecond { get; set; }

    public int EarnedRunPlayerOnThird { get; set; }

    /// <summary>
    /// Gets or sets the inning half.
    /// </summary>
    /// <value>The inning half.</value>
    public EInningHalf InningHalf { get; set; }
    #endregion
}
