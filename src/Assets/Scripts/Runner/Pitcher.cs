/*
 * Chooses, scatters and times pitches. Targets are grid coordinates, and IsStrike counts [1,3] on
 * both axes as a strike. determinePitchTypeAndTarget picks a target zone and then a pitch type. It
 * uses the count, the sim's expected at-bat style, the user's innings played, the pitch styles in
 * Data.PitchTypes and fatigue. determinePitchTypeAndTargetInThrow takes the target from the UI and
 * scatters it by control. It records whether the scatter turned a strike into a ball or back, and
 * counts repeats for RepeatRate. StartThrowPitch plays the throw animation and arms throwTimer,
 * and Update calls the stored callback when that runs out.
 */
using UnityEngine;

public class Pitcher : Player {
	/// <summary>
	/// Grid coordinates: values near 0 and 4 sit beyond the edges, and GetPitchId buckets each axis
	/// into four cells.
	/// </summary>
	public float fHorizontalTarget;
	public float fVerticalTarget;
	
	public EPitchType currentPitch;
	public EPitchType previousPitch;
	
	/// <summary>
	/// Int form of currentPitch; determinePitchTypeAndTargetInThrow casts it back to set
	/// currentPitch.
	/// </summary>
	public int iPitch;
	
	private Vector3 currentReleasePos;
	
	public System.Action onThrowBall;
	
	private EHandedness handedness;
	
	private float throwTimer = 0f;
	private int preThrowId = 0;
	private int preThrowType = 0;
	
	/// <summary>
	/// Consecutive throws to the same grid cell (streakId) and of the same type (streakType);
	/// RepeatRate reads both.
	/// </summary>
	private int streakId = 0;
	private int streakType = 0;
	
	/// <summary>
	/// True when the scatter in determinePitchTypeAndTargetInThrow changed the strike or ball
	/// outcome of the UI target.
	/// </summary>
	public bool bStrikeError = false;

