/*
 * Copies the active game's state onto the scoreboard: team names and scores, inning, count, outs,
 * pitch count, the inning-half indicators and the base-runner markers. UpdateScoreBoard reads
 * everything fresh from AppManager.instance.ActiveGame on each call and keeps no state between
 * calls.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
    public UILabel BallsAndStrikes;
    public GameObject BottomInningIndicator;
    public GameObject FirstBaseActive;
    public UILabel HTeamName;
    public UILabel HTeamScore;
    public UILabel Inning;
    public UILabel Outs;
    public GameObject SecondBaseActive;
    public GameObject ThirdBaseActive;
    public GameObject TopInningIndicator;
    public UILabel VTeamName;
    public UILabel VTeamScore;
    public UILabel pitchesNum;

    public void UpdateScoreBoard()
    {
        GameData activeGame = AppManager.instance.ActiveGame;

        // Most labels are optional, so each one is written only when it is assigned. This lets the
        // same component drive boards that show fewer fields.
        if (VTeamName != null)
            VTeamName.text = activeGame.VisitingTeam.RosterData.Name;

        if (VTeamScore != null)
            VTeamScore.text = activeGame.Scoreboard.VisitingTeamScore.ToString();

        if (HTeamName != null)
            HTeamName.text = activeGame.HomeTeam.RosterData.Name;

        if (HTeamScore != null)
            HTeamScore.text = activeGame.Scoreboard.HomeTeamScore.ToString();

        if (Inning != null)
            Inning.text = Utils.Ordinalize(activeGame.Scoreboard.Inning);

        if (BallsAndStrikes != null)
            BallsAndStrikes.text = activeGame.Scoreboard.Balls.ToString() + "-" + activeGame.Scoreboard.Strikes.ToString();

        // The inning-half indicators and base markers change only while this scoreboard object is
        // active; an inactive board keeps its old markers.
        if (gameObject.active == true)
        {
            // The Top half lights the top indicator and hides the bottom one; any other half does
            // the reverse.
            if (activeGame.Scoreboard.InningHalf == EInningHalf.Top)
            {
                TopInningIndicator.SetActiveRecursively(true);
                BottomInningIndicator.SetActiveRecursively(false);
            }
            else
            {
                TopInningIndicator.SetActiveRecursively(false);
                BottomInningIndicator.SetActiveRecursively(true);
            }
            if (FirstBaseActive != null)
            {
                // ManOnBase is asked about bases 1, 2 and 3 in turn, and each marker shows only
                // when that base is occupied.
                if (activeGame.ManOnBase(1) == true)
                {
                    FirstBaseActive.SetActiveRecursively(true);
                }
                else
                {
                    FirstBaseActive.SetActiveRecursively(false);
                }
            }
            if (SecondBaseActive != null)
            {
                if (activeGame.ManOnBase(2) == true)
                {
                    SecondBaseActive.SetActiveRecursively(true);
                }
                else
                {
                    SecondBaseActive.SetActiveRecursively(false);
                }
            }
            if (ThirdBaseActive != null)
            {
                if (activeGame.ManOnBase(3) == true)
                {
                    ThirdBaseActive.SetActiveRecursively(true);
                }
                else
                {
                    ThirdBaseActive.SetActiveRecursively(false);
                }
            }
        }

        if (Outs != null)
        {
            // Only 0 to 3 outs have text; any other value leaves the label unchanged.
            if (activeGame.Scoreboard.Outs == 0)
            {
                Outs.text = "No Outs";
            }
            else if (activeGame.Scoreboard.Outs == 1)
            {
                Outs.text = "1 Out";
            }
            else if (activeGame.Scoreboard.Outs == 2)
            {
                Outs.text = "2 Outs";
            }
            else if (activeGame.Scoreboard.Outs == 3)
            {
                Outs.text = "3 Outs";
            }
        }
        // The pitch count shown belongs to the team currently pitching, so it switches sides as
        // the innings change.
        if (pitchesNum != null)
            pitchesNum.text = activeGame.PitchingTeam.pitchesNum.ToString(); 
    }
}
