/*
 * Fills the at-bat panel that compares the current pitcher and batter and offers bunt, steal,
 * pinch-hit and swing choices. Setup hides the choices that are not allowed, stores the four
 * callbacks, and writes names, photos, handedness, pitch list, ratings and star backgrounds into
 * whichever labels are assigned. Each button handler plays the click sound, runs its stored
 * callback if there is one, and then calls Close, so the callback runs before the dialog closes.
 * Pitcher ratings are shown after the fatigue adjustment from BaseballSim, with the loss in
 * brackets.
 */
using UnityEngine;
using System;

public class DialogBatterInfo : UIDialog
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

	public GameObject ButtonBunt;
	public GameObject ButtonSteal;
	public GameObject ButtonPinchHit;
	public UILabel stealBase;
	public UILabel stealSpeed;
	
	/// <summary>
	/// These callbacks stay null until Setup runs, and a button whose callback is null only plays
	/// the sound and closes.
	/// </summary>
	Action Buntaction =null;
	Action Stealaction =null;
	Action Pinchaction =null;
	Action Hitaction =null;
	
	public void BuntAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Buntaction != null)
		{
			Buntaction();
		}
		Close();
	}
	
	public void StealAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Stealaction != null)
		{
			Stealaction();
		}
		Close();
	}
	
	public void PinchAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Pinchaction != null)
		{
			Pinchaction();
		}
		Close();
	}
	
	public void HitAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if(Hitaction != null)
		{
			Hitaction();
		}
		Close();
	}
	
	public void Setup(PlayerData pitcher, PlayerData batter, TeamData team, bool isBunt, Action bunt, bool isSteal, Action steal, bool isPinch, Action pinch, Action hitBall)
	{
		// Setup only hides disallowed buttons and never reactivates them, so it expects them to
		// start active.
		if(!isBunt)
		{
			ButtonBunt.SetActiveRecursively(false);
			
		}
		if(!isSteal)
		{
			ButtonSteal.SetActiveRecursively(false);
		}
		else
		{
			// When ManOnBase(1) is true and ManOnBase(2) is false, the label reads 1ST with the
			// speed of Scoreboard.PlayerOnFirst. Every other case, including runners on both
			// bases, reads 2ND with the speed of PlayerOnSecond.
			if(AppManager.instance.ActiveGame.ManOnBase(1) && !AppManager.instance.ActiveGame.ManOnBase(2))
			{
				stealBase.text = "1ST";
				stealSpeed.text = "SPEED:" + AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnFirst).SpeedRating.ToString();
			}
			else 
			{
				stealBase.text = "2ND";
				stealSpeed.text = "SPEED:" + AppManager.instance.StorageManager.BatterDataList.getByID(AppManager.instance.ActiveGame.Scoreboard.PlayerOnSecond).SpeedRating.ToString();
			}

		}
		if(!isPinch)
		{
			ButtonPinchHit.SetActiveRecursively(false);
		}
		
		Hitaction = hitBall;
		Buntaction = bunt;
		Stealaction = steal;
		Pinchaction = pinch;
		
		string pitTypes = string.Empty;
		// Joins the names of the pitcher's pitch types with commas, so two types give "A,B", and
		// an empty array leaves the label empty.
		for (int ii=0; ii<pitcher.PitchTypes.Length; ++ii)
		{
			if (ii!=0) pitTypes += ',';
			pitTypes += TrajectoryManager.pitchData[(int)pitcher.PitchTypes[ii]].name;
		}
		pitchType.text = pitTypes;
		if(pitcher.Handedness == EHandedness.Left)
			pitch.text = "L";
		else
			pitch.text = "R";
		if(batter.Handedness == EHandedness.Left)
			bat.text = "L";
		else
			bat.text = "R";
		
		// Photos are loaded from Resources under Player/. A missing asset gives a null texture
		// rather than an error.
		if(batterTexture != null)
			batterTexture.mainTexture = Resources.Load("Player/"+batter.Photo) as Texture;
		if(pitcherTexture != null)
			pitcherTexture.mainTexture = Resources.Load("Player/"+pitcher.Photo) as Texture;
		if(pitcherName != null)
			pitcherName.text = pitcher.PlayerName;
		if(pitcherPosition != null)
			pitcherPosition.text = Utils.Abbr(pitcher.PlayerPosition);
		
		if(batterName != null)
			batterName.text = batter.PlayerName;
		if(batterPosition != null)
			batterPosition.text = Utils.Abbr(batter.PlayerPosition);
		
		// These are NGUI color tags. A fatigued rating is drawn green while it keeps at least half
		// of its base value and red below half, and [-] ends the color before the bracketed loss.
		string higher = "[00FF00]";
		string down = "[FF0000]";
		if(pitcherVit != null)
		{
			// Current vitality comes from the team and the maximum from the pitcher, and the label
			// shows them as current/max.
			int vit = team.GetPitcherVitality();
			int max = pitcher.Vitality;
			pitcherVit.text = vit+"/"+max;
		}
		if(arm != null)
		{
			int pitcherArmRating = pitcher.ArmRating;
			// For example, a base arm of 80 fatigued to 36 gives 36/80 = 0.45, so the label shows
			// 36 in red followed by (-44). Fatigued to 60 it gives 0.75 and a green 60(-20). An
			// unchanged rating is shown plain.
			int armRating = MonoInstance<BaseballSim>.instance.GetModifiedArmRatingDueToCurrentPitcherFatigue(pitcherArmRating);
			if(pitcherArmRating == armRating)
				arm.text = pitcherArmRating.ToString();
			else if(armRating*1.0f/pitcherArmRating<0.5f)
				arm.text = down + armRating + "[-](-" + (pitcherArmRating - armRating) + ")";
			else
				arm.text = higher + armRating + "[-](-" + (pitcherArmRating - armRating) + ")";
		}
		if(stf != null)
		{
			int pitcherStuffRating = pitcher.StuffRating;
			int stuffRating = MonoInstance<BaseballSim>.instance.GetModifiedStuffRatingDueToCurrentPitcherFatigue(pitcherStuffRating);
			if(pitcherStuffRating == stuffRating)
				stf.text = pitcherStuffRating.ToString();
			else if(stuffRating*1.0f/pitcherStuffRating<0.5f)
				stf.text = down + stuffRating + "[-](-" + (pitcherStuffRating - stuffRating) + ")";
			else
				stf.text = higher + stuffRating + "[-](-" + (pitcherStuffRating - stuffRating) + ")";
		}
		if(ctl != null)
		{
			int pitcherCtrlRating = pitcher.ControlRating;
			int ctrlRating = MonoInstance<BaseballSim>.instance.GetModifiedControlRatingDueToCurrentPitcherFatigue(pitcherCtrlRating);
			if(pitcherCtrlRating == ctrlRating)
				ctl.text = pitcherCtrlRating.ToString();
			else if(ctrlRating*1.0f/pitcherCtrlRating<0.5f)
				ctl.text = down + ctrlRating + "[-](-" + (pitcherCtrlRating - ctrlRating) + ")";
			else
				ctl.text = higher + ctrlRating + "[-](-" + (pitcherCtrlRating - ctrlRating) + ")";
		}
		if(power != null)
			power.text = batter.PowerRating.ToString();
		if(speed != null)
			speed.text = batter.SpeedRating.ToString();
		if(hit != null)
			hit.text = batter.HittingRating.ToString();
		if(pitcherStar != null)
		{
			Utils.SetStar(pitcherStar, pitcher.OverallRating);
			Utils.SetPlayerBg(pitcherBg,pitcher.OverallRating);
		}
		if(batterStar != null)
		{
			Utils.SetStar(batterStar, batter.OverallRating);
			Utils.SetPlayerBg(batterBg,batter.OverallRating);
		}
	}
}
