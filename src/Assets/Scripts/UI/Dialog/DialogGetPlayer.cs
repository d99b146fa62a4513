/*
 * Shows the card of a newly acquired player. Set hides the dialog's controller, then a coroutine
 * waits about one second of frame time before showing it again. It fills the card through DelaySet
 * and fades it in from the start of its alpha tween. OKAction closes the dialog and starts the
 * level-up flow when AppManager says one is due.
 */
using UnityEngine;
using System.Collections;

public class DialogGetPlayer : UIDialog
{
    public UILabel label1;
    public UILabel labelNum1;
    public UILabel label2;
    public UILabel labelNum2;
    public UILabel label3;
    public UILabel labelNum3;
    public UILabel label4;
    public UILabel labelNum4;
    public UILabel playerName;
    public UITexture playerImg;
    public UILabel labelPosition;
    public UISprite[] stars;

    public UILabel placedPosition;
    public UISprite[] playerBg;

    public void OKAction()
    {
        Close();

        if (AppManager.instance.ShouldLevelUp())
        {
            ShellManager.instance.SetLevelUp();
        }

        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonBack);

    }

    IEnumerator delay(PlayerData playerData, ERosterPositionType type)
    {
        // Counts down by Time.deltaTime each frame, so the wait follows game time: a 0.25 time
        // scale stretches it to about four seconds.
        float time = 1.0f;
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        controller.gameObject.SetActiveRecursively(true);

        DelaySet(playerData, type);

        controller.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        controller.gameObject.GetComponent<TweenAlpha>().PlayForward();
    }

    public void Set(PlayerData playerData, ERosterPositionType type)
    {
        controller.gameObject.SetActiveRecursively(false);
        StartCoroutine(delay(playerData, type));
    }

    public void DelaySet(PlayerData playerData, ERosterPositionType type)
    {
        if (playerData.Handedness == EHandedness.Left)
        {
            labelNum1.text = "L";
        }
        else
        {
            labelNum1.text = "R";
        }

        // Batters show power, hitting and speed; everyone else gets the pitching set of arm,
        // control and stuff.
        if (playerData.IsBatter())
        {
            label1.text = "BAT";

            label2.text = "PWR";
            label3.text = "HIT";
            label4.text = "SPD";

            labelNum2.text = playerData.PowerRating.ToString();
            labelNum3.text = playerData.HittingRating.ToString();
            labelNum4.text = playerData.SpeedRating.ToString();
        }
        else
        {
            label1.text = "PITCH";

            label2.text = "ARM";
            label3.text = "CTL";
            label4.text = "STF";

            labelNum2.text = playerData.ArmRating.ToString();
            labelNum3.text = playerData.ControlRating.ToString();
            labelNum4.text = playerData.StuffRating.ToString();
        }

        playerName.text = playerData.PlayerName;

        labelPosition.text = Utils.Abbr(playerData.PlayerPosition);

        // The photo name is loaded from the Resources Player folder; stars and background both
        // follow OverallRating.
        playerImg.mainTexture = (Texture)Resources.Load("Player/"+ playerData.Photo );
        Utils.SetStar(stars, playerData.OverallRating);
        Utils.SetPlayerBg(playerBg,playerData.OverallRating);

        // Any slot other than Inactive is named in the placement line; Inactive hides that line.
        if (type != ERosterPositionType.Inactive)
        {
            placedPosition.text = "Player placed at " + Utils.Abbr(type);
        }
        else
        {
            placedPosition.gameObject.SetActiveRecursively(false);
        }
    }
}
