/*
 * Pitcher-versus-batter info panel shown during play. Setup stores the team, the pitcher and the
 * callbacks, hides the pick-off, change and energy buttons that aren't allowed, and fills both
 * player cards. The throw, change and pick-off buttons each play a click, run their callback if
 * set and close. DrinkAction restores the pitcher's vitality by spending an energy item or gems
 * and keeps the panel open, refreshing it through UpdatePitcher. SetNum writes arm, stuff and
 * control adjusted for fatigue, so it and UpdatePitcher need Setup to have set pitcher and team
 * first.
 */
using UnityEngine;
using System;

public class DialogPitcherInfo : UIDialog
{
    public UILabel pitcherName;
    public UILabel pitcherPosition;
    public UILabel pitcherVit;
    public UITexture pitcherTexture;
    public UILabel pitch;
    public UILabel arm;
    public UILabel ctl;
    public UILabel stf;
    public UILabel pitchType;

    public UISprite[] pitcherStar;
    public UISprite[] pitcherBg;

    public UILabel batterName;
    public UILabel batterPosition;
    public UITexture batterTexture;
    public UILabel bat;
    public UILabel hit;
    public UILabel power;
    public UILabel speed;

    public UISprite[] batterStar;
    public UISprite[] batterBg;

    public GameObject ButtonPickOff;
    public GameObject ButtonChange;
    public GameObject ButtonEnery;

    public GameObject eneryGem;
    public UILabel eneryOwn;

    /// <summary>
    /// Callbacks stored by Setup; the button handlers skip a null one but still close.
    /// </summary>
    private Action Throwaction;
    private Action Changeaction;
    private Action PickOffaction;
    private Action Drinkaction;

    /// <summary>
    /// Set by Setup and read by UpdatePitcher and SetNum for the vitality text and ratings.
    /// </summary>
    private TeamData team;
    private PlayerData pitcher;

    public void ThrowAction()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        if (Throwaction != null)
        {
            Throwaction();
        }