	public void determinePitchTypeAndTarget(int iUserInningsPlayed) {
		if(((AppManager)(AppManager.instance)).isTutorials) {
			// The first two tutorial pitches are a centered fastball. Later tutorial pitches are
			// fastballs at vertical 4, outside the zone, on the side given by the batter's
			// handedness.
			if(((AppManager)AppManager.instance).ActiveGame.PitchingTeam.pitchesNum < 2) {
				fVerticalTarget = 2;
				fHorizontalTarget = 2;
				currentPitch = EPitchType.Fastball;
				iPitch = (int) currentPitch;
			} else {
                if (MonoInstance<FieldingManager>.instance.Batter.Handedness == EHandedness.Left) {
                    fHorizontalTarget = 0;
                }else {
                    fHorizontalTarget = 4;
                }
                fVerticalTarget = 4;
                currentPitch = EPitchType.Fastball;
                iPitch = (int)currentPitch;
			}
			
			return;
		}

		previousPitch = currentPitch;

		float pitchWeightRatioInBestZones;
		float pitchWeightRatioInNotSoBestZones;
		int i;

		bool isForcingSoftEasyZoneSelection = false;
		bool isForcingEasyZoneSelection = false;
		bool isForcingSingleAvailablePitchSelection = false;
        bool isForcingPitchStyleMix = false;
        bool isDroppingFastMovement = false;
        bool isDroppingSlowMovementAndSpecial = false;

        // Lower innings played turn on more simplifying flags. Under 6 sets every flag but the
        // soft one, under 18 adds the soft flag and drops the mix flag, and 45 or more sets none.
        if (iUserInningsPlayed < 6)
        {
            isForcingSingleAvailablePitchSelection = true;
            isDroppingFastMovement = true;
            isDroppingSlowMovementAndSpecial = true;
            isForcingEasyZoneSelection = true;
            isForcingPitchStyleMix = true;
        }
        else if (iUserInningsPlayed < 18)
        {
            isForcingSingleAvailablePitchSelection = true;
            isDroppingFastMovement = true;
            isForcingEasyZoneSelection = true;
            isForcingSoftEasyZoneSelection = true;
        }
        else if (iUserInningsPlayed < 30)
        {
            isForcingSingleAvailablePitchSelection = true;
            isForcingEasyZoneSelection = true;
        }
        else if (iUserInningsPlayed < 45)
        {
            isForcingEasyZoneSelection = true;
        }

		// During a steal the first listed pitch type is used. Half the time it goes to the center;
		// otherwise it goes to a corner at vertical 3.5 or 0.5 and horizontal 0 or 4. iPitch is
		// left as it was.
		if(GameplayManager.Instance.IsStealing) {
			currentPitch = Data.PitchTypes[0];
			if(Random.Range( 0f, 1f ) < 0.5) {
				fVerticalTarget = 2f;
				fHorizontalTarget = 2f;
			}else {
				if(Random.Range( 0f, 1f ) < 0.5f) {
					fVerticalTarget = 3.5f;
				}else {
					fVerticalTarget = 0.5f;
				}
				if(Random.Range( 0f, 1f ) < 0.5f) {
					fHorizontalTarget = 0f;
				}else {
					fHorizontalTarget = 4f;
				}
			}
			return;
		}

		BaseballSim.EAtBatExpectedStyle atBatExpectedStyle = MonoInstance<BaseballSim>.instance.atBatExpectedStyle;
		int iBalls = AppManager.instance.ActiveGame.Scoreboard.Balls;
		int iStrikes = AppManager.instance.ActiveGame.Scoreboard.Strikes;

		// An AlmostWalk becomes a Walk with fewer than 2 balls, or with 2 balls at a 60% chance;
		// otherwise it becomes Normal. AlmostStrikeout resolves the same way on strikes.
		if(atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.AlmostWalk) {
			if(iBalls < 2 || ((iBalls == 2) && (Random.Range(0f, 1f) < 0.6f))) {
				atBatExpectedStyle = BaseballSim.EAtBatExpectedStyle.Walk;
			}else {
				atBatExpectedStyle = BaseballSim.EAtBatExpectedStyle.Normal;
			}
		}else if(atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.AlmostStrikeout) {
			if(iStrikes < 1 || ((iStrikes == 1) && (Random.Range(0f, 1f) < 0.6f))) {
				atBatExpectedStyle = BaseballSim.EAtBatExpectedStyle.Strikeout;
			}else {
				atBatExpectedStyle = BaseballSim.EAtBatExpectedStyle.Normal;
			}
		}

		bool isWalk = false;
		bool isPutAway = false;

		// These two ratios split one roll at 389. Below the first, the pitch goes to the central
		// zone; in the next band, to column 1 or 3; above both, to an outside spot. Walk at 3-0
		// gives 0.4 center, 0.1 edge and 0.5 outside.
		switch(atBatExpectedStyle) {
			case BaseballSim.EAtBatExpectedStyle.Walk:
				pitchWeightRatioInBestZones = 0.1f;
				pitchWeightRatioInNotSoBestZones = 0.1f;
				if(iBalls <= iStrikes) {
					pitchWeightRatioInBestZones = 0.05f;
					pitchWeightRatioInNotSoBestZones = 0.05f;
				}
				if(iStrikes == 2) {
					pitchWeightRatioInBestZones = 0f;
				}else if(iBalls == 3 && iStrikes == 0) {
					pitchWeightRatioInBestZones = 0.4f;
				}else if(iBalls == 3 && iStrikes == 1) {
					pitchWeightRatioInBestZones = 0.1f;
				}
				break;
			case BaseballSim.EAtBatExpectedStyle.Strikeout:
				pitchWeightRatioInBestZones = 0.1f;
				pitchWeightRatioInNotSoBestZones = 0.5f;
				if(iBalls == 3) {
					pitchWeightRatioInNotSoBestZones = 1f;
				}
				if((iStrikes == 2) && (iBalls < 2)) {
					pitchWeightRatioInBestZones = 0f;
					pitchWeightRatioInNotSoBestZones = 0.3f;
				}
				break;
			// Normal favors the center, at 0.6. Three balls, or single-pitch forcing with two
			// strikes (or one strike at a 75% chance), makes the center certain.
			default:
				pitchWeightRatioInBestZones = 0.6f;
				pitchWeightRatioInNotSoBestZones = 0;
				if((iBalls == 3) || (isForcingSingleAvailablePitchSelection && ((iStrikes == 2) || ((iStrikes == 1) && (Random.Range(0f, 1f) < 0.75f))))) {
					pitchWeightRatioInBestZones = 1f;
				}else if((iBalls == 2 && iStrikes == 0) || (((iBalls + iStrikes == 0) || (iBalls == 1 && iStrikes == 0)) && Random.Range(0f, 1f) < 0.25f)) {
					pitchWeightRatioInBestZones = 0.8f;
				}

				break;
		}

		if(GameplayManager.Instance.IsBunting && iStrikes < 2) {
			pitchWeightRatioInBestZones = 0.825f;
			pitchWeightRatioInNotSoBestZones = 0f;
		}
		
		// Easy-zone forcing folds the edge band into the center. For Walk it just discards the
		// edge band, so Walk gets no extra strikes.
		if(isForcingEasyZoneSelection) {
			if(atBatExpectedStyle != BaseballSim.EAtBatExpectedStyle.Walk) {
				pitchWeightRatioInBestZones += pitchWeightRatioInNotSoBestZones;
			}
			pitchWeightRatioInNotSoBestZones = 0f;
		}

		float up;
		up = Random.Range(0f, 1f);
		if(up < pitchWeightRatioInBestZones) {
			fVerticalTarget = Random.Range(1.4f, 2.6f);
			fHorizontalTarget = Random.Range(1.4f, 2.6f);
			// isWalk here only marks that the central band was taken; the type weights at 656 and
			// 667 read it.
			isWalk = true;
		}else if(up < pitchWeightRatioInBestZones + pitchWeightRatioInNotSoBestZones){
			fVerticalTarget = Random.Range(1.4f, 2.6f);
			if(Random.Range( 0f, 1f ) < 0.5f) {
				fHorizontalTarget = 1f;
			}else {
				fHorizontalTarget = 3f;
			}
		}else {
			// Somewhere random
			bool isWeightedRandomSelection = true;
			bool isHighZoneSelection = true;

			float risk = 0.6f;
			switch(atBatExpectedStyle) {
				case BaseballSim.EAtBatExpectedStyle.Walk:
				case BaseballSim.EAtBatExpectedStyle.AlmostWalk:
				case BaseballSim.EAtBatExpectedStyle.Normal:
					risk = 0.3f;
				break;
			}
			
			// With probability risk, one axis is kept from before. For non-Strikeout styles, an
			// 80% draw keeps the vertical; otherwise the horizontal is kept.
			if(Random.Range(0f, 1f) < risk) {
				if((Random.Range(0f, 1f) < 0.8f) && (atBatExpectedStyle != BaseballSim.EAtBatExpectedStyle.Strikeout)) {
					isHighZoneSelection = false;
				}else {
					isWeightedRandomSelection = false;
				}
			}

			if(isHighZoneSelection) {
				if(Random.Range(0f, 1f) < 0.5f) {
					fVerticalTarget = 3.5f;
				}else {
					fVerticalTarget = 0.5f;
				}

				// In Strikeout, pulls a corner pitch in to the zone's top or bottom edge, 3 or 1.
				if((atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Strikeout) && isWeightedRandomSelection) {
					if(fVerticalTarget == 3.5f) {
						fVerticalTarget = 3f;
					}else {
						fVerticalTarget = 1f;
					}
				}
			}

			if(isWeightedRandomSelection) {
				if(Random.Range( 0f, 1f ) < 0.5f) {
					fHorizontalTarget = 0f; 
				}else {
					fHorizontalTarget = 4f;
				}
			}

			// In Strikeout, half of the pitches that still sit at 3.5 or 0.5 move to column 1 or
			// 3. Only an exact 0 maps to 1; any other horizontal, kept values included, becomes 3.
			if(isHighZoneSelection && Random.Range(0f, 1f) < 0.5f && atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Strikeout) {
				if((iStrikes < 2) || (MonoInstance<BaseballSim>.instance.atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Strikeout)) {
					if((fVerticalTarget == 3.5f) || (fVerticalTarget == 0.5f)) {
						if(!isForcingEasyZoneSelection) {
							if(fHorizontalTarget == 0f) {
								fHorizontalTarget = 1;
							}else {
								fHorizontalTarget = 3;
							}
						}
					}
				}
			}

			isPutAway = true;
		}

		float pitchWeightRatioFastball = 0.4f;
		float pitchWeightRatioFastMovement = 0.25f;
		float pitchWeightRatioSlowMovement = 0.25f;
		float pitchWeightRatioChange = 0.1f;
		float pitchWeightRatioSpecial = 0f;

		bool hasThrownFastball = false;
		bool hasThrownFastMovement = false;
		bool hasThrownSlowMovement = false;
		bool hasThrownChange = false;
		bool hasThrownSpecial = false;

		// Each has-flag records whether that style appears among Data.PitchTypes, not whether it
		// was thrown earlier.
		int pitchListLength = Data.PitchTypes.Length;
		EPitchStyle[] pitchesStyles = new EPitchStyle[pitchListLength];
		for(i = 0; i < pitchListLength;i++) {
			pitchesStyles[i] = TrajectoryManager.pitchData[ (int) Data.PitchTypes[i]].pitchStyle;
			if(pitchesStyles[i] == EPitchStyle.Fastball) {
				hasThrownFastball = true;
			}else if(pitchesStyles[i] == EPitchStyle.FastMovement) {
				hasThrownFastMovement = true;
			}else if(pitchesStyles[i] == EPitchStyle.SlowMovement) {
				hasThrownSlowMovement = true;
			}else if(pitchesStyles[i] == EPitchStyle.Change) {
				hasThrownChange = true;
			}else if(pitchesStyles[i] == EPitchStyle.Special) {
				hasThrownSpecial = true;
			}
		}

		// Style weights by count, keyed on balls and then strikes. Zero balls falls to default:
		// 0-2 gives fastball 0.1, fast movement 0.3 and slow movement 0.6.
		switch(iBalls) {
			case 1:
				if(iStrikes == 0 || iStrikes == 1) {
					pitchWeightRatioFastball = 0.6f;
					pitchWeightRatioFastMovement = 0.4f;
					pitchWeightRatioSlowMovement = 0f;
					pitchWeightRatioChange = 0f;
				}else {
					pitchWeightRatioFastball = 0.1f;
					pitchWeightRatioFastMovement = 0.1f;
					pitchWeightRatioSlowMovement = 0.5f;
					pitchWeightRatioChange = 0.3f;
				}
				break;
			case 2:
				if( iStrikes == 0) {
					pitchWeightRatioFastball = 0.5f;
					pitchWeightRatioFastMovement = 0.2f;
					pitchWeightRatioSlowMovement = 0f;
					pitchWeightRatioChange = 0.3f;
				}else if(iStrikes == 1) {
					if(TrajectoryManager.pitchData[(int) previousPitch].pitchStyle == EPitchStyle.Change) {
						pitchWeightRatioFastball = 0.34f;
						pitchWeightRatioFastMovement = 0.33f;
						pitchWeightRatioSlowMovement = 0.33f;
						pitchWeightRatioChange = 0f;
					}else {
						pitchWeightRatioFastball = 0.34f;
						pitchWeightRatioFastMovement = 0.33f;
						pitchWeightRatioSlowMovement = 0f;
						pitchWeightRatioChange = 0.33f;
					}
				}else {
					pitchWeightRatioFastball = 0.6f;
					pitchWeightRatioFastMovement = 0.4f;
					pitchWeightRatioSlowMovement = 0f;
					pitchWeightRatioChange = 0f;
				}
				break;
			case 3:
				if(iStrikes == 0) {
					if(TrajectoryManager.pitchData[(int) previousPitch].pitchStyle != EPitchStyle.Change) {
						pitchWeightRatioFastball = 0.5f;
						pitchWeightRatioFastMovement = 0.25f;
						pitchWeightRatioSlowMovement = 0f;
						pitchWeightRatioChange = 0.25f;
					}else {
						pitchWeightRatioFastball = 0.5f;
						pitchWeightRatioFastMovement = 0.25f;
						pitchWeightRatioSlowMovement = 0.25f;
						pitchWeightRatioChange = 0f;
					}
				}else if(iStrikes == 1) {
					if(TrajectoryManager.pitchData[(int) previousPitch].pitchStyle != EPitchStyle.Change) {
						pitchWeightRatioFastball = 0.4f;
						pitchWeightRatioFastMovement = 0.3f;
						pitchWeightRatioSlowMovement = 0f;
						pitchWeightRatioChange = 0.3f;
					}else {
						pitchWeightRatioFastball = 0.45f;
						pitchWeightRatioFastMovement = 0.45f;
						pitchWeightRatioSlowMovement = 0.1f;
						pitchWeightRatioChange = 0f;
					}
				}else {
					pitchWeightRatioFastball = 0.45f;
					pitchWeightRatioFastMovement = 0.45f;
					pitchWeightRatioSlowMovement = 0.1f;
					pitchWeightRatioChange = 0f;
				}
				break;
			default:
				if(iStrikes == 0) {
					pitchWeightRatioFastball = 0.2f;
					pitchWeightRatioFastMovement = 0.4f;
					pitchWeightRatioSlowMovement = 0.4f;
					pitchWeightRatioChange = 0f;
				}else if(iStrikes == 1) {
					if(TrajectoryManager.pitchData[(int) previousPitch].pitchStyle == EPitchStyle.Fastball) {
						pitchWeightRatioFastball = 0.4f;
						pitchWeightRatioFastMovement = 0.2f;
						pitchWeightRatioSlowMovement = 0f;
						pitchWeightRatioChange = 0.4f;
					}else if(TrajectoryManager.pitchData[(int) previousPitch].pitchStyle == EPitchStyle.SlowMovement) {
						pitchWeightRatioFastball = 0.6f;
						pitchWeightRatioFastMovement = 0.4f;
						pitchWeightRatioSlowMovement = 0f;
						pitchWeightRatioChange = 0f;
					}else {
						pitchWeightRatioFastball = 0.6f;
						pitchWeightRatioFastMovement = 0.4f;
						pitchWeightRatioSlowMovement = 0f;
						pitchWeightRatioChange = 0f;
					}
				}else {
					pitchWeightRatioFastball = 0.1f;
					pitchWeightRatioFastMovement = 0.3f;
					pitchWeightRatioSlowMovement = 0.6f;
					pitchWeightRatioChange = 0f;
				}
				break;
		}

		// Weight on a style missing from the repertoire moves to the first present style in each
		// block's fixed order. If none is present, the weight stays and the fallback at 748
		// handles the pick.
		if(pitchWeightRatioFastball > 0 && !hasThrownFastball) {
			if(hasThrownFastMovement) {
				pitchWeightRatioFastMovement += pitchWeightRatioFastball;
				pitchWeightRatioFastball = 0f;
			}else if(hasThrownSlowMovement) {
				pitchWeightRatioSlowMovement += pitchWeightRatioFastball;
				pitchWeightRatioFastball = 0f;
			}else if(hasThrownChange) {
				pitchWeightRatioChange += pitchWeightRatioFastball;
				pitchWeightRatioFastball = 0f;
			}
		}

		if(pitchWeightRatioFastMovement > 0 && !hasThrownFastMovement) {
			if(hasThrownFastball) {
				pitchWeightRatioFastball += pitchWeightRatioFastMovement;
				pitchWeightRatioFastMovement = 0f;
			}else if(hasThrownSlowMovement) {
				pitchWeightRatioSlowMovement += pitchWeightRatioFastMovement;
				pitchWeightRatioFastMovement = 0f;
			}else if(hasThrownChange) {
				pitchWeightRatioChange += pitchWeightRatioFastMovement;
				pitchWeightRatioFastMovement = 0f;
			}
		}

		if(pitchWeightRatioSlowMovement > 0 && !hasThrownSlowMovement) {
			if(hasThrownFastMovement) {
				pitchWeightRatioFastMovement += pitchWeightRatioSlowMovement;
				pitchWeightRatioSlowMovement = 0f;
			}else if(hasThrownFastball) {
				pitchWeightRatioFastball += pitchWeightRatioSlowMovement;
				pitchWeightRatioSlowMovement = 0f;
			}else if(hasThrownChange) {
				pitchWeightRatioChange += pitchWeightRatioSlowMovement;
				pitchWeightRatioSlowMovement = 0f;
			}
		}

		if(pitchWeightRatioChange > 0 && !hasThrownChange) {
			if(hasThrownSlowMovement) {
				pitchWeightRatioSlowMovement += pitchWeightRatioChange;
				pitchWeightRatioChange = 0f;
			}else if(hasThrownFastball) {
				pitchWeightRatioFastball += pitchWeightRatioChange;
				pitchWeightRatioChange = 0f;
			}else if(hasThrownFastMovement) {
				pitchWeightRatioFastMovement += pitchWeightRatioChange;
				pitchWeightRatioChange = 0f;
			}
		}

		// Halves the four other weights and gives Special a flat 0.5. A set summing to 1 becomes
		// 0.5 plus 0.5.
		if(hasThrownSpecial) {
			pitchWeightRatioFastball *= 0.5f;
			pitchWeightRatioFastMovement *= 0.5f;
			pitchWeightRatioSlowMovement *= 0.5f;
			pitchWeightRatioChange *= 0.5f;
			pitchWeightRatioSpecial = 0.5f;
		}

		// For Walk or Strikeout central pitches, and for Strikeout edge-band pitches, 85% of the
		// fastball weight moves to a movement style. A fastball weight of 0.6 keeps 0.09 and
		// passes on 0.51.
		if((atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Strikeout) || (atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Walk)) {
			if(isWalk || (!isWalk && !isPutAway && atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Strikeout)) {
				if(pitchWeightRatioFastball > 0) {
					if(hasThrownFastMovement) {
						pitchWeightRatioFastMovement += 0.85f * pitchWeightRatioFastball;
						pitchWeightRatioFastball *= 0.15f;
					}else if(hasThrownSlowMovement) {
						pitchWeightRatioSlowMovement += 0.85f * pitchWeightRatioFastball;
						pitchWeightRatioFastball *= 0.15f;
					}
				}
			}
		}else if((isWalk && atBatExpectedStyle == BaseballSim.EAtBatExpectedStyle.Normal)) {
			PlayerData p = ((AppManager)AppManager.instance).StorageManager.PitcherDataList.getByID(((AppManager)(AppManager.instance)).ActiveGame.PitchingTeam.Pitcher);
			int adjustedPitcherControlDueToFatigude = p.ControlRating;
			float pitcherHasGreater = 0.3f;

			if(iBalls > iStrikes) {
				adjustedPitcherControlDueToFatigude = MonoInstance<BaseballSim>.instance.GetModifiedControlRatingDueToCurrentPitcherFatigue(adjustedPitcherControlDueToFatigude);

				if(adjustedPitcherControlDueToFatigude > 40) {
					pitcherHasGreater = 0.85f;
				}else if(adjustedPitcherControlDueToFatigude > 30) {
					pitcherHasGreater = 0.45f;
				}else if(adjustedPitcherControlDueToFatigude > 20) {
					pitcherHasGreater = 0.6f;
				}else if(adjustedPitcherControlDueToFatigude > 10) {
					pitcherHasGreater = 0.7f;
				}else {
					pitcherHasGreater = 0.85f;
				}

				if(Random.Range(0f, 1f) < pitcherHasGreater) {
					isDroppingFastMovement = true;
					isDroppingSlowMovementAndSpecial = true;
					isForcingSingleAvailablePitchSelection = true;

				}
			}

			if(!isDroppingFastMovement) {
				int stuff = p.StuffRating;
				if(stuff <= 30) {
					float willSelectHighZone;
					if(stuff > 20) {
						willSelectHighZone = 0.2f;
					}else if(stuff > 10) {
						willSelectHighZone = 0.4f;
					}else {
						willSelectHighZone = 0.6f;
					}

					if(Random.Range(0f, 1f) < willSelectHighZone) {
						isDroppingFastMovement = true;
						isDroppingSlowMovementAndSpecial = true;
						isForcingSingleAvailablePitchSelection = true;
					}
				}
			}
		}
		
		// Fast-movement weight splits half to fastball and half to change; slow-movement and
		// special weight goes to change.
		if(isDroppingFastMovement) {
			pitchWeightRatioFastball += pitchWeightRatioFastMovement * 0.5f;
			pitchWeightRatioChange += pitchWeightRatioFastMovement * 0.5f;
			pitchWeightRatioFastMovement = 0f;
		}
		
		if(isDroppingSlowMovementAndSpecial) {
			pitchWeightRatioChange += pitchWeightRatioSlowMovement;
			pitchWeightRatioSlowMovement = 0f;
		}

		if(isDroppingSlowMovementAndSpecial) {
			pitchWeightRatioChange += pitchWeightRatioSpecial;
			pitchWeightRatioSpecial = 0f;
		}

		float pitchWeightRatioTotal = pitchWeightRatioFastball + pitchWeightRatioFastMovement + pitchWeightRatioSlowMovement + pitchWeightRatioChange + pitchWeightRatioSpecial;
		// Roulette pick over the cumulative weights. With 0.4, 0.2, 0, 0.4, 0 a roll of 0.5 lands
		// in FastMovement.
		up = Random.Range(0f, pitchWeightRatioTotal);

		EPitchStyle pitchToThrow;
		if(up < pitchWeightRatioFastball) {
			pitchToThrow = EPitchStyle.Fastball;
		}else if(up < pitchWeightRatioFastball + pitchWeightRatioFastMovement) {
			pitchToThrow = EPitchStyle.FastMovement;
		}else if(up < pitchWeightRatioFastball + pitchWeightRatioFastMovement + pitchWeightRatioSlowMovement) {
			pitchToThrow = EPitchStyle.SlowMovement;
		}else if(up < pitchWeightRatioFastball + pitchWeightRatioFastMovement + pitchWeightRatioSlowMovement + pitchWeightRatioChange) {
			pitchToThrow = EPitchStyle.Change;
		}else {
			pitchToThrow = EPitchStyle.Special;
		}
		
		// A chosen style missing from the repertoire falls back in the order fastball, fast
		// movement, slow movement, change, special.
		if(((pitchToThrow == EPitchStyle.Fastball) && !hasThrownFastball) || 
		   ((pitchToThrow == EPitchStyle.FastMovement) && !hasThrownFastMovement) ||
		   ((pitchToThrow == EPitchStyle.SlowMovement) && !hasThrownSlowMovement) ||
		   ((pitchToThrow == EPitchStyle.Change) && !hasThrownChange) ||
		   ((pitchToThrow == EPitchStyle.Special) && !hasThrownSpecial)) {
			if(hasThrownFastball) {
				pitchToThrow = EPitchStyle.Fastball;
			}else if(hasThrownFastMovement) {
				pitchToThrow = EPitchStyle.FastMovement;
			}else if(hasThrownSlowMovement) {
				pitchToThrow = EPitchStyle.SlowMovement;
			}else if(hasThrownChange) {
				pitchToThrow = EPitchStyle.Change;
			}else {
				pitchToThrow = EPitchStyle.Special;
			}
		}
		
		// Gives each pitch of the chosen style a 0-based index and every other pitch -1. Styles
		// Fastball, Change, Fastball with Fastball chosen give 0, -1, 1 and a count of 2.
		int candidateCount = 0;
		int[] checkSum = new int[pitchListLength];
		for(i = 0; i < pitchListLength; i++) {
			if(pitchesStyles[i] == pitchToThrow) {
				checkSum[i] = candidateCount;
				candidateCount++;
			}else {
				checkSum[i] = -1;
			}
		}

		// Unity's float Random.Range can return its maximum, so the floor can equal candidateCount
		// and match nothing. That case, and zero candidates, fall back to the first pitch below.
		int randomChosenPitch = (int) Mathf.Floor(Random.Range(0f, (float) candidateCount));
		EPitchType chosenPitch = (EPitchType) (-1);
		EPitchStyle chosenPitchStyle = (EPitchStyle) (-1);
		for(i = 0; i < pitchListLength;i++) {
			if(checkSum[i] == randomChosenPitch) {
				chosenPitch = Data.PitchTypes[i];
				chosenPitchStyle = pitchesStyles[i];
				break;
			}
		}

		if(chosenPitch == (EPitchType) (-1)) {
			chosenPitch = Data.PitchTypes[0];
			chosenPitchStyle = pitchesStyles[0];
		}
		
		// Maps the chosen style straight to the base Fastball or Changeup type, whether or not it
		// is in Data.PitchTypes.
		if(isForcingSingleAvailablePitchSelection) {
			if((pitchToThrow == EPitchStyle.Fastball) && (chosenPitch != EPitchType.Fastball)) {
				chosenPitch = EPitchType.Fastball;
			}
			
			if((pitchToThrow == EPitchStyle.Change) && (chosenPitch != EPitchType.Changeup)) {
				chosenPitch = EPitchType.Changeup;
			}
		}
		
		if(isForcingSoftEasyZoneSelection) {
			// Any target but exactly (2,2) counts as off-center here; a central-band pick is a
			// random float, so it seldom equals 2.
			if(fVerticalTarget != 2f || fHorizontalTarget != 2f) {
				if(!(chosenPitch == EPitchType.Fastball || chosenPitch == EPitchType.Changeup)) {
					if(Random.Range(0f, 1f) < 0.3f) {
						chosenPitch = EPitchType.Fastball;
					}else {
						chosenPitch = EPitchType.Changeup;
					}
				}
			}
		}

		if(isForcingPitchStyleMix) {
			if((chosenPitch == EPitchType.Fastball) && (previousPitch == chosenPitch)) {
				chosenPitch = EPitchType.Changeup;
			}
		}

		TeamData currentTeam;
		// check if the starter/reliever is excessively tired so that a set of pitch will not be called
		if(((AppManager) AppManager.instance).ActiveGame.Scoreboard.InningHalf == EInningHalf.Top) {
			currentTeam = ((AppManager) AppManager.instance).ActiveGame.HomeTeam;
		}else {
			currentTeam = ((AppManager) AppManager.instance).ActiveGame.VisitingTeam;
		}

		BaseballSim.EPitcherFatigue pitcherFatigue = MonoInstance<BaseballSim>.instance.GetPitcherFatigueForTeamsCurrentPitcher(currentTeam);
		if(pitcherFatigue == BaseballSim.EPitcherFatigue.Exhausted || pitcherFatigue == BaseballSim.EPitcherFatigue.Dying) {
			if(Random.Range(0f, 1f) < 0.75 && iBalls > 1) {
					chosenPitch = pitcherFatigue == BaseballSim.EPitcherFatigue.Exhausted ? EPitchType.Fastball : EPitchType.Changeup;
			}
		}

		currentPitch = chosenPitch;
		iPitch = (int) currentPitch;

		// Reads the style from the repertoire pick, not the overrides after it; a 3.5 high target
		// then drops to 0 at a 75% chance.
		if(chosenPitchStyle == EPitchStyle.SlowMovement || chosenPitchStyle == EPitchStyle.Change) {
			if((fVerticalTarget == 3.5f) && (Random.Range( 0f, 1f ) < 0.75f)) {
				fVerticalTarget = 0f;
			}
		}
	}
	
