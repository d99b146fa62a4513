/*
 * Fills a dialog that compares a current player (slot 0) with up to two replacement candidates
 * (slots 1 and 2), showing pitching ratings or batting ratings depending on the mode passed to
 * Setup. Setup stores three callbacks and writes every label. Each of the three button handlers
 * plays a click sound, runs its stored callback if one was set, then closes the dialog. If Setup
 * has not run, the buttons only close the dialog. In pitcher mode, slot 0's ratings go through
 * SetPitcherLabel, which shows them adjusted for current fatigue.
 */
using UnityEngine;
using System;

public class DialogChange : UIDialog
{
	/// <summary>
	/// Optional: Setup assigns the photo only when this reference is set.
	/// </summary>
	public UITexture playerImg;
	
	public UILabel player0Position;
	public UILabel player0Name;
	public UILabel player0Var1;
	public UILabel player0Num1;
	public UILabel player0Var2;
	public UILabel player0Num2;
	public UILabel player0Var3;
	public UILabel player0Num3;	
	public UILabel player0Var4;
	public UILabel player0Num4;
	/// <summary>
	/// Star and background sprites are switched by Utils from the player's OverallRating, so their
	/// length must match what Utils expects.
	/// </summary>
	public UISprite[] player0Stars;
	public UISprite[] player0Bg;
	public UILabel pitchType;
	
	public UILabel player1Name;
	public UILabel player1Var1;
	public UILabel player1Num1;
	public UILabel player1Var2;
	public UILabel player1Num2;
	public UILabel player1Var3;
	public UILabel player1Num3;	
	public UILabel player1Var4;
	public UILabel player1Num4;
	public UISprite[] player1Stars;
	
	public UILabel player2Name;
	public UILabel player2Var1;
	public UILabel player2Num1;
	public UILabel player2Var2;
	public UILabel player2Num2;
	public UILabel player2Var3;
	public UILabel player2Num3;	
	public UILabel player2Var4;
	public UILabel player2Num4;
	public UISprite[] player2Stars;
	
	public GameObject playerLeft;
	public GameObject playerRight;
	public UILabel labelButtonName1;
	public UILabel labelButtonName2;
	public UILabel labelTitle;
	public UILabel labelVitality;
	
	/// <summary>
	/// Set by Setup; a null callback means the matching button only plays the sound and closes.
	/// </summary>
	Action Change1action =null;
	Action Change2action =null;
	Action Backaction =null;
	