        Close();
    }

    public void ChangeAction()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        if (Changeaction != null)
        {
            Changeaction();
        }

        Close();
    }

    public void PickOffAction()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
        if (PickOffaction != null)
        {
            PickOffaction();
        }

        Close();
    }

    /// <summary>
    /// An owned energy item is used first; only with none left does it charge gems at the supplies
    /// price. With too few gems it opens the purchase dialog and changes nothing.
    /// </summary>
    public void DrinkAction()
    {
        bool isDrink = false;
        if (AppManager.instance.StoreManager.myTeamData.energyNum > 0)
        {
            AppManager.instance.StoreManager.myTeamData.energyNum--;
            isDrink = true;
        }
        else
        {
            int gemPrice = AppManager.instance.StorageManager.SuppliesDataList.GetPrice1(3);
            if (AppManager.instance.StoreManager.myTeamData.gem >= gemPrice)
            {
                Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemPurchase, 203);
                AppManager.instance.StoreManager.myTeamData.gem -= gemPrice;
                isDrink = true;
            }
            else
            {
                MonoInstance<UIPlaying>.instance.ShowDialogPurchase();
            }
        }

        if (isDrink)
        {
            Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemUse, 203);
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
            // Vitality is set to the value AppManager.GetVitality returns for the pitching team's
            // pitcher, then the panel is redrawn.
            AppManager.instance.ActiveGame.PitchingTeam.CurrentPitcherVitality = AppManager.instance.GetVitality(AppManager.instance.ActiveGame.PitchingTeam.Pitcher);

            UpdatePitcher();
        }
    }

    public void UpdatePitcher()
    {
        // After a drink, the change and energy buttons are hidden, and the panel stays open with
        // the fresh vitality and ratings.
        ButtonChange.SetActiveRecursively(false);
        ButtonEnery.SetActiveRecursively(false);

        if (pitcherVit != null)
        {
            int own = team.GetPitcherVitality();
            int total = pitcher.Vitality;
            // A team value of 45 and a pitcher Vitality of 100 show as 45/100.
            pitcherVit.text = own + "/" + total;
            SetNum();
        }
    }

    public void Setup(PlayerData pitcher, PlayerData batter, TeamData team, bool isPickOff, Action pickOff, bool isChange, Action change, bool isDrink, Action drink, Action throwBall)
    {
        this.team = team;
        this.pitcher = pitcher;

        // Each flag only hides its button; nothing here turns a button back on.
        if (!isPickOff)
        {
            ButtonPickOff.SetActiveRecursively(false);
        }

        if (!isChange)
        {
            ButtonChange.SetActiveRecursively(false);
        }

        if (!isDrink)
        {
            ButtonEnery.SetActiveRecursively(false);
        }
        else
        {
            // With no energy items, the owned-count label is hidden and the gem price object
            // stays. With some, the gem object is hidden and the count shows, e.g. OWN:3.
            if (AppManager.instance.StoreManager.myTeamData.energyNum == 0)
            {
                eneryOwn.gameObject.SetActiveRecursively(false);
            }
            else
            {
                eneryGem.SetActiveRecursively(false);
                eneryOwn.text = ("OWN:" + AppManager.instance.StoreManager.myTeamData.energyNum);
            }
        }
        
        Throwaction = throwBall;
        Changeaction = change;
        Drinkaction = drink;
        PickOffaction = pickOff;
        string pitchTypeString = string.Empty;

        // Pitch names are joined with commas, each found by casting the pitch type to an index
        // into TrajectoryManager.pitchData, so two types give text like A,B.
        for (int i = 0; i < pitcher.PitchTypes.Length; i++)
        {
            if (i != 0)
            {
                pitchTypeString += ",";
            }

            pitchTypeString += TrajectoryManager.pitchData[(int)pitcher.PitchTypes[i]].name;
        }

        pitchType.text = pitchTypeString;

        if (pitcher.Handedness == EHandedness.Left)
        {
            pitch.text = "L" ;
        }
        else
        {
            pitch.text = "R";
        }

        if (batter.Handedness == EHandedness.Left)
        {
            bat.text = "L";
        }
        else
        {
            bat.text = "R";
        }

        // Each widget is null-checked, so the dialog still fills when some fields are left
        // unassigned.
        if (batterTexture != null )
        {
            batterTexture.mainTexture = (Texture)Resources.Load("Player/" + batter.Photo);
        }

        if (pitcherTexture != null )
        {
            pitcherTexture.mainTexture = (Texture)Resources.Load("Player/" + pitcher.Photo);
        }

        if (pitcherName != null)
        {
            pitcherName.text = pitcher.PlayerName;
        }

        if (pitcherPosition != null )
        {
           pitcherPosition.text = Utils.Abbr(pitcher.PlayerPosition);
        }
        
        if (batterName != null )
        {
            batterName.text = batter.PlayerName;
        }

        if (batterPosition != null )
        {
            batterPosition.text = Utils.Abbr(batter.PlayerPosition);
        }

        if (pitcherVit != null)
        {
            int own = team.GetPitcherVitality();
            int total = pitcher.Vitality;
            pitcherVit.text = own + "/" + total;
        }

        // SetNum reads the pitcher field stored at the top of Setup.
        SetNum();

        if (power != null )
        {
            power.text = batter.PowerRating.ToString();
        }

        if (speed != null)
        {
            speed.text = batter.SpeedRating.ToString();
        }

        if (hit != null )
        {
            hit.text = batter.HittingRating.ToString();
        }

        if (pitcherStar != null )
        {
            Utils.SetStar(pitcherStar, pitcher.OverallRating);
            Utils.SetPlayerBg(pitcherBg, pitcher.OverallRating);
        }

        if (batterStar != null)
        {
            Utils.SetStar(batterStar, batter.OverallRating);
            Utils.SetPlayerBg(batterBg, batter.OverallRating);
        }
    }

    /// <summary>
    /// Shows each rating against its fatigue-adjusted value from BaseballSim. Unchanged ratings are
    /// plain numbers; otherwise the reduced value is coloured with NGUI markup, where [-] ends the
    /// colour, and the loss follows in brackets. Red marks a drop below half: arm 80 reduced to 36
    /// gives 36/80 = 0.45 and [FF0000]36[-](-44), while 60 gives 0.75 and [00FF00]60[-](-20).
    /// </summary>
    private void SetNum()
    {
        string colorG = "[00FF00]";
        string colorR = "[FF0000]";

        if (arm != null)
        {
            int armRating = pitcher.ArmRating;
            int armRatingFatigued = MonoInstance<BaseballSim>.instance.GetModifiedArmRatingDueToCurrentPitcherFatigue(armRating);

            // The equality check comes first, so a base rating of 0 that fatigue leaves at 0 never
            // reaches the division.
            if (armRating == armRatingFatigued)
            {
                arm.text = armRating.ToString();
            }
            else
            {
                if ((armRatingFatigued * 1.0f / armRating) < 0.5f)
                {
                    arm.text = colorR + armRatingFatigued + "[-](-" + (armRating - armRatingFatigued) + ")";
                }
                else
                {
                    arm.text = colorG + armRatingFatigued + "[-](-" + (armRating - armRatingFatigued) + ")";
                }
            }
        }

        // Stuff and control follow the same rule as arm, each with its own fatigue call.
        if (stf != null)
        {
            int stuffRating = pitcher.StuffRating;
            int stuffRatingFatigued = MonoInstance<BaseballSim>.instance.GetModifiedStuffRatingDueToCurrentPitcherFatigue(stuffRating);

            if (stuffRating == stuffRatingFatigued)
            {
                stf.text = stuffRating.ToString();
            }
            else
            {
                if ((stuffRatingFatigued * 1.0f / stuffRating) < 0.5f)
                {
                    stf.text = colorR + stuffRatingFatigued + "[-](-" + (stuffRating - stuffRatingFatigued) + ")";
                }
                else
                {
                    stf.text = colorG + stuffRatingFatigued + "[-](-" + (stuffRating - stuffRatingFatigued) + ")";
                }
            }
        }

        if (ctl != null)
        {
            int controlRating = pitcher.ControlRating;
            int controlRatingFatigued = MonoInstance<BaseballSim>.instance.GetModifiedControlRatingDueToCurrentPitcherFatigue(controlRating);

            if (controlRating == controlRatingFatigued)
            {
                ctl.text = controlRating.ToString();
            }
            else
            {
                if ((controlRatingFatigued * 1.0f / controlRating) < 0.5f)
                {
                    ctl.text = colorR + controlRatingFatigued + "[-](-" + (controlRating - controlRatingFatigued) + ")";
                }
                else
                {
                    ctl.text = colorG + controlRatingFatigued + "[-](-" + (controlRating - controlRatingFatigued) + ")";
                }
            }
        }
    }
}