	/// <summary>
	/// The scatter radius is (0.7 / (control/100 + throw offset))^3, clamped to [0.01, 1]. With
	/// control 0.7 and offset 0 it clamps to 1, and with offset 0.7 it is 0.125. The direction
	/// comes from MathUtil.Cos and MathUtil.Sin of a random value from 0 to 360.
	/// </summary>
	public void determinePitchTypeAndTargetInThrow( float fThrowOffset ) {
		
		if(GameplayManager.Instance.testMesh != null) {
			iPitch = GameplayManager.Instance.testMesh.pitchId - 1;
		}
		
		currentPitch = (EPitchType)iPitch;
		float fControl = MonoInstance<BaseballSim>.instance.GetModifiedControlRatingDueToCurrentPitcherFatigue( Data.ControlRating ) / 100f;
		float fThrow = Utils.GetThrowOffset( fThrowOffset );
		float fOffsetMuti = Mathf.Pow(0.7f / (fControl + fThrow), 3);
		
		float fOffset = Mathf.Clamp(fOffsetMuti, 0.01f, 1f);
		
		float fDay = UnityEngine.Random.Range(0f, 360f);
		fHorizontalTarget = MonoInstance<UIPlaying>.instance.GetTargetX();
		fVerticalTarget = MonoInstance<UIPlaying>.instance.GetTargetY();
		
		// Strike state of the unscattered UI target, compared after the scatter below.
		bStrikeError = this.IsStrike();
		
		fHorizontalTarget = MonoInstance<UIPlaying>.instance.GetTargetX() + MathUtil.Cos(fDay) * fOffset;
		fVerticalTarget = MonoInstance<UIPlaying>.instance.GetTargetY() + MathUtil.Sin(fDay) * fOffset;
		
		// The UI receives the horizontal mirrored as 4 - x.
		MonoInstance<UIPlaying>.instance.SetTargetXY(4 - fHorizontalTarget, fVerticalTarget);
		
		if(bStrikeError != IsStrike()) { 
			bStrikeError = true;
		}else {
			bStrikeError = false;
		}
		// preThrowType starts at 0, so a first pitch with iPitch 0 already counts as a streak of
		// 2.
		if(iPitch == preThrowType) {
			streakType++;
		}else {
			streakType = 1;
		}
		preThrowType = iPitch;
		
		
		int iPjId = this.GetPitchId(fHorizontalTarget, fVerticalTarget);
		if(iPjId == preThrowId) {
			streakId++;
		}else {
			streakId = 1;
		}
		preThrowId = iPjId;
		
	}
	
