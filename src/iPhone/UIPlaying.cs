/*
 * Runs the in-game baseball HUD as a singleton: the pitching sequence, swing input with a
 * cooldown, a minimap of base runners, tutorial prompts and the popup dialogs. A pitch starts with
 * ShowTiming, which arms the timing meter and zeroes pitchTime. The next BeforeThrow (Click calls
 * it when isInAir is false) freezes the ratio of pitchTime to the pitch type's time, and
 * CloseTiming grades it and starts the throw halfway through its one second. Popups are cloned
 * from prefab fields and placed by InitPopupObj; the modal ones set Time.timeScale to 0.0001 and
 * get OnPopupDismiss as their close callback, which sets it back to 1.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIPlaying : MonoInstance<UIPlaying>
{
	/// <summary>
	/// Index values for ShowText; index 0 also shows the home run card when the batter's
	/// OverallRating is at least 6.
	/// </summary>
	public static class TextStyle { public const int good = 0, normal = 1, bad = 2, beat = 3; }//ShowText's particle

	public bool isInAir;

	/// <summary>
	/// Swing cooldown in seconds: Click and HitOnChallenge accept a swing only while it is below
	/// zero and then set it to 1; Update counts it down only while positive, so it stops just under
	/// zero, e.g. 0.01 minus a 0.016 frame gives -0.006.
	/// </summary>
	public float hitTime = -1f;

	private bool isClose;

	/// <summary>
	/// Starts true so BeforeThrow does nothing until ShowTiming has armed the meter; BeforeThrow
	/// sets it again so each pitch is timed once.
	/// </summary>
	private bool isFinish = true;

	public DialogGame dialogGame;

	public DialogChallenge dialogChallenge;

	public Transform popupsRoot;

	public Transform textRoot;

	public GameObject dialogPurchase;

	public GameObject dialogChange;

	public GameObject dialogEndOfGame;

	public GameObject dialogEndOfInning;

	public GameObject dialogPitcherInfo;

	public GameObject dialogBatterInfo;

	public GameObject dialogGoExtraBase;

	public GameObject dialogText;

	public GameObject dialogPause;

	public GameObject dialogChallengeText;

	public GameObject dialogMidText;

	public GameObject homeRunPlayer;

	private Collider lastClickCollider;

	/// <summary>
	/// -1 means ProposeClick has accepted no click yet, so the first click always passes.
	/// </summary>
	private float lastClickTime = -1f;

	public float MinumumClickDelay = 1f;

	/// <summary>
	/// Seconds since ShowTiming; Update stops adding once it reaches 10, so it ends at most one
	/// frame past 10.
	/// </summary>
	private float pitchTime;

	private void Start()
	{
		// Activates the parents of the pitch meter and the hit strike box so that later toggles of
		// their children show on screen.
		dialogGame.pitchAll.transform.parent.gameObject.SetActive(true);
		dialogGame.spriteBoxInHit.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Accepts a click when none was accepted before, when MinumumClickDelay has passed, or when
	/// the same non-null collider is clicked again; with a delay of 1 and a click at 5.0, another
	/// collider is refused at 5.6 and accepted at 6.0. Real time is used, so the delay still runs
	/// while popups slow Time.timeScale.
	/// </summary>
	public bool ProposeClick(Collider collider)
	{
		bool result = false;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (lastClickTime == -1f || lastClickTime + MinumumClickDelay <= realtimeSinceStartup || (collider == lastClickCollider && collider != null))
		{
			result = true;
			lastClickTime = realtimeSinceStartup;
			lastClickCollider = collider;
			return result;
		}
		Debug.Log("This click was too fast, skipping...");
		return result;
	}

	/// <summary>
	/// Maps a world position onto the base-run minimap: height is dropped, the point turned -45
	/// degrees about the vertical axis, scaled by 150/35 and shifted by -75, so the world origin
	/// lands at (0, -75). A point mapped below -100 hides its sprite instead, and Update skips
	/// inactive sprites afterwards.
	/// </summary>
	private void SetBaseRunPosition(GameObject obj, Vector3 pos)
	{
		pos.y = 0f;
		pos = Quaternion.Euler(0f, -45f, 0f) * pos;
		pos = pos / 35f * 150f;
		pos.z -= 75f;
		if (pos.z < -100f)
		{
			obj.SetActiveRecursively(false);
		}
		else
		{
			obj.transform.localPosition = new Vector3(pos.x, pos.z, 0f);
		}
	}

	private void Update()
	{
		if (hitTime > 0f)
		{
			hitTime -= Time.deltaTime;
		}
		if (pitchTime < 10f)
		{
			pitchTime += Time.deltaTime;
		}
		// Unity's overloaded null test, so a destroyed dialog also ends the update; both timers
		// above still advance.
		if (!(dialogGame != null))
		{
			return;
		}
		if (dialogGame.spriteBatter.active)
		{
			SetBaseRunPosition(dialogGame.spriteBatter, FieldingManager.instance.Batter.gameObject.transform.position);
		}
		if (dialogGame.spriteFirst.active)
		{
			SetBaseRunPosition(dialogGame.spriteFirst, FieldingManager.instance.FirstBaseRunner.gameObject.transform.position);
		}
		if (dialogGame.spriteSecond.active)
		{
			SetBaseRunPosition(dialogGame.spriteSecond, FieldingManager.instance.SecondBaseRunner.gameObject.transform.position);
		}
		if (dialogGame.spriteThird.active)
		{
			SetBaseRunPosition(dialogGame.spriteThird, FieldingManager.instance.ThirdBaseRunner.gameObject.transform.position);
		}
	}

	public void Click()
	{
		if (isInAir)
		{
			// hitTime is set before the tutorial check, so a click ignored before the first
			// tutorial pitch still starts the one-second cooldown.
			if (hitTime < 0f)
			{
				hitTime = 1f;
				if (AppManager.instance.isTutorials && AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 0)
				{
					return;
				}
				GameplayManager.Instance.Hit();
			}
		}
		else
		{
			BeforeThrow();
		}
	}

	public void BeforeThrow()
	{
		// Only the first call after ShowTiming passes; isClose, set by CloseTiming, blocks calls
		// once grading has started.
		if (!isFinish && !isClose)
		{
			isFinish = true;
			float timePct = AppManager.instance.StorageManager.PitchTypeDataList.GetTimePct(FieldingManager.instance.Pitcher.iPitch);
			// Ratio of elapsed time to 2.5 times the pitch type's time percentage, e.g. 1.1 s with
			// a percentage of 0.8 gives 1.1 / 2.0 = 0.55.
			float fThrowOffset = pitchTime / (2.5f * timePct);
			BaseballSim.instance.fThrowOffset = fThrowOffset;
			dialogGame.spriteStar.GetComponent<TweenScale>().enabled = false;
			dialogGame.spriteStar.GetComponent<TweenRotation>().enabled = false;
			// Stops every coroutine on this component, including a running CloseTiming or
			// HomeRunPlayer, before grading starts.
			StopAllCoroutines();
			StartCoroutine(CloseTiming());
		}
	}

	public void ResetChosePlace()
	{
		dialogGame.tutorialsPlaceHand.GetComponent<TweenScale>().ResetToBeginning();
		dialogGame.tutorialsPlaceHand.GetComponent<TweenScale>().PlayForward();
		dialogGame.tutorialsPlaceHand.GetComponent<TweenPosition>().ResetToBeginning();
		dialogGame.tutorialsPlaceHand.GetComponent<TweenPosition>().PlayForward();
	}

	public void ShowChoicePosition()
	{
		if (AppManager.instance.isTutorials)
		{
			// The tutorial analytics step is logged only before the first full play and only for
			// the first pitch.
			if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay && AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 0)
			{
				Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 6);
			}
			dialogGame.tutorialsChosePitch.SetActiveRecursively(false);
			dialogGame.tutorialsChosePlace.SetActiveRecursively(true);
			ResetChosePlace();
		}
		HideChoicePitch();
		dialogGame.spriteBall.transform.localPosition = new Vector3(0f, 24f, 0f);
		dialogGame.moveInThrow.transform.localPosition = Vector3.zero;
		dialogGame.spriteBall.SetActiveRecursively(true);
		dialogGame.spritePress.SetActiveRecursively(true);
		dialogGame.spriteBoxInThrow.SetActiveRecursively(true);
	}

	public void HideChoicePitch()
	{
		dialogGame.buttonPitch[0].transform.parent.gameObject.SetActiveRecursively(false);
	}

	public void ShowChoicePitch()
	{
		if (AppManager.instance.isTutorials)
		{
			if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay && AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 0)
			{
				Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 5);
			}
			dialogGame.tutorialsChosePitch.SetActiveRecursively(true);
		}
		dialogGame.spritePress.SetActiveRecursively(false);
		// The parent is reactivated recursively first, which also turns every button back on; the
		// loop below then hides the ones the pitcher lacks.
		dialogGame.buttonPitch[0].transform.parent.gameObject.SetActiveRecursively(true);
		PlayerData data = FieldingManager.instance.Pitcher.Data;
		// Assumes at least five pitch buttons; a pitcher with 3 pitch types gets buttons 0 to 2
		// labelled from TrajectoryManager.pitchData and buttons 3 and 4 hidden.
		for (int i = 0; i < 5; i++)
		{
			if (i < data.PitchTypes.Length)
			{
				int num = (int)data.PitchTypes[i];
				dialogGame.buttonPitch[i].transform.Find("Label").GetComponent<UILabel>().text = TrajectoryManager.pitchData[num].name;
			}
			else
			{
				dialogGame.buttonPitch[i].SetActiveRecursively(false);
			}
		}
	}

	public void StartThrow()
	{
		GameplayManager.Instance.StartThrowPitchInThrow();
	}

	public void ShowChoiceTiming()
	{
		if (AppManager.instance.isTutorials)
		{
			if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay && AppManager.instance.ActiveGame.PitchingTeam.pitchesNum == 0)
			{
				Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 7);
			}
			dialogGame.tutorialsChosePlace.SetActiveRecursively(false);
		}
		dialogGame.spriteBall.SetActiveRecursively(false);
		dialogGame.spritePress.SetActiveRecursively(false);
		dialogGame.spriteBoxInThrow.SetActiveRecursively(false);
		dialogGame.spritePickOff.SetActiveRecursively(false);
		dialogGame.spriteCircle.SetActiveRecursively(true);
		ShowTiming();
	}

	private IEnumerator CloseTiming()
	{
		isClose = true;
		// Read on the first frame, since StartCoroutine runs the body up to the first yield at
		// once, so later growth of pitchTime does not change the grade.
		float pct = AppManager.instance.StorageManager.PitchTypeDataList.GetTimePct(FieldingManager.instance.Pitcher.iPitch);
		float pitchPct = pitchTime / (2.5f * pct);
		float fTime = 1f;
		bool isThrow = false;
		dialogGame.pitchThrowY.transform.localPosition = Vector3.zero;
		bool isGreat = false;
		bool isEarly = false;
		// Both bounds are exclusive: 0.5 is Great, 0.4 is Too Early, and exactly 0.48 or anything
		// from 0.6 up falls through to Too Late.
		if (pitchPct > 0.48f && pitchPct < 0.6f)
		{
			dialogGame.pitchController.GoodDismiss();
			MonoInstance<UIPlaying>.instance.ShowDialogMidText("Great!");
			isGreat = true;
		}
		else
		{
			if (pitchPct < 0.48f)
			{
				isEarly = true;
				MonoInstance<UIPlaying>.instance.ShowDialogMidText("Too Early!");
			}
			else
			{
				MonoInstance<UIPlaying>.instance.ShowDialogMidText("Too Late!");
			}
			dialogGame.pitchController.BadDismiss();
		}
		if (AppManager.instance.isTutorials && !AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay)
		{
			int num2 = 0;
			int num = 0;
			// A ratio above 0.999 gets its own code 3, separate from a plain late pitch's 2.
			if (pitchPct > 0.999f)
			{
				num2 = 3;
			}
			else if (isGreat)
			{
				num2 = 0;
			}
			else if (isEarly)
			{
				num2 = 1;
			}
			else
			{
				num2 = 2;
			}
			// The analytics step is the capped pitch count times ten plus the outcome, e.g.
			// pitchesNum 1 and an early pitch give (1 + 8) * 10 + 1 = 91; from pitchesNum 2 on the
			// tens part stays at 10.
			num = AppManager.instance.ActiveGame.PitchingTeam.pitchesNum + 8;
			if (num > 10)
			{
				num = 10;
			}
			Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, num * 10 + num2);
		}
		// Waits one second of scaled time and starts the throw once half of it has passed.
		while (fTime > 0f)
		{
			fTime -= Time.deltaTime;
			if (!isThrow && fTime < 0.5f)
			{
				isThrow = true;
				StartThrow();
			}
			yield return null;
		}
		// Hides the meter and resets its scale and the bad markers for the next pitch.
		dialogGame.pitchAll.SetActiveRecursively(false);
		dialogGame.pitchAll.transform.localScale = Vector3.one;
		dialogGame.pitchBadX.transform.localPosition = Vector3.zero;
		dialogGame.pitchBadY.transform.localPosition = Vector3.zero;
	}

	public void CloseAction()
	{
		// Starts grading directly, bypassing BeforeThrow's once-per-pitch guard and its coroutine
		// stop.
		StartCoroutine(CloseTiming());
	}

	public void ShowTiming()
	{
		// Arms the meter for a new pitch: BeforeThrow accepts one call again and pitchTime counts
		// from zero.
		isFinish = false;
		isClose = false;
		pitchTime = 0f;
		dialogGame.pitchAll.SetActiveRecursively(true);
		dialogGame.pitchController.BringIn();
	}

	public void Reset()
	{
		if (GameplayManager.Instance.gameStyle == EGameStyle.HitBall)
		{
			dialogGame.spriteBoxInHit.SetActiveRecursively(false);
			dialogGame.spriteBall.SetActiveRecursively(false);
			dialogGame.spritePress.SetActiveRecursively(false);
			dialogGame.spriteBoxInThrow.SetActiveRecursively(false);
			dialogGame.spriteSpeedBg.SetActiveRecursively(false);
			dialogGame.spriteBallHit.SetActiveRecursively(false);
			dialogGame.spritePickOff.SetActiveRecursively(false);
		}
		else
		{
			dialogGame.spriteBoxInHit.SetActiveRecursively(false);
			dialogGame.spriteBall.SetActiveRecursively(false);
			dialogGame.spritePress.SetActiveRecursively(false);
			dialogGame.spriteBoxInThrow.SetActiveRecursively(false);
			dialogGame.spriteSpeedBg.SetActiveRecursively(false);
			dialogGame.spritePickOff.SetActiveRecursively(false);
			dialogGame.spriteBallHit.SetActiveRecursively(false);
		}
	}

	public float GetTargetX()
	{
		float x = dialogGame.spriteBall.transform.localPosition.x;
		float x2 = dialogGame.spriteBoxInThrow.transform.localPosition.x;
		// Inverse of SetTargetXY on the x axis but mirrored about 2: after SetTargetXY(3, y),
		// GetTargetX returns 4 - 3 = 1.
		return 4f - (2f + (x - x2) / GlobeData.fThrowX);
	}

	public float GetTargetY()
	{
		float y = dialogGame.spriteBall.transform.localPosition.y;
		float y2 = dialogGame.spriteBoxInThrow.transform.localPosition.y;
		// Unmirrored inverse of SetTargetXY: after SetTargetXY(x, 3) it returns 3.
		return 2f + (y - y2) / GlobeData.fThrowY;
	}

	public void SetTargetXY(float x, float y)
	{
		// Grid coordinates centred on 2 map onto the throw strike box, one unit per
		// GlobeData.fThrowX or fThrowY.
		float x2 = dialogGame.spriteBoxInThrow.transform.localPosition.x + (x - 2f) * GlobeData.fThrowX;
		float y2 = dialogGame.spriteBoxInThrow.transform.localPosition.y + (y - 2f) * GlobeData.fThrowY;
		dialogGame.spriteBall.transform.localPosition = new Vector3(x2, y2, 0f);
	}

	public void ShowInfo(string str)
	{
	}

	public void HideSpeed()
	{
		dialogGame.spriteSpeedBg.SetActiveRecursively(false);
		dialogGame.spriteBoxInHit.SetActiveRecursively(false);
		dialogGame.spriteBallHit.SetActiveRecursively(false);
	}

	public void HideSpeedAndBox()
	{
		HideSpeed();
		dialogGame.spriteBoxInThrow.SetActiveRecursively(false);
		dialogGame.spriteBall.SetActiveRecursively(false);
		dialogGame.spritePickOff.SetActiveRecursively(false);
	}

	public void ShowBallSpeed()
	{
		if (GameplayManager.Instance.gameStyle == EGameStyle.ThrowBall)
		{
			// In throw mode the speed panel sits 100 units to the right of the aim ball.
			dialogGame.spriteSpeedBg.transform.localPosition = dialogGame.spriteBall.transform.localPosition + new Vector3(100f, 0f, 0f);
			dialogGame.spriteBall.SetActiveRecursively(true);
			dialogGame.spriteBoxInThrow.active = true;
		}
		else
		{
			// In hit mode the ball marker is placed from the pitcher's target grid, centred on 2
			// and scaled by GlobeData.fHitX and fHitY around the hit strike box.
			float x = (FieldingManager.instance.Pitcher.fHorizontalTarget - 2f) * GlobeData.fHitX + dialogGame.spriteBoxInHit.transform.localPosition.x;
			float y = (FieldingManager.instance.Pitcher.fVerticalTarget - 2f) * GlobeData.fHitY + dialogGame.spriteBoxInHit.transform.localPosition.y;
			dialogGame.spriteBallHit.transform.localPosition = new Vector3(x, y, 0f);
			dialogGame.spriteBallHit.SetActiveRecursively(true);
			dialogGame.spriteSpeedBg.transform.localPosition = dialogGame.spriteBallHit.transform.localPosition + new Vector3(100f, 0f, 0f);
		}
		// Both labels come from the pitcher's current pitch entry in TrajectoryManager.pitchData.
		dialogGame.labelSpeed.text = TrajectoryManager.pitchData[FieldingManager.instance.Pitcher.iPitch].speed + "MPS";
		dialogGame.labelPitch.text = TrajectoryManager.pitchData[FieldingManager.instance.Pitcher.iPitch].name;
		dialogGame.spriteSpeedBg.SetActiveRecursively(true);
	}

	public void ShowChange(bool isPitcher, PlayerData play0, PlayerData play1, PlayerData play2, Action change1, Action change2, Action back)
	{
		// Each popup follows one pattern: clone the prefab, place it under a root with
		// InitPopupObj, then Setup and Show only when the expected component is present; this one
		// leaves time running.
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogChange);
		InitPopupObj(obj, popupsRoot);
		DialogChange component = obj.GetComponent<DialogChange>();
		if (component != null)
		{
			component.Setup(isPitcher, play0, play1, play2, change1, change2, back);
			component.Show();
		}
	}

	public void ShowPitcherInfo(PlayerData pitcher, PlayerData batter, TeamData team, bool isPickOff, Action pickOff, bool isChange, Action change, bool isDrink, Action drink, Action throwBall)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogPitcherInfo);
		InitPopupObj(obj, popupsRoot);
		DialogPitcherInfo component = obj.GetComponent<DialogPitcherInfo>();
		if (component != null)
		{
			component.Setup(pitcher, batter, team, isPickOff, pickOff, isChange, change, isDrink, drink, throwBall);
			component.Show();
		}
	}

	public void ShowBatterInfo(PlayerData pitcher, PlayerData batter, TeamData team, bool isPickOff, Action pickOff, bool isChange, Action change, bool isDrink, Action drink, Action throwBall)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogBatterInfo);
		InitPopupObj(obj, popupsRoot);
		DialogBatterInfo component = obj.GetComponent<DialogBatterInfo>();
		if (component != null)
		{
			component.Setup(pitcher, batter, team, isPickOff, pickOff, isChange, change, isDrink, drink, throwBall);
			component.Show();
		}
	}

	public void ShowGoExtraBase(Action goAction, Action stayAction, string result, int baseNum, string name, int speed)
	{
		// Nearly freezes scaled time while the choice is open; OnClose restores it through
		// OnPopupDismiss.
		Time.timeScale = 0.0001f;
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogGoExtraBase);
		InitPopupObj(obj, popupsRoot);
		DialogGoExtraBase component = obj.GetComponent<DialogGoExtraBase>();
		if (component != null)
		{
			component.Setup(goAction, stayAction, result, baseNum, name, speed);
			component.OnClose = OnPopupDismiss;
			component.Show();
		}
	}

	public void ShowEndOfInning(string inning, string visitName, string homeName, string visitScore, string homeScore, int visit, int home, bool isAuto, Action autoAction, Action playAction)
	{
		Time.timeScale = 0.0001f;
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogEndOfInning);
		InitPopupObj(obj, popupsRoot);
		DialogEndOfInning component = obj.GetComponent<DialogEndOfInning>();
		if (component != null)
		{
			component.Setup(inning, visitName, homeName, visitScore, homeScore, visit, home, isAuto, autoAction, playAction);
			component.OnClose = OnPopupDismiss;
			component.Show();
		}
	}

	public void ShowEndOfGame(string ans, string hName, string hR, string hH, string hE, string vName, string vR, string vH, string vE, Action action1)
	{
		Time.timeScale = 0.0001f;
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogEndOfGame);
		InitPopupObj(obj, popupsRoot);
		DialogEndOfGame component = obj.GetComponent<DialogEndOfGame>();
		if (component != null)
		{
			component.Setup(ans, hName, hR, hH, hE, vName, vR, vH, vE, action1);
			component.OnClose = OnPopupDismiss;
			component.Show();
		}
	}

	/// <summary>
	/// Shows the batter's home run card for two seconds of scaled time, so a near-zero
	/// Time.timeScale stretches it.
	/// </summary>
	private IEnumerator HomeRunPlayer()
	{
		homeRunPlayer.GetComponent<HomeRunPlayer>().Set(FieldingManager.instance.Batter.Data);
		homeRunPlayer.SetActiveRecursively(true);
		float time = 2f;
		while (time > 0f)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		homeRunPlayer.SetActiveRecursively(false);
	}

	public void ShowText(string str, int index = -1)
	{
		// Only index 0 with a batter rated 6 or more plays the home run card; the default -1 never
		// does.
		if (index == 0 && FieldingManager.instance.Batter.Data.OverallRating >= 6)
		{
			StartCoroutine(HomeRunPlayer());
		}
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogText);
		InitPopupObj(obj, textRoot);
		DialogText component = obj.GetComponent<DialogText>();
		if (component != null)
		{
			// The callback dismisses the controller it receives.
			component.Setup(str, index, TextBringInComplete);
			component.Show();
		}
	}

	private void TextBringInComplete(ControlStateController entryController)
	{
		entryController.Dismiss();
	}

	private void InitPopupObj(GameObject obj, Transform ts)
	{
		// Assigning Transform.parent keeps the world transform, so local position and rotation are
		// reset right after to put the popup at the root's origin.
		obj.transform.parent = ts;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		// A popup with AdjustPositionX gets its Awake run again after reparenting and its scale
		// left as it is; any other has its scale reset to one.
		if (obj.GetComponent<AdjustPositionX>() != null)
		{
			obj.GetComponent<AdjustPositionX>().Awake();
		}
		else
		{
			obj.transform.localScale = Vector3.one;
		}
	}

	public void StartPickOff()
	{
		GameplayManager.Instance.StartPickOff();
	}

	private void OnPopupDismiss()
	{
		// Close callback of the modal popups; sets scaled time back to normal speed.
		Time.timeScale = 1f;
	}

	public void ShowPause(Action settingAction, Action homeAction, Action resumeAction)
	{
		// No pause dialog once the game is finished; the null check lets it open without a
		// GameplayManager.
		if (GameplayManager.Instance != null && GameplayManager.Instance.isFinish)
		{
			return;
		}
		Time.timeScale = 0.0001f;
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogPause);
		InitPopupObj(obj, popupsRoot);
		DialogPause component = obj.GetComponent<DialogPause>();
		if (component != null)
		{
			component.Setup(settingAction, homeAction, resumeAction);
			component.OnClose = OnPopupDismiss;
			component.Show();
		}
	}

	public void ShowBaseRun(bool flag1, bool flag2, bool flag3, int speed1, int speed2, int speed3, int speed4)
	{
		// Swaps the scoreboard and pause button for the base-run view; the batter label is always
		// filled, each runner label only when its flag is set, otherwise that sprite is hidden and
		// Update stops tracking it.
		dialogGame.containerBoard.SetActiveRecursively(false);
		dialogGame.containerPause.SetActiveRecursively(false);
		dialogGame.containerBase.SetActiveRecursively(true);
		dialogGame.spriteBatter.GetComponentInChildren<UILabel>().text = speed4.ToString();
		if (flag1)
		{
			dialogGame.spriteFirst.GetComponentInChildren<UILabel>().text = speed1.ToString();
		}
		else
		{
			dialogGame.spriteFirst.SetActiveRecursively(false);
		}
		if (flag2)
		{
			dialogGame.spriteSecond.GetComponentInChildren<UILabel>().text = speed2.ToString();
		}
		else
		{
			dialogGame.spriteSecond.SetActiveRecursively(false);
		}
		if (flag3)
		{
			dialogGame.spriteThird.GetComponentInChildren<UILabel>().text = speed3.ToString();
		}
		else
		{
			dialogGame.spriteThird.SetActiveRecursively(false);
		}
	}

	public void HideBaseRun()
	{
		// Restores the scoreboard and refreshes it before the pause button comes back.
		dialogGame.containerBoard.SetActiveRecursively(true);
		GameplayManager.Instance.scoreBoard.UpdateScoreBoard();
		dialogGame.containerPause.SetActiveRecursively(true);
		dialogGame.containerBase.SetActiveRecursively(false);
	}

	public void HitOnChallenge()
	{
		// Shares hitTime with Click, so swings in both modes use one cooldown.
		if (hitTime < 0f)
		{
			hitTime = 1f;
			MonoInstance<HitChallenge>.instance.Hit();
		}
	}

	public void InitRecord(int score)
	{
		if (dialogChallenge != null)
		{
			dialogChallenge.labelRecordUp.text = score.ToString();
		}
	}

	public void UpdateChallenge(float fTime)
	{
		// Negative time is shown as 0.00; "f2" gives two decimals, e.g. 3.456 becomes 3.46.
		if (fTime < 0f)
		{
			fTime = 0f;
		}
		if (dialogChallenge != null)
		{
			dialogChallenge.labelTime.text = fTime.ToString("f2");
		}
	}

	public void ShowEndOfChallenge(int score, bool newRecord)
	{
		if (dialogChallenge != null)
		{
			Time.timeScale = 0.0001f;
			dialogChallenge.dialogEnd.SetActiveRecursively(true);
			dialogChallenge.labelScoreInEnd.text = score.ToString();
			if (newRecord)
			{
				dialogChallenge.labelRecordNum.gameObject.SetActiveRecursively(false);
				// The reward is score / 10 in integer division, e.g. 257 gives 25; a new record
				// hides the old record number, otherwise the new-record label is hidden and the
				// stored record shown.
				dialogChallenge.labelRewardNum.text = (score / 10).ToString();
				return;
			}
			dialogChallenge.labelNewRecord.SetActiveRecursively(false);
			dialogChallenge.labelRecordNum.text = AppManager.instance.StoreManager.myTeamData.ChallengeRecrod.ToString();
			dialogChallenge.labelRewardNum.text = (score / 10).ToString();
		}
	}

	public void UpdateScore(int score)
	{
		if (dialogChallenge != null)
		{
			dialogChallenge.labelScore.text = score.ToString();
		}
	}

	public void ShowResult(bool isFoul, float dis, int addScore, int hitStreakNum, bool isHomeRun)
	{
		if (isFoul)
		{
			ShowText("Foul");
		}
		else
		{
			// Converts the distance to feet at 3.28 per metre and truncates, e.g. 120 gives 393.6,
			// shown as 393.
			int ft = (int)(dis * 3.28f);
			ShowDialogChallengeText(ft, addScore, hitStreakNum, isHomeRun);
		}
	}

	public void ShowDialogChallengeText(int ft, int addScore, int hitStreakNum, bool isHomeRun)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogChallengeText);
		InitPopupObj(obj, popupsRoot);
		DialogChallengeText component = obj.GetComponent<DialogChallengeText>();
		if (component != null)
		{
			component.Setup(ft, addScore, hitStreakNum, isHomeRun, TextBringInComplete);
			component.Show();
		}
	}

	public void ShowDialogPurchase()
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogPurchase);
		InitPopupObj(obj, popupsRoot);
		DialogPurchase component = obj.GetComponent<DialogPurchase>();
		if (component != null)
		{
			component.Setup(ECurrencyType.HARD);
			component.Show();
		}
	}

	public void ShowStrikeOpponent()
	{
		// Each tutorial prompt logs its analytics step only until the first full play is recorded.
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay)
		{
			Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 4);
		}
		dialogGame.tutorialsStrikeOpponent.SetActiveRecursively(true);
	}

	public void ShowWarmUp()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay)
		{
			Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 1);
		}
		dialogGame.tutorialsWarmUp.SetActiveRecursively(true);
	}

	public void ShowTapHit()
	{
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay)
		{
			Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 2);
		}
		// The tap prompt also nearly freezes scaled time, as ShowBatBall does.
		Time.timeScale = 0.0001f;
		dialogGame.tutorialsTapHit.SetActiveRecursively(true);
	}

	public void ShowBatBall()
	{
		Time.timeScale = 0.0001f;
		dialogGame.tutorialsBatBall.SetActiveRecursively(true);
	}

	public void ShowEndOfTutorials()
	{
		Time.timeScale = 0.0001f;
		// Runs once: the first completion logs the step, shows the reward, adds one to
		// draftNum[1], marks firstPlay and saves, so later calls only show the end panel.
		if (!AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay)
		{
			Platform.FlurryLogEvent(Flurry.Tutorial, FlurryType.Step, 11);
			dialogGame.tutorialsEndReward.SetActiveRecursively(true);
			AppManager.instance.StoreManager.myTeamData.draftNum[1]++;
			AppManager.instance.StoreManager.myTeamData.tutorialsData.firstPlay = true;
			AppManager.instance.StoreManager.Save();
		}
		dialogGame.tutorialsEnd.SetActiveRecursively(true);
	}

	public void ShowDialogMidText(string str)
	{
		// Timing texts appear only while the team has played 10 innings or fewer.
		if (AppManager.instance.StoreManager.myTeamData.InningsPlayed <= 10)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dialogMidText);
			InitPopupObj(obj, popupsRoot);
			DialogMidText component = obj.GetComponent<DialogMidText>();
			if (component != null)
			{
				component.Setup(str, TextBringInComplete);
				component.Show();
			}
		}
	}
}