	/// <summary>
	/// The callback runs before Close, so it still sees the dialog open.
	/// </summary>
	public void Change1Action()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Change1action != null)
		{
			Change1action();
		}
		Close();
	}
	
	public void Change2Action()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Change2action != null)
		{
			Change2action();
		}
		Close();
	}
	
	public void BackAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Backaction != null)
		{
			Backaction();
		}
		Close();
	}
	
	/// <summary>
	/// play0 is dereferenced without a check and must not be null; play1 and play2 may be null.
	/// </summary>
	public void Setup(bool isPicher,PlayerData play0,PlayerData play1,PlayerData play2,Action change1,Action change2,Action back)
	{
		Backaction = back;
		Change1action = change1;
		Change2action = change2;
			
		
		// With no second candidate the right panel is hidden and play2 is pointed at play1, so the
		// play2 branches below fill the hidden labels with play1's data instead of skipping them.
		if(play2 == null)
		{
			playerRight.SetActiveRecursively(false);
			play2 = play1;
		}
		
		if(playerImg != null)
			playerImg.mainTexture = Resources.Load("Player/"+play0.Photo) as Texture;
		if(isPicher)
		{
			string playerPitchType = string.Empty;
			labelTitle.text = "Pitcher";
			// Current vitality comes from the pitching team and the maximum from play0, giving
			// text such as "45/100".
			int vit =   AppManager.instance.ActiveGame.PitchingTeam.GetPitcherVitality();
            int max = play0.Vitality;
            labelVitality.text = vit+"/"+max;
			labelButtonName1.text = labelButtonName2.text = "SUB IN";
			player0Var1.text = player1Var1.text = player2Var1.text = "PITCH";
			player0Var2.text = player1Var2.text = player2Var2.text = "ARM";
			player0Var3.text = player1Var3.text = player2Var3.text = "CTL";
			player0Var4.text = player1Var4.text = player2Var4.text = "STF";
			if(play0.Handedness == EHandedness.Left)
				player0Num1.text = "L";
			else
				player0Num1.text = "R";
			// Slot 0 shows fatigue-adjusted ratings here, while slots 1 and 2 show raw ratings.
			SetPitcherLabel(play0);
			if(play1 != null)
			{
				if(play1.Handedness == EHandedness.Left)
					player1Num1.text = "L";
				else
					player1Num1.text = "R";
				player1Name.text = play1.PlayerName;
				player1Num2.text = play1.ArmRating.ToString();
				player1Num3.text = play1.ControlRating.ToString();
				player1Num4.text = play1.StuffRating.ToString();
			}

			if(play2 != null)
			{
				if(play2.Handedness == EHandedness.Left)
					player2Num1.text = "L";
				else
					player2Num1.text = "R";
				player2Name.text = play2.PlayerName;
				player2Num2.text = play2.ArmRating.ToString();
				player2Num3.text = play2.ControlRating.ToString();
				player2Num4.text = play2.StuffRating.ToString();
			}

            // Joins the pitch names with commas, e.g. two pitch types give "A,B"; an empty
            // PitchTypes array leaves the label empty. Each enum value is used as an index into
            // pitchData.
            for (int ii = 0; ii < play0.PitchTypes.Length; ++ii)
            {
                if (ii != 0) playerPitchType += ",";
                playerPitchType += TrajectoryManager.pitchData[(int)play0.PitchTypes[ii]].name;
            }
            pitchType.text = playerPitchType;
		}else
		{
			labelTitle.text = "Batter";
			// Batter mode hides the pitch list and the vitality label, since neither applies.
			pitchType.gameObject.SetActiveRecursively(false);
			labelVitality.gameObject.SetActiveRecursively(false);
			labelButtonName1.text = labelButtonName2.text = "PINCH HIT";
			player0Var1.text = player1Var1.text = player2Var1.text = "BAT";
			player0Var2.text = player1Var2.text = player2Var2.text = "HIT";
			player0Var3.text = player1Var3.text = player2Var3.text = "PWR";
			player0Var4.text = player1Var4.text = player2Var4.text = "SPD";
			if(play0.Handedness == EHandedness.Left)
				player0Num1.text = "L";
			else
				player0Num1.text = "R";
			player0Num2.text = play0.HittingRating.ToString();
			player0Num3.text = play0.PowerRating.ToString();
			player0Num4.text = play0.SpeedRating.ToString();
			
			if(play1 != null)
			{
				if(play1.Handedness == EHandedness.Left)
					player1Num1.text = "L";
				else
					player1Num1.text = "R";
				player1Name.text = play1.PlayerName;
				player1Num2.text = play1.HittingRating.ToString();
				player1Num3.text = play1.PowerRating.ToString();
				player1Num4.text = play1.SpeedRating.ToString();
			}
			
			if(play2 != null)
			{
				if(play2.Handedness == EHandedness.Left)
					player2Num1.text = "L";
				else
					player2Num1.text = "R";
				player2Name.text = play2.PlayerName;
				player2Num2.text = play2.HittingRating.ToString();
				player2Num3.text = play2.PowerRating.ToString();
				player2Num4.text = play2.SpeedRating.ToString();
			}
		}
		
		// Runs in both modes: position, name, background and stars for slot 0, then stars for any
		// candidate present.
		player0Position.text = Utils.Abbr(play0.PlayerPosition);
		player0Name.text = play0.PlayerName;
		Utils.SetPlayerBg(player0Bg,play0.OverallRating);
		Utils.SetStar(player0Stars, play0.OverallRating);
		
		if(play1 != null)
			Utils.SetStar(player1Stars, play1.OverallRating);
		if(play2 != null)
			Utils.SetStar(player2Stars, play2.OverallRating);
	}
	
	/// <summary>
	/// For each of arm, control and stuff, asks BaseballSim for the fatigue-modified value. An
	/// unchanged value is shown plain. Otherwise the modified value is colored, "[-]" ends the
	/// color, and the drop follows in brackets. Red is used when the modified value is below half
	/// the base, green otherwise. Example: base 80, modified 36 gives ratio 0.45 and
	/// "[FF0000]36[-](-44)"; modified 60 gives 0.75 and "[00FF00]60[-](-20)".
	/// </summary>
	void SetPitcherLabel(PlayerData pitcher)
	{
		// Color markup tags that UILabel renders in its text.
		string higher = "[00FF00]";
		string down = "[FF0000]";
		
		if(player0Num2 != null)
		{
			int pitcherArmRating = pitcher.ArmRating;
			int armRating = MonoInstance<BaseballSim>.instance.GetModifiedArmRatingDueToCurrentPitcherFatigue(pitcherArmRating);
			// An equal result avoids the ratio entirely, so a base of 0 with a modified value of 0
			// is shown plainly.
			if(pitcherArmRating == armRating)
				player0Num2.text = pitcherArmRating.ToString();
			else if(armRating*1.0f/pitcherArmRating<0.5f)
				player0Num2.text = down + armRating + "[-](-" + (pitcherArmRating - armRating) + ")";
			else
				player0Num2.text = higher + armRating + "[-](-" + (pitcherArmRating - armRating) + ")";
		}
		if(player0Num3 != null)
		{
			int pitcherCtrlRating = pitcher.ControlRating;
			int ctrlRating = MonoInstance<BaseballSim>.instance.GetModifiedControlRatingDueToCurrentPitcherFatigue(pitcherCtrlRating);
			if(pitcherCtrlRating == ctrlRating)
				player0Num3.text = pitcherCtrlRating.ToString();
			else if(ctrlRating*1.0f/pitcherCtrlRating<0.5f)
				player0Num3.text = down + ctrlRating + "[-](-" + (pitcherCtrlRating - ctrlRating) + ")";
			else
				player0Num3.text = higher + ctrlRating + "[-](-" + (pitcherCtrlRating - ctrlRating) + ")";
		}
		if(player0Num4 != null)
		{
			int pitcherStuffRating = pitcher.StuffRating;
			int stuffRating = MonoInstance<BaseballSim>.instance.GetModifiedStuffRatingDueToCurrentPitcherFatigue(pitcherStuffRating);
			if(pitcherStuffRating == stuffRating)
				player0Num4.text = pitcherStuffRating.ToString();
			else if(stuffRating*1.0f/pitcherStuffRating<0.5f)
				player0Num4.text = down + stuffRating + "[-](-" + (pitcherStuffRating - stuffRating) + ")";
			else
				player0Num4.text = higher + stuffRating + "[-](-" + (pitcherStuffRating - stuffRating) + ")";
		}
	}
}