	/// <summary>
	/// Buckets each axis at 1, 2 and 3 into 0 to 3 and returns row*4+col, from 0 to 15. x=2.5,
	/// y=0.5 gives 8, and values below 0 or above 4 land in the edge cells.
	/// </summary>
	private int GetPitchId(float x, float y) {
		int row = 0;
		int col = 0;
		if(x < 1) {
			row = 0;
		}else if(x < 2) {
			row = 1;
		}else if(x < 3) {
			row = 2;
		}else {
			row = 3;
		}
		
		if(y < 1) {
			col = 0;
		}else if(y < 2) {
			col = 1;
		}else if(y < 3) {
			col = 2;
		}else {
			col = 3;
		}
		
		return (row * 4 + col);
	}
	
	public override void Update() {
		base.Update();
		
		// A positive throwTimer means a throw is pending; the callback fires once, on the frame
		// the timer reaches zero.
		if(throwTimer > 0) {
			throwTimer -= Time.deltaTime;
			
			if(throwTimer <= 0) {
				if(onThrowBall != null) {
					onThrowBall();
				}
				throwTimer = 0;
			}
		}
	}
	
	/// <summary>
	/// Replaces any earlier callback; it fires 1.35 s later through Update.
	/// </summary>
	public void StartThrowPitch( System.Action throwCallback ) {
		throwTimer = 1.35f;
		if(handedness == EHandedness.Left) {
			PlayAnimation(AnimationName.throwBallLeft);
		}else {
			PlayAnimation(AnimationName.throwBall);
		}
		
		onThrowBall = throwCallback;
	}
	
	public Vector3 GetReleasePosition() {
		return new Vector3( 10.97f, 1.78f, 10.86f );
	}
	
	public float GetCurveMultiplier() {
		if( handedness == EHandedness.Right ) {
			return 0.6f;
		} else {
			return -0.6f;
		}
	}
	
	/// <summary>
	/// Vertical within [2,4], plus horizontal under 0.5 for right-handed batters or over 3.5 for
	/// others. The (0,2) or (4,2) target from OverridePitchTypeAndTargetForHitByPitch meets these
	/// bounds.
	/// </summary>
	public bool IsHitByPitch( PlayerData batter){
		if(this.fVerticalTarget >= 2 && this.fVerticalTarget <= 4) {
			if(batter.Handedness == EHandedness.Right) {
				if(this.fHorizontalTarget < 0.5f) {
					return true;
				}
			}else {
				if(this.fHorizontalTarget > 3.5f) {
					return true;
				}
			}
		}
		return false;
	}
	
	public bool IsStrike(){
		if(this.fHorizontalTarget >= 1 && this.fHorizontalTarget <= 3 &&
						this.fVerticalTarget >= 1 && this.fVerticalTarget <= 3) {
			return true;
		}else {
			return false;
		}
	}
	
	public override void Init( PlayerData data ) {
		base.Init( data );
		handedness = data.Handedness;
	}
	
	public void OverridePitchTypeAndTargetForHitByPitch( Batter batter ) {
		if(batter.Handedness == EHandedness.Right) {
			fHorizontalTarget = 0f;
		} else {
			fHorizontalTarget = 4f;
		}
		fVerticalTarget = 2f;
		
		// Pitches that are neither fastball nor fast movement are forced to Fastball; iPitch is
		// not updated here.
		EPitchStyle pitchStyle = TrajectoryManager.pitchData[(int) currentPitch].pitchStyle;
		if(pitchStyle != EPitchStyle.Fastball && pitchStyle != EPitchStyle.FastMovement) {
			currentPitch = EPitchType.Fastball;
		}
	}

	public Pitcher() {

	}
	
	public EHandedness Handedness {
		get {
			return handedness;
		}
	}
	/// <summary>
	/// Adds 0.05 for a streak of 2 and 0.1 for a longer one, per counter, for a total of 0 to 0.2.
	/// streakId 3 with streakType 2 gives 0.15.
	/// </summary>
	public float RepeatRate() {
		float ret = 0;
		if(streakId > 2) {
			ret += 0.1f;
		}else if(streakId == 2) {
			ret += 0.05f;
		}
		
		if(streakType > 2) {
			ret += 0.1f;
		}else if(streakType == 2) {
			ret += 0.05f;
		}
		return ret;
	}
}
