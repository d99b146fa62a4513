/*
 * Stages and choreographs a baseball play on the field. A static constructor builds fixed field
 * geometry: bases, a base-running path and five sets of fielder spots. Init takes the batter,
 * pitcher, nine fielders and three base runners from PlayerOutfitManager, and Reset places them
 * for the next pitch. After contact, StartFieldersAfterBallHit and StartBaserunnersAfterBallHit
 * read BaseballSim's hitResult and queue actions on each fielder and runner, using static fielder
 * indices that the Set* methods must fill beforehand. GetBallToBase and its callers decide who
 * covers a base and whether the fielder holding the ball runs it there or throws, based on the
 * active game's base occupancy and out count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoInstance, the base the other managers here are reached through via
/// MonoInstance&lt;T&gt;.instance. Player references live on the instance, while field geometry and
/// per-play choices are static and shared.
/// </summary>
public class FieldingManager : MonoInstance<FieldingManager>
{
	/// <summary>
	/// Field alignment choices. CoverAllBases reads only the two shift values for the infield. The
	/// count entry equals the number of real alignments (five), the same as the number of position
	/// sets in TeamDefensePositions.
	/// </summary>
	public enum DefenseType
	{
		Straightaway,
		ShiftForLefty,
		ShiftForRighty,
		DoublePlayDepth,
		InfieldIn,
		DefenseTypesCount
	}

	/// <summary>
	/// The order doubles as the index into defendingPlayers and into each TeamDefensePositions set.
	/// CoverBase casts the enum straight to an int, and much of the code uses raw numbers: 0
	/// pitcher, 1 catcher, 2 first base, 3 second base, 4 third base, 5 shortstop, 6 to 8
	/// outfielders.
	/// </summary>
	public enum DefensePosition
	{
		Pitcher,
		Catcher,
		FirstBase,
		SecondBase,
		ThirdBase,
		Shortstop,
		LeftField,
		CenterField,
		RightField,
		DefensePositionsCount
	}

	/// <summary>
	/// Batter stance points near home plate, which sits at the origin. The two points are mirror
	/// images across the x = z diagonal.
	/// </summary>
	public static Vector3 BatterRightHandedPosition;

	public static Vector3 BatterLeftHandedPosition;

	/// <summary>
	/// Pitcher spot used by InitPlayerPositions; it lies on the x = z diagonal between home
	/// (origin) and second base (25, 0, 25).
	/// </summary>
	public static Vector3 PitchingRubberPos;

	/// <summary>
	/// Five points indexed by base number: 0 home, 1 first, 2 second, 3 third, and 4 home again at
	/// the same origin point, so code can target base 4 as the scoring base. First base lies along
	/// +x and third along +z.
	/// </summary>
	public static List<Vector3> BasePositions;

	/// <summary>
	/// Five sets of nine fielder spots, each in DefensePosition order. InitPlayerPositions reads
	/// only set 0.
	/// </summary>
	public static List<List<Vector3>> TeamDefensePositions;

	/// <summary>
	/// Runner standing points for base indices 0 to 4, kept apart from BasePositions; entry 4 sits
	/// just off the origin rather than on it.
	/// </summary>
	public static List<Vector3> RunnerBasePositions;

	/// <summary>
	/// Per-base points indexed like BasePositions; entries 0 and 4 are the origin.
	/// </summary>
	public static List<Vector3> LeadingPositions;

	/// <summary>
	/// Ten waypoints around the diamond: a point before first, first base, then a point after, for
	/// each of first, second and third, ending at home as index 9.
	/// </summary>
	public static List<Vector3> BaseRunningTrajectory;

	/// <summary>
	/// Points where a fielder covers each base, indexed like BasePositions and holding the same
	/// values. RestartFieldersWhenBallAtBase measures distances to entry 1.
	/// </summary>
	public static List<Vector3> FielderBasePositions;

	/// <summary>
	/// Indexed by the base being approached: entry 2 is the waypoint just past first, 3 the one
	/// past second, 4 the one past third, all taken from BaseRunningTrajectory; entries 0 and 1 are
	/// the origin.
	/// </summary>
	public static List<Vector3> ALittleBitTowardBase;

	/// <summary>
	/// Catcher spot used in place of the set-0 entry when the game style is ThrowBall; it is closer
	/// to home than the set-0 catcher point (-2.78, 0, -2.78).
	/// </summary>
	public static Vector3 CatcherPosition;

	/// <summary>
	/// Start_Index[b] is the BaseRunningTrajectory waypoint just before End_Index[b], the waypoint
	/// of base b. For example, base 2 spans waypoints 3 to 4 and home spans 8 to 9.
	/// </summary>
	public static int[] Base_Running_Start_Index;

	public static int[] Base_Running_End_Index;

	/// <summary>
	/// Read by CoverAllBases: ShiftForRighty sends the second baseman and ShiftForLefty the
	/// shortstop to cover second, unless that fielder is the one playing the ball.
	/// </summary>
	public DefenseType defenseTypeInfield;

	public DefenseType defenseTypeOutfield;

	/// <summary>
	/// Offsets passed to TrajectoryManager.ApplyTrajectoryOffsetCurved in LaunchBallAfterHit,
	/// scaled there by curveMultiplier; zero at both ends and deepest, at -2 on x, in the middle.
	/// </summary>
	private Vector2[] AfterHitCurve = new Vector2[5]
	{
		new Vector2(0f, 0f),
		new Vector2(-1.5f, 0f),
		new Vector2(-2f, 0f),
		new Vector2(-1.5f, 0f),
		new Vector2(0f, 0f)
	};

	public GameObject hitEffect;

	public CharacterShadowTest Shadow;

	public Ball Ball;

	/// <summary>
	/// Not serialized, so it stays null until Init fills it from PlayerOutfitManager; Init uses
	/// that null to decide whether to fetch references.
	/// </summary>
	[NonSerialized]
	public Batter Batter;

	[NonSerialized]
	public Pitcher Pitcher;

	/// <summary>
	/// Nine fielders in DefensePosition order. Several loops here index 0 to 8 directly, so the
	/// list must hold at least nine entries after Init.
	/// </summary>
	[NonSerialized]
	public List<Player> defendingPlayers;

	/// <summary>
	/// Runner objects are tied to a base, not to a player: each handles whoever occupies that base.
	/// Many methods use them right after checking activeGame.ManOnBase for that base, so each must
	/// exist whenever its base is occupied.
	/// </summary>
	[NonSerialized]
	public Runner FirstBaseRunner;

	[NonSerialized]
	public Runner SecondBaseRunner;

	[NonSerialized]
	public Runner ThirdBaseRunner;

	/// <summary>
	/// Copies of the last hit's path: gravityTrajectory holds the plain gravity arc and
	/// endTrajectory the curved path actually given to the ball. LaunchBallAfterHit clears and
	/// refills both on every call.
	/// </summary>
	private List<Vector3> endTrajectory = new List<Vector3>();

	private List<Vector3> gravityTrajectory = new List<Vector3>();

	/// <summary>
	/// One flag per BasePositions index; Reset sets all of them false.
	/// </summary>
	public static bool[] currentManOnBase;

	/// <summary>
	/// Per-play choices written through the static Set* methods and read by the StartFielders_*
	/// handlers. Being static, they persist from play to play, so each must be set for the current
	/// hit before StartFieldersAfterBallHit runs.
	/// </summary>
	public static int iPrimaryFielderForGrounder;

	public static bool bSingleIsAGrounder;

	/// <summary>
	/// Horizontal unit vectors built by SetFielderDirectionForHardGrounder and
	/// SetFielderDirectionForInfielderFeigningCatch.
	/// </summary>
	public static Vector3 v3FielderDirectionForHardGrounder;

	public static Vector3 v3InfielderDirectionForFeigningCatch;

	/// <summary>
	/// Also overwritten by StartFielders_TripleOrDouble, which stores the chosen relay man here and
	/// sets the feign time to 1.5.
	/// </summary>
	public static int iInfielderForOutfieldSingle;

	public static int iPrimaryFielderForHomeRun;

	public static int iSecondaryFielderForHomeRun;

	public static float fTimeToGoForOutfieldSingle;

	public static Quaternion angleDouble;

	/// <summary>
	/// Runs once before the type is first used and fills all static geometry. The positions
	/// variable is reassigned to a fresh list before each table, so no two tables share a list.
	/// </summary>
	static FieldingManager()
	{
		// Set 0 is built first; its nine entries follow DefensePosition order and are the only set
		// InitPlayerPositions places fielders at.
		List<List<Vector3>> teamPositions = new List<List<Vector3>>();
		List<Vector3> positions = new List<Vector3>();
		positions.Add(new Vector3(11.88f, 0f, 11.88f));
		positions.Add(new Vector3(-2.78f, 0f, -2.78f));
		positions.Add(new Vector3(28.33f, 0f, 1.94f));
		positions.Add(new Vector3(33.61f, 0f, 19.44f));
		positions.Add(new Vector3(1.94f, 0f, 28.33f));
		positions.Add(new Vector3(19.44f, 0f, 33.61f));
		positions.Add(new Vector3(25f, 0f, 70.83f));
		positions.Add(new Vector3(55.56f, 0f, 55.56f));
		positions.Add(new Vector3(70.83f, 0f, 25f));
		teamPositions.Add(positions);
		positions = new List<Vector3>();
		positions.Add(new Vector3(42.779f, 0f, 42.779f));
		positions.Add(new Vector3(-10f, 0f, -10f));
		positions.Add(new Vector3(102f, 0f, 7f));
		positions.Add(new Vector3(128f, 0f, 57f));
		positions.Add(new Vector3(30f, 0f, 100f));
		positions.Add(new Vector3(93.5f, 0f, 104f));
		positions.Add(new Vector3(100f, 0f, 255f));
		positions.Add(new Vector3(210f, 0f, 200f));
		positions.Add(new Vector3(265f, 0f, 90f));
		teamPositions.Add(positions);
		positions = new List<Vector3>();
		positions.Add(new Vector3(42.779f, 0f, 42.779f));
		positions.Add(new Vector3(-10f, 0f, -10f));
		positions.Add(new Vector3(100f, 0f, 30f));
		positions.Add(new Vector3(104f, 0f, 93.5f));
		positions.Add(new Vector3(7f, 0f, 102f));
		positions.Add(new Vector3(57f, 0f, 128f));
		positions.Add(new Vector3(255f, 0f, 100f));
		positions.Add(new Vector3(200f, 0f, 210f));
		positions.Add(new Vector3(90f, 0f, 265f));
		teamPositions.Add(positions);
		positions = new List<Vector3>();
		positions.Add(new Vector3(42.779f, 0f, 42.779f));
		positions.Add(new Vector3(-10f, 0f, -10f));
		positions.Add(new Vector3(90f, 0f, 7f));
		positions.Add(new Vector3(105f, 0f, 80f));
		positions.Add(new Vector3(7f, 0f, 90f));
		positions.Add(new Vector3(80f, 0f, 105f));
		positions.Add(new Vector3(90f, 0f, 255f));
		positions.Add(new Vector3(200f, 0f, 200f));
		positions.Add(new Vector3(255f, 0f, 90f));
		teamPositions.Add(positions);
		positions = new List<Vector3>();
		positions.Add(new Vector3(42.779f, 0f, 42.779f));
		positions.Add(new Vector3(-10f, 0f, -10f));
		positions.Add(new Vector3(88f, 0f, 7f));
		positions.Add(new Vector3(88f, 0f, 58f));
		positions.Add(new Vector3(7f, 0f, 88f));
		positions.Add(new Vector3(58f, 0f, 88f));
		positions.Add(new Vector3(76.5f, 0f, 216.75f));
		positions.Add(new Vector3(170f, 0f, 170f));
		positions.Add(new Vector3(216.75f, 0f, 76.5f));
		teamPositions.Add(positions);
		TeamDefensePositions = teamPositions;
		CatcherPosition = new Vector3(-1.5f, 0f, -1.5f);
		// End index per base number into BaseRunningTrajectory: base 1 is waypoint 1, base 2
		// waypoint 4, base 3 waypoint 7, and home (4) waypoint 9.
		Base_Running_End_Index = new int[5]
		{
			0,
			1,
			4,
			7,
			9
		};
		// Only entries 2 to 4 are assigned, giving 3, 6 and 8, each one waypoint before its End
		// index. Entries 0 and 1 keep the default 0, which for base 1 is also the waypoint before
		// first base.
		int[] startIndices = new int[5];
		startIndices[2] = 3;
		startIndices[3] = 6;
		startIndices[4] = 8;
		Base_Running_Start_Index = startIndices;
		BatterLeftHandedPosition = new Vector3(0.35f, 0f, -0.65f);
		BatterRightHandedPosition = new Vector3(-0.65f, 0f, 0.35f);
		PitchingRubberPos = new Vector3(11.89f, 0f, 11.89f);
		positions = new List<Vector3>();
		positions.Add(new Vector3(0f, 0f, 0f));
		positions.Add(new Vector3(24.79f, 0f, 0.22f));
		positions.Add(new Vector3(25f, 0f, 25f));
		positions.Add(new Vector3(0.22f, 0f, 24.79f));
		positions.Add(new Vector3(0f, 0f, 0f));
		FielderBasePositions = positions;
		positions = new List<Vector3>();
		positions.Add(new Vector3(0f, 0f, 0f));
		positions.Add(new Vector3(24.79f, 0f, 0.22f));
		positions.Add(new Vector3(25f, 0f, 25f));
		positions.Add(new Vector3(0.22f, 0f, 24.79f));
		positions.Add(new Vector3(0f, 0f, 0f));
		BasePositions = positions;
		positions = new List<Vector3>();
		positions.Add(new Vector3(0f, 0f, 0f));
		positions.Add(new Vector3(24.51f, 0f, 0f));
		positions.Add(new Vector3(24.2f, 0f, 24.2f));
		positions.Add(new Vector3(0f, 0f, 24.51f));
		positions.Add(new Vector3(0.14f, 0f, -0.28f));
		RunnerBasePositions = positions;
		positions = new List<Vector3>();
		positions.Add(new Vector3(0f, 0f, 0f));
		positions.Add(new Vector3(24.79f, 0f, 4.17f));
		positions.Add(new Vector3(22.22f, 0f, 25f));
		positions.Add(new Vector3(-1.11f, 0f, 22.22f));
		positions.Add(new Vector3(0f, 0f, 0f));
		LeadingPositions = positions;
		positions = new List<Vector3>();
		positions.Add(new Vector3(19.44f, 0f, -2.78f));
		positions.Add(new Vector3(24.51f, 0f, 0f));
		positions.Add(new Vector3(27.78f, 0f, 5.56f));
		positions.Add(new Vector3(27.78f, 0f, 19.44f));
		positions.Add(new Vector3(24.86f, 0f, 24.86f));
		positions.Add(new Vector3(19.44f, 0f, 27.78f));
		positions.Add(new Vector3(5.56f, 0f, 27.78f));
		positions.Add(new Vector3(0f, 0f, 24.51f));
		positions.Add(new Vector3(-2.78f, 0f, 19.44f));
		positions.Add(new Vector3(0.14f, 0f, -0.28f));
		BaseRunningTrajectory = positions;
		positions = new List<Vector3>();
		positions.Add(new Vector3(0f, 0f, 0f));
		positions.Add(new Vector3(0f, 0f, 0f));
		positions.Add(new Vector3(27.78f, 0f, 5.56f));
		positions.Add(new Vector3(19.44f, 0f, 27.78f));
		positions.Add(new Vector3(-2.78f, 0f, 19.44f));
		ALittleBitTowardBase = positions;
		// Sized to match BasePositions.
		currentManOnBase = new bool[5];
	}

	/// <summary>
	/// Casts a ray from 0.1 above home plate at the given angle in degrees, turned from +x (the
	/// first-base line) toward +z (the third-base line). The constant converts degrees to radians,
	/// so 45 gives the direction (0.707, 0, 0.707). RotateTowards stops at +z, so angles above 90
	/// give the third-base line. Returns the first infield or foul wall point within 1000 units, or
	/// the fixed point (300, 100, 300) when nothing is hit.
	/// </summary>
	public Vector3 GetWallPosAndHeight(float angle)
	{
		Vector3 rayOrigin = BasePositions[0] + Vector3.up * 0.1f;
		Vector3 direction = Vector3.RotateTowards(Vector3.right, Vector3.forward, angle * 0.01745329f, 0f);
		// Both wall layers are combined into one bit mask, so the ray stops at whichever wall it
		// meets first.
		int mask = (1 << LayerMask.NameToLayer("CollisionInFieldWall")) | (1 << LayerMask.NameToLayer("CollisionFoulWall"));
		if (Physics.Raycast(rayOrigin, direction, out RaycastHit hitInfo, 1000f, mask))
		{
			return hitInfo.point;
		}
		return new Vector3(300f, 100f, 300f);
	}

	/// <summary>
	/// Sets a static flag shared by all Runner objects; Reset clears it before each pitch, as it
	/// does the caught flag below.
	/// </summary>
	public void LetRunnersKnowThatHitBallLanded()
	{
		Runner.bBallDroppedIn = true;
	}

	public void LetRunnersKnowThatHitBallWasCaughtOnTheFly()
	{
		Runner.bBallCaught = true;
	}

	/// <summary>
	/// Same wall search from any origin along any direction. dir is normalized first, and the miss
	/// fallback (300, 0, 300) lies on the ground rather than at height 100.
	/// </summary>
	public static Vector3 GetWallPosFromPlayerPosition(Vector3 origin, Vector3 dir)
	{
		Vector3 rayOrigin = origin + Vector3.up * 0.1f;
		dir.Normalize();
		int mask = (1 << LayerMask.NameToLayer("CollisionInFieldWall")) | (1 << LayerMask.NameToLayer("CollisionFoulWall"));
		if (Physics.Raycast(rayOrigin, dir, out RaycastHit hitInfo, 1000f, mask))
		{
			return hitInfo.point;
		}
		return new Vector3(300f, 0f, 300f);
	}

	public void LaunchBall(List<Vector3> trajectory, float flightDuration)
	{
		Ball.Launch(trajectory, flightDuration, 0f);
	}

	/// <summary>
	/// Builds the hit ball's path from ballStartPos to target at the given speed, bends it by
	/// AfterHitCurve times curveMultiplier, launches it, and reports the first segment of the bent
	/// path as v3RotationAxis. Flight time comes from the unbent gravity solve and is not
	/// recomputed after bending. Reading trajectory[1] requires the solver to return at least two
	/// points.
	/// </summary>
	public void LaunchBallAfterHit(Vector3 ballStartPos, Vector3 target, float speed, float curveMultiplier, out Vector3 v3RotationAxis)
	{
		float flightDuration = 0f;
		flightDuration = TrajectoryManager.CalculateTotalTime(ballStartPos, target, speed);
		List<Vector3> trajectory = new List<Vector3>();
		TrajectoryManager.CalculateGravityTrajectory(trajectory, ballStartPos, target, speed);
		gravityTrajectory.Clear();
		gravityTrajectory.AddRange(trajectory);
		// The curve is applied in place after the plain arc was copied out, which is why
		// gravityTrajectory keeps the unbent path.
		TrajectoryManager.ApplyTrajectoryOffsetCurved(trajectory, AfterHitCurve, curveMultiplier);
		endTrajectory.Clear();
		endTrajectory.AddRange(trajectory);
		Ball.Launch(trajectory, flightDuration, 0f);
		v3RotationAxis = trajectory[1] - trajectory[0];
	}

	/// <summary>
	/// Prepares the field for the next pitch. It picks pitcher and batter by inning half, places
	/// and animates everyone, hands the pitcher the ball and clears per-play flags. Then it resets
	/// the camera, sim and playing UI where those singletons exist. Init calls it after filling the
	/// player references it relies on.
	/// </summary>
	public void Reset(EGameStyle gameStyle)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		int index = -1;
		PlayerData pitcherData;
		PlayerData batterData;
		// In the top half the home team pitches and the visiting team bats; the bottom half swaps
		// them. The batter is the batting team's BattingOrder entry at its NextBatterSlot.
		if (activeGame.Scoreboard.InningHalf == EInningHalf.Top)
		{
			pitcherData = AppManager.instance.StorageManager.PitcherDataList.getByID(activeGame.HomeTeam.Pitcher);
			index = AppManager.instance.ActiveGame.VisitingTeam.NextBatterSlot;
			batterData = AppManager.instance.StorageManager.BatterDataList.getByID(activeGame.VisitingTeam.BattingOrder[index]);
		}
		else
		{
			pitcherData = AppManager.instance.StorageManager.PitcherDataList.getByID(activeGame.VisitingTeam.Pitcher);
			index = AppManager.instance.ActiveGame.HomeTeam.NextBatterSlot;
			batterData = AppManager.instance.StorageManager.BatterDataList.getByID(activeGame.HomeTeam.BattingOrder[index]);
		}
		// Every fielder releases the ball before the pitcher is handed it further down.
		for (int i = 0; i < defendingPlayers.Count; i++)
		{
			defendingPlayers[i].ReleaseBall();
		}
		// Batter and pitcher data are loaded before InitPlayerPositions, which reads
		// Pitcher.Handedness to pick the idle throw animation and glove hand.
		Batter.Init(batterData);
		Pitcher.Init(pitcherData);
		Batter.SetHandedness(batterData.Handedness);
		InitPlayerPositions(gameStyle);
		Batter.SetFacing(Player.FacingState.FacePitchingRubber, 0f);
		Pitcher.SetFacing(Player.FacingState.FaceHomePlate, 0f);
		Ball.SetTrailRender(false);
		Pitcher.ForceBallToPlayer(Ball);
		// Runner flags and base flags from the previous play are cleared so a new hit starts with
		// the ball neither caught nor dropped in.
		Runner.bBallCaught = false;
		Runner.bBallDroppedIn = false;
		for (int j = 0; j < currentManOnBase.Length; j++)
		{
			currentManOnBase[j] = false;
		}
		// Each optional manager is reset only if its singleton exists; a missing one is skipped.
		if (MonoInstance<CameraManager>.instance != null)
		{
			MonoInstance<CameraManager>.instance.Reset();
		}
		if (MonoInstance<BaseballSim>.instance != null)
		{
			MonoInstance<BaseballSim>.instance.Reset();
		}
		if (MonoInstance<UIPlaying>.instance != null)
		{
			MonoInstance<UIPlaying>.instance.Reset();
		}
	}

	public void TransitionCloth()
	{
	}

	/// <summary>
	/// Applies skin colors for the current half. Fielders 1 to 8 get the roster entry for their
	/// position, the Pitcher object gets the team's pitcher value, the batter its batting-order
	/// value, and each runner the scoreboard's occupant of that base. defendingPlayers[0] is not
	/// colored here.
	/// </summary>
	private void SetPlayerColor()
	{
		// positionTypes[i - 1] lines up with defendingPlayers[i] for i from 1 (catcher) to 8
		// (right field).
		List<ERosterPositionType> positionTypes = new List<ERosterPositionType>
		{
			ERosterPositionType.Catcher,
			ERosterPositionType.FirstBase,
			ERosterPositionType.SecondBase,
			ERosterPositionType.ThirdBase,
			ERosterPositionType.Shortstop,
			ERosterPositionType.LeftField,
			ERosterPositionType.CenterField,
			ERosterPositionType.RightField
		};
		GameData activeGame = AppManager.instance.ActiveGame;
		RosterData rosterData;
		int pitcher;
		int skin;
		// The fielding side mirrors Reset: in the top half the home roster and pitcher are used
		// and the batter comes from the visiting batting order.
		if (activeGame.Scoreboard.InningHalf == EInningHalf.Top)
		{
			rosterData = activeGame.HomeTeam.RosterData;
			pitcher = activeGame.HomeTeam.Pitcher;
			int index = AppManager.instance.ActiveGame.VisitingTeam.NextBatterSlot;
			skin = activeGame.VisitingTeam.BattingOrder[index];
		}
		else
		{
			rosterData = activeGame.VisitingTeam.RosterData;
			pitcher = activeGame.VisitingTeam.Pitcher;
			int index = AppManager.instance.ActiveGame.HomeTeam.NextBatterSlot;
			skin = activeGame.HomeTeam.BattingOrder[index];
		}
		for (int i = 1; i <= 8; i++)
		{
			if (defendingPlayers[i] != null)
			{
				defendingPlayers[i].SetSkinColor(rosterData.GetRosterPositionType(positionTypes[i - 1]));
			}
		}
		if (Pitcher != null)
		{
			Pitcher.SetSkinColor(pitcher);
		}
		if (Batter != null)
		{
			Batter.SetSkinColor(skin);
		}
		// The bool cast is Unity's existence test, so a missing or destroyed runner is skipped; a
		// runner is colored only when its base is occupied.
		if ((bool)FirstBaseRunner && activeGame.ManOnBase(1))
		{
			FirstBaseRunner.SetSkinColor(activeGame.Scoreboard.PlayerOnFirst);
		}
		if ((bool)SecondBaseRunner && activeGame.ManOnBase(2))
		{
			SecondBaseRunner.SetSkinColor(activeGame.Scoreboard.PlayerOnSecond);
		}
		if ((bool)ThirdBaseRunner && activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.SetSkinColor(activeGame.Scoreboard.PlayerOnThird);
		}
	}

	/// <summary>
	/// Places everyone for a pitch: colors first, then the pitcher on the rubber, the batter at
	/// position 0, and all nine fielders at their set-0 spots facing home, with per-role idle
	/// animations. Each runner is then shown on its base or hidden. Each fielder's set-0 spot is
	/// also passed to BaseballSim, which stores its angle and distance from home.
	/// </summary>
	private void InitPlayerPositions(EGameStyle gameStyle)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		SetPlayerColor();
		if (Pitcher != null)
		{
			Pitcher.InitPosition(PitchingRubberPos);
		}
		if (Batter != null)
		{
			Batter.InitPosition(0);
		}
		for (int i = 0; i < 9; i++)
		{
			defendingPlayers[i].InitPosition(TeamDefensePositions[0][i]);
			// In ThrowBall style the catcher is moved to CatcherPosition after being placed at the
			// set-0 spot; the BaseballSim call at the end of the loop still receives the set-0
			// spot.
			if (i == 1 && gameStyle == EGameStyle.ThrowBall)
			{
				defendingPlayers[i].InitPosition(CatcherPosition);
			}
			defendingPlayers[i].SetFacing(Player.FacingState.FaceHomePlate, 0f);
			// Fielder 0 plays a looping idle throw whose hand follows Pitcher.Handedness: a
			// right-handed pitcher gets the left glove and idleThrow, a left-handed one the right
			// glove and idleThrowLeft. The animator is stopped before the loop mode is set and the
			// clip played.
			if (i == 0)
			{
				if (Pitcher.Handedness == EHandedness.Right)
				{
					defendingPlayers[i].ModelInfo.Animator.Stop();
					defendingPlayers[i].SetLeftGlove();
					defendingPlayers[i].ModelInfo.Animator[AnimationName.idleThrow].wrapMode = WrapMode.Loop;
					defendingPlayers[i].ModelInfo.Animator.Play(AnimationName.idleThrow);
				}
				else
				{
					defendingPlayers[i].ModelInfo.Animator.Stop();
					defendingPlayers[i].SetRightGlove();
					defendingPlayers[i].ModelInfo.Animator[AnimationName.idleThrowLeft].wrapMode = WrapMode.Loop;
					defendingPlayers[i].ModelInfo.Animator.Play(AnimationName.idleThrowLeft);
				}
			}
			else if (i == 1)
			{
				defendingPlayers[i].ModelInfo.Animator[AnimationName.idleCatcher].wrapMode = WrapMode.Loop;
				defendingPlayers[i].ModelInfo.Animator.Play(AnimationName.idleCatcher);
			}
			else
			{
				defendingPlayers[i].ModelInfo.Animator.Play(AnimationName.idlePlayer);
			}
			MonoInstance<BaseballSim>.instance.InitAngleAndDistanceFromHomeToFielder(i, TeamDefensePositions[0][i]);
		}
		// A runner is placed on its base and activated with all its children only when the game
		// has a man there; otherwise it is deactivated.
		if ((bool)FirstBaseRunner)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.InitPosition(1);
				FirstBaseRunner.gameObject.SetActiveRecursively(true);
				FirstBaseRunner.ModelInfo.Animator.Play(AnimationName.idlePlayer);
			}
			else
			{
				FirstBaseRunner.gameObject.SetActiveRecursively(false);
			}
		}
		if ((bool)SecondBaseRunner)
		{
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.InitPosition(2);
				SecondBaseRunner.gameObject.SetActiveRecursively(true);
				SecondBaseRunner.ModelInfo.Animator.Play(AnimationName.idlePlayer);
			}
			else
			{
				SecondBaseRunner.gameObject.SetActiveRecursively(false);
			}
		}
		if ((bool)ThirdBaseRunner)
		{
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.InitPosition(3);
				ThirdBaseRunner.gameObject.SetActiveRecursively(true);
				ThirdBaseRunner.ModelInfo.Animator.Play(AnimationName.idlePlayer);
			}
			else
			{
				ThirdBaseRunner.gameObject.SetActiveRecursively(false);
			}
		}
		// Facing is set in a second pass, after all runners are placed and activated, and only for
		// occupied bases.
		if ((bool)FirstBaseRunner)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.SetFacing(Player.FacingState.FaceHomePlate, 0f);
			}
		}
		if ((bool)SecondBaseRunner)
		{
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.SetFacing(Player.FacingState.FaceHomePlate, 0f);
			}
		}
		if (!ThirdBaseRunner)
		{
			return;
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.SetFacing(Player.FacingState.FaceHomePlate, 0f);
		}
	}

	/// <summary>
	/// Fetches batter, pitcher, fielders and runners from PlayerOutfitManager only while Batter is
	/// still null, so later calls skip the lookup and just run Reset. defendingPlayers is a new
	/// list filled by AddRange, so later changes to the outfit manager's collection do not reach
	/// it.
	/// </summary>
	public void Init(EGameStyle gameStyle)
	{
		if (Batter == null)
		{
			Batter = MonoInstance<PlayerOutfitManager>.instance.Batter;
			Pitcher = MonoInstance<PlayerOutfitManager>.instance.Pitcher;
			defendingPlayers = new List<Player>();
			defendingPlayers.AddRange(MonoInstance<PlayerOutfitManager>.instance.DefendingPlayers);
			FirstBaseRunner = MonoInstance<PlayerOutfitManager>.instance.FirstBaseRunner;
			SecondBaseRunner = MonoInstance<PlayerOutfitManager>.instance.SecondBaseRunner;
			ThirdBaseRunner = MonoInstance<PlayerOutfitManager>.instance.ThirdBaseRunner;
			MonoInstance<PlayerOutfitManager>.instance.SetPlayersActive(true);
		}
		Reset(gameStyle);
	}

	/// <summary>
	/// Returns the index of the fielder nearest the landing point from
	/// Ball.CurrentLandingPoint(2f). Squared distances order the same as real ones without a square
	/// root. The strict test keeps the lower index on ties, and an empty list gives -1. Example:
	/// fielders 7 and 8 at squared distances 400 and 100 give 8.
	/// </summary>
	public int DeterminePositionWhoShouldCatchFlyBallOrPopup()
	{
		Vector3 landingPoint = Ball.CurrentLandingPoint(2f);
		int result = -1;
		float closestDistance = float.MaxValue;
		for (int i = 0; i < defendingPlayers.Count; i++)
		{
			Vector3 offset = defendingPlayers[i].transform.position - landingPoint;
			float sqrMagnitude = offset.sqrMagnitude;
			if (sqrMagnitude < closestDistance)
			{
				result = i;
				closestDistance = sqrMagnitude;
			}
		}
		return result;
	}

	/// <summary>
	/// Same nearest search, limited to outfielders 6 to 8 and skipping iPositionToExclude. If the
	/// excluded index is not an outfielder, all three are candidates.
	/// </summary>
	public int DetermineSecondaryOutfieldPositionWhoShouldCatchFlyBall(int iPositionToExclude)
	{
		Vector3 landingPoint = Ball.CurrentLandingPoint(2f);
		int result = -1;
		float closestDistance = float.MaxValue;
		for (int i = 6; i <= 8; i++)
		{
			if (i != iPositionToExclude)
			{
				Vector3 offset = defendingPlayers[i].transform.position - landingPoint;
				float sqrMagnitude = offset.sqrMagnitude;
				if (sqrMagnitude < closestDistance)
				{
					result = i;
					closestDistance = sqrMagnitude;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Dispatches fielder behavior on BaseballSim's hitResult, using the static fielder indices set
	/// for this play. Results without a case, such as Strikeout, leave the fielders as they are.
	/// </summary>
	public void StartFieldersAfterBallHit()
	{
		switch (MonoInstance<BaseballSim>.instance.hitResult)
		{
		case BaseballSim.EHitResult.FlyOutRunnerOnThirdTags:
		case BaseballSim.EHitResult.FlyOut:
			StartFielders_FlyOut();
			break;
		case BaseballSim.EHitResult.Single:
			StartFielders_Single();
			break;
		case BaseballSim.EHitResult.GroundOutPossibleDP:
			StartFielders_GroundOutPossibleDP();
			break;
		case BaseballSim.EHitResult.GroundOutPossibleFieldersChoice:
		case BaseballSim.EHitResult.GroundOutRunnersAdvance:
		case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:
		case BaseballSim.EHitResult.InfieldInGrounderLeadRunnerOut:
			StartFielders_GroundOut();
			break;
		case BaseballSim.EHitResult.Popout:
		case BaseballSim.EHitResult.Lineout:
		case BaseballSim.EHitResult.BuntPopout:
			StartFieldersOnOut();
			break;
		// Doubles go to the extra-base handler, which reuses the home-run pursuer indices.
		case BaseballSim.EHitResult.Double:
			StartFielders_TripleOrDouble();
			break;
		case BaseballSim.EHitResult.HomeRun:
			StartFielders_HomeRun();
			break;
		case BaseballSim.EHitResult.ErrorOneBaseOnFlyBall:
			StartFielders_ErrorOneBaseOnFlyBall();
			break;
		case BaseballSim.EHitResult.InfieldSingleInHole:
			StartFielders_InfieldSingleInHole();
			break;
		case BaseballSim.EHitResult.SingleOnBunt:
		case BaseballSim.EHitResult.InfieldSingle:
			StartFielders_SingleOnBunt();
			break;
		case BaseballSim.EHitResult.ErrorOneBaseOnGrounderField:
			StartFielders_ErrorOneBaseOnGrounderField();
			break;
		}
	}

	/// <summary>
	/// The pursuer chases the ball and everyone else covers bases non-urgently. The relay man is
	/// chosen after CoverAllBases, so only infielders still Idle at that point qualify; -1 means no
	/// relay.
	/// </summary>
	private void StartFielders_HomeRun()
	{
		defendingPlayers[iPrimaryFielderForHomeRun].PursueHomeRun(Ball);
		CoverAllBases(iPrimaryFielderForHomeRun, false);
		int relayMan = DeterminePositionOfRelayMan(iPrimaryFielderForHomeRun);
		if (relayMan != -1)
		{
			defendingPlayers[relayMan].SetUpRelayMan(Ball, true);
		}
	}

	/// <summary>
	/// The chosen fielder goes after the grounder while bases are covered urgently.
	/// </summary>
	private void StartFielders_GroundOut()
	{
		defendingPlayers[iPrimaryFielderForGrounder].FieldHardGrounder(Ball);
		CoverAllBases(iPrimaryFielderForGrounder, bUrgent: true);
	}

	/// <summary>
	/// Fielding starts exactly as in StartFielders_GroundOut; the double-play follow-up comes later
	/// in StartFieldersAfterGrounderFielded and RestartFieldersWhenBallAtBase.
	/// </summary>
	private void StartFielders_GroundOutPossibleDP()
	{
		defendingPlayers[iPrimaryFielderForGrounder].FieldHardGrounder(Ball);
		CoverAllBases(iPrimaryFielderForGrounder, bUrgent: true);
	}

	/// <summary>
	/// The grounder fielder plays the ball while iInfielderForOutfieldSingle feigns and then
	/// becomes relay man. CoverAllBases excludes that infielder, not the grounder fielder. The last
	/// argument is false only when the feigning fielder is the pitcher (index 0).
	/// </summary>
	private void StartFielders_Single()
	{
		defendingPlayers[iPrimaryFielderForGrounder].FieldHardGrounder(Ball);
		defendingPlayers[iInfielderForOutfieldSingle].InfielderFeignAtHardOutfieldSingleThenBecomeRelayMan(Ball, fTimeToGoForOutfieldSingle, iInfielderForOutfieldSingle != 0);
		CoverAllBases(iInfielderForOutfieldSingle, false);
	}

	/// <summary>
	/// The nearest fielder catches and the nearest other outfielder sets up as relay; no base
	/// coverage is assigned.
	/// </summary>
	private void StartFielders_FlyOut()
	{
		int catcher = DeterminePositionWhoShouldCatchFlyBallOrPopup();
		defendingPlayers[catcher].CatchBall(Ball);
		int backup = DetermineSecondaryOutfieldPositionWhoShouldCatchFlyBall(catcher);
		defendingPlayers[backup].SetUpRelayMan(Ball, true);
	}

	/// <summary>
	/// Primary and secondary pursuers chase the ball. If an idle infielder is found, it is stored
	/// as the shared iInfielderForOutfieldSingle with a 1.5 feign time before it feigns. The relay
	/// index is always between 2 and 5, so the last argument is true here.
	/// </summary>
	private void StartFielders_TripleOrDouble()
	{
		defendingPlayers[iPrimaryFielderForHomeRun].PursueExtraBaseHit(Ball);
		defendingPlayers[iSecondaryFielderForHomeRun].SecondaryPursueExtraBaseHit(Ball);
		CoverAllBases(iPrimaryFielderForHomeRun, false);
		int relayMan = DeterminePositionOfRelayMan(iPrimaryFielderForHomeRun);
		if (relayMan != -1)
		{
			iInfielderForOutfieldSingle = relayMan;
			SetInfielderToFeignAtOutfieldSingle(relayMan, 1.5f);
			defendingPlayers[relayMan].InfielderFeignAtHardOutfieldSingleThenBecomeRelayMan(Ball, fTimeToGoForOutfieldSingle, iInfielderForOutfieldSingle != 0);
		}
	}

	/// <summary>
	/// The nearest fielder misplays the fly ball and the others cover bases around him.
	/// </summary>
	private void StartFielders_ErrorOneBaseOnFlyBall()
	{
		int fielder = DeterminePositionWhoShouldCatchFlyBallOrPopup();
		defendingPlayers[fielder].ErrorFlyBall(Ball);
		CoverAllBases(fielder, false);
	}

	private void StartFieldersOnOut()
	{
		int fielder = DeterminePositionWhoShouldCatchFlyBallOrPopup();
		defendingPlayers[fielder].CatchBall(Ball);
		CoverAllBases(fielder, false);
	}

	/// <summary>
	/// The fielder plays a softer grounder poorly. When that fielder is the pitcher (index 0), the
	/// Pitcher object also turns toward the run direction.
	/// </summary>
	private void StartFielders_SingleOnBunt()
	{
		defendingPlayers[iPrimaryFielderForGrounder].FieldSofterGrounderPoorly(Ball);
		CoverAllBases(iPrimaryFielderForGrounder, false);
		if (iPrimaryFielderForGrounder == 0)
		{
			Pitcher.SetFacing(Player.FacingState.FaceRunDirection);
		}
	}

	private void StartFielders_InfieldSingleInHole()
	{
		defendingPlayers[iPrimaryFielderForGrounder].FieldSofterGrounder(Ball);
		CoverAllBases(iPrimaryFielderForGrounder, false);
		if (iPrimaryFielderForGrounder == 0)
		{
			Pitcher.SetFacing(Player.FacingState.FaceRunDirection);
		}
	}

	/// <summary>
	/// Hard-grounder error: bases are covered urgently, as on a ground out.
	/// </summary>
	private void StartFielders_ErrorOneBaseOnGrounderField()
	{
		defendingPlayers[iPrimaryFielderForGrounder].ErrorHardGrounder(Ball);
		CoverAllBases(iPrimaryFielderForGrounder, bUrgent: true);
		if (iPrimaryFielderForGrounder == 0)
		{
			Pitcher.SetFacing(Player.FacingState.FaceRunDirection);
		}
	}

	/// <summary>
	/// Turns the batter up the line, sets each occupied base's runner idle and queues it to face
	/// its running direction. The result-specific actions are then queued behind that step.
	/// </summary>
	public void StartBaserunnersAfterBallHit()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		Batter.SetFacing(Player.FacingState.FaceRunDirection);
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.SetIdle();
			FirstBaseRunner.QueueFaceRunningDirection();
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.SetIdle();
			SecondBaseRunner.QueueFaceRunningDirection();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.SetIdle();
			ThirdBaseRunner.QueueFaceRunningDirection();
		}
		switch (MonoInstance<BaseballSim>.instance.hitResult)
		{
		case BaseballSim.EHitResult.FlyOut:
			StartBaserunners_FlyOut();
			break;
		case BaseballSim.EHitResult.FlyOutRunnerOnThirdTags:
			StartBaserunners_FlyOutRunnerOnThirdTags();
			break;
		case BaseballSim.EHitResult.Single:
		case BaseballSim.EHitResult.SingleOnBunt:
			StartBaserunners_Single();
			break;
		case BaseballSim.EHitResult.GroundOutRunnersAdvance:
			StartBaserunners_GroundOutRunnersAdvance();
			break;
		case BaseballSim.EHitResult.GroundOutPossibleFieldersChoice:
			StartBaserunners_GroundOutPossibleFieldersChoice();
			break;
		case BaseballSim.EHitResult.BuntPopout:
			StartBaserunners_BuntPopout();
			break;
		case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:
			StartBaserunners_SacrificeBuntRunnersAdvance();
			break;
		case BaseballSim.EHitResult.Double:
			StartBaserunners_Double();
			break;
		case BaseballSim.EHitResult.GroundOutPossibleDP:
			StartBaserunners_GroundOutPossibleDP();
			break;
		case BaseballSim.EHitResult.HomeRun:
			StartBaserunners_HomeRun();
			break;
		case BaseballSim.EHitResult.Popout:
			StartBaserunners_Popout();
			break;
		case BaseballSim.EHitResult.Lineout:
			StartBaserunners_LineOut();
			break;
		case BaseballSim.EHitResult.ErrorOneBaseOnGrounderField:
		case BaseballSim.EHitResult.InfieldSingle:
		case BaseballSim.EHitResult.InfieldSingleInHole:
			StartBaserunners_InfieldSingle();
			break;
		case BaseballSim.EHitResult.InfieldInGrounderLeadRunnerOut:
			StartBaserunners_LeadRunnerOut();
			break;
		case BaseballSim.EHitResult.ErrorOneBaseOnFlyBall:
			StartBaserunners_ErrorOneBaseOnFlyBall();
			break;
		case BaseballSim.EHitResult.Strikeout:
			StartBaserunners_Strikeout();
			break;
		}
	}

	/// <summary>
	/// Strikeout through the hit path: the batter waits 1 second and returns to the bench. Each
	/// runner runs back to its own base number and faces home.
	/// </summary>
	private void StartBaserunners_Strikeout()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		Batter.QueueDelay(1f);
		Batter.QueueFaceRunningDirection();
		Batter.QueueReturnToBench();
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.QueueRunToBase(1, bFast: false);
			FirstBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.QueueRunToBase(2, bFast: false);
			SecondBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.QueueRunToBase(3, bFast: false);
			ThirdBaseRunner.QueueFaceHomePlate();
		}
	}

	/// <summary>
	/// Error on a fly ball; the batter reaches first. With fewer than two outs runners hedge: first
	/// goes halfway, second drifts toward third then returns to tag at second, third tags at third.
	/// Each waits for the ball to drop before advancing one base, and the runner from third scores
	/// and leaves.
	/// </summary>
	private void StartBaserunners_ErrorOneBaseOnFlyBall()
	{
		Batter.AddQueueBatterBase(1);
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.QueueGoHalfwayToBase(2);
				FirstBaseRunner.QueueDelayUntilBallDropsIn();
				FirstBaseRunner.QueueRunToBase(2, bFast: false);
				FirstBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueGoALittleBitTowardBase(3, bFast: true);
				SecondBaseRunner.QueueGetReadyToTagUpFromBase(2, bFast: true);
				SecondBaseRunner.QueueDelayUntilBallDropsIn();
				SecondBaseRunner.QueueRunToBase(3, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueGetReadyToTagUpFromBase(3, bFast: true);
				ThirdBaseRunner.QueueDelayUntilBallDropsIn();
				ThirdBaseRunner.QueueRunToBase(4, bFast: false);
				ThirdBaseRunner.QueueReturnToBench();
			}
			return;
		}
		// Two outs: each runner rounds its next base, stops on it, edges a little toward the one
		// after, waits for the ball to drop, then settles back on the next base. The runner from
		// third scores fast and leaves.
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.QueueRunToBaseWithRounding(2, bFast: false);
			FirstBaseRunner.QueueRunToBase(2, bFast: false);
			FirstBaseRunner.QueueGoALittleBitTowardBase(3, bFast: true);
			FirstBaseRunner.QueueDelayUntilBallDropsIn();
			FirstBaseRunner.QueueRunToBase(2, bFast: false);
			FirstBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.QueueRunToBaseWithRounding(3, bFast: false);
			SecondBaseRunner.QueueRunToBase(3, bFast: false);
			SecondBaseRunner.QueueGoALittleBitTowardBase(4, bFast: true);
			SecondBaseRunner.QueueDelayUntilBallDropsIn();
			SecondBaseRunner.QueueRunToBase(3, bFast: false);
			SecondBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.QueueRunToBaseWithRounding(4, bFast: true);
			ThirdBaseRunner.QueueRunToBase(4, bFast: false);
			ThirdBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// Only the runner on the highest occupied base is put out: he runs fast, waits 1 second and
	/// leaves. Runners behind him advance one base and face home, and the batter reaches first.
	/// Example: men on first and second sends the second-base runner out at third and the
	/// first-base runner to second.
	/// </summary>
	private void StartBaserunners_LeadRunnerOut()
	{
		Batter.AddQueueBatterBase(1);
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(3))
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.QueueRunToBase(2, bFast: false);
				FirstBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(3, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			ThirdBaseRunner.QueueRunToBase(4, bFast: true);
			ThirdBaseRunner.QueueDelay(1f);
			ThirdBaseRunner.QueueReturnToBench();
		}
		else if (activeGame.ManOnBase(2))
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.QueueRunToBase(2, bFast: false);
				FirstBaseRunner.QueueFaceHomePlate();
			}
			SecondBaseRunner.QueueRunToBase(3, bFast: true);
			SecondBaseRunner.QueueDelay(1f);
			SecondBaseRunner.QueueReturnToBench();
		}
		else if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.QueueRunToBase(2, bFast: true);
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// Each occupied base's runner advances exactly one base; the runner from third scores and
	/// leaves for the bench.
	/// </summary>
	private void StartBaserunners_InfieldSingle()
	{
		Batter.AddQueueBatterBase(1);
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.QueueRunToBase(2, bFast: false);
			FirstBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.QueueRunToBase(3, bFast: false);
			SecondBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.QueueRunToBase(4, bFast: false);
			ThirdBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// Each runner's home-run queue starts from its next base number: 2, 3 or 4.
	/// </summary>
	private void StartBaserunners_HomeRun()
	{
		Batter.AddQueueBatterHomeRun();
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.AddQueueRunnerHomeRun(2);
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.AddQueueRunnerHomeRun(3);
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.AddQueueRunnerHomeRun(4);
		}
	}

	/// <summary>
	/// With fewer than two outs, first goes halfway, second a little toward third and third readies
	/// to tag. With two outs the catch ends the inning, and RunnerGameOver sends runners off on its
	/// slow path.
	/// </summary>
	private void StartBaserunners_FlyOut()
	{
		Batter.AddQueueBatterFlyOut();
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.AddQueueRunnerGoHalf(2);
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.AddQueueRunnerGoALittle(3);
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.AddQueueRunnerGetReadyToTagUpFromBase(3);
			}
		}
		else
		{
			RunnerGameOver(bFast: false);
		}
	}

	/// <summary>
	/// With fewer than two outs runners return to their own bases and face home; a third out clears
	/// them through RunnerGameOver's fast path.
	/// </summary>
	private void StartBaserunners_LineOut()
	{
		Batter.AddQueueBatterLineOut();
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.QueueRunToBase(1, bFast: false);
				FirstBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(2, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(3, bFast: false);
				ThirdBaseRunner.QueueFaceHomePlate();
			}
		}
		else
		{
			RunnerGameOver(bFast: true);
		}
	}

	/// <summary>
	/// Pop outs get the same runner handling as line outs, with the batter's own pop-out queue.
	/// </summary>
	private void StartBaserunners_Popout()
	{
		Batter.AddQueueBatterPopOut();
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.QueueRunToBase(1, bFast: false);
				FirstBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(2, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(3, bFast: false);
				ThirdBaseRunner.QueueFaceHomePlate();
			}
		}
		else
		{
			RunnerGameOver(bFast: true);
		}
	}

	/// <summary>
	/// Like the plain fly out, except the runner from third tags, waits until the ball is caught,
	/// then runs home fast and leaves.
	/// </summary>
	private void StartBaserunners_FlyOutRunnerOnThirdTags()
	{
		Batter.AddQueueBatterFlyOut();
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.AddQueueRunnerGoHalf(2);
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.AddQueueRunnerGoALittle(3);
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueGetReadyToTagUpFromBase(3, bFast: true);
				ThirdBaseRunner.QueueDelayUntilBallCaught();
				ThirdBaseRunner.QueueRunToBase(4, bFast: true);
				ThirdBaseRunner.QueueReturnToBench();
			}
		}
		else
		{
			RunnerGameOver(bFast: false);
		}
	}

	/// <summary>
	/// A bunt pop out uses the pop-out handling unchanged.
	/// </summary>
	private void StartBaserunners_BuntPopout()
	{
		StartBaserunners_Popout();
	}

	/// <summary>
	/// The batter heads to second, and each runner's double queue starts from its next base.
	/// </summary>
	private void StartBaserunners_Double()
	{
		Batter.AddQueueBatterBase(2);
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.AddQueueRunnerDouble(2);
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.AddQueueRunnerDouble(3);
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.AddQueueRunnerDouble(4);
		}
	}

	/// <summary>
	/// The batter heads to first, and each runner's single queue starts from its next base.
	/// </summary>
	private void StartBaserunners_Single()
	{
		Batter.AddQueueBatterBase(1);
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.AddQueueRunnerSingle(2);
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.AddQueueRunnerSingle(3);
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.AddQueueRunnerSingle(4);
		}
	}

	/// <summary>
	/// The batter runs a little slower than normal and then goes to the bench as the out at first,
	/// while all runners advance one base.
	/// </summary>
	private void StartBaserunners_GroundOutRunnersAdvance()
	{
		Batter.QueueDelayUntilSwingEnd();
		Batter.QueueFaceRunningDirection();
		Batter.QueueBatterRunToBaseALittleSlowerThanNormal();
		Batter.QueueReturnToBench();
		AllRunnersAdvance();
	}

	/// <summary>
	/// As with the runners-advance ground out, but the batter runs to first at normal pace before
	/// leaving.
	/// </summary>
	private void StartBaserunners_SacrificeBuntRunnersAdvance()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		Batter.QueueDelayUntilSwingEnd();
		Batter.QueueFaceRunningDirection();
		Batter.QueueRunToBase(1, bFast: false);
		Batter.QueueReturnToBench();
		AllRunnersAdvance();
	}

	/// <summary>
	/// With a man on first, that runner is the one retired at second: he runs fast, waits 1 second
	/// and leaves. The batter stays at first facing home unless the out made three. Runners on
	/// second and third advance one base.
	/// </summary>
	private void StartBaserunners_GroundOutPossibleFieldersChoice()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			Batter.QueueDelayUntilSwingEnd();
			Batter.QueueFaceRunningDirection();
			// ManOnBase(1) is already true in this branch, so only the out count decides: fewer
			// than two outs gives the burst start, otherwise the slower run.
			if (activeGame.Scoreboard.Outs < 2 && activeGame.ManOnBase(1))
			{
				Batter.QueueRunToBaseWithSuperAcceleration(1);
			}
			else
			{
				Batter.QueueBatterRunToBaseALittleSlowerThanNormal();
			}
			if (activeGame.Scoreboard.Outs < 2)
			{
				Batter.QueueRunToBase(1, bFast: false);
				Batter.QueueFaceHomePlate();
			}
			else
			{
				Batter.QueueReturnToBench();
			}
			FirstBaseRunner.QueueRunToBase(2, bFast: true);
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueReturnToBench();
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(3, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(4, bFast: false);
				// With fewer than two outs the scoring runner leaves for the bench; with two outs
				// he faces home plate after reaching base 4.
				if (activeGame.Scoreboard.Outs < 2)
				{
					ThirdBaseRunner.QueueReturnToBench();
				}
				else
				{
					ThirdBaseRunner.QueueFaceHomePlate();
				}
			}
			return;
		}
		// With first empty the batter is the out. With fewer than two outs runners stay at their
		// bases; with two outs runners on second and third still advance one base.
		Batter.QueueDelayUntilSwingEnd();
		Batter.QueueFaceRunningDirection();
		Batter.QueueBatterRunToBaseALittleSlowerThanNormal();
		Batter.QueueReturnToBench();
		if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(2, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(3, bFast: false);
				ThirdBaseRunner.QueueFaceHomePlate();
			}
			return;
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.QueueRunToBase(3, bFast: false);
			SecondBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.QueueRunToBase(4, bFast: false);
		}
	}

	/// <summary>
	/// Possible double play; the batter always runs to first and leaves. With fewer than two outs
	/// and a man on first, that runner is forced out at second and the others advance, the runner
	/// from third leaving only with no outs. Fewer than two outs with first empty: runners hold.
	/// Two outs: every occupied base's runner advances one base.
	/// </summary>
	private void StartBaserunners_GroundOutPossibleDP()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		Batter.QueueDelayUntilSwingEnd();
		Batter.QueueFaceRunningDirection();
		Batter.QueueRunToBase(1, bFast: false);
		Batter.QueueReturnToBench();
		if (activeGame.Scoreboard.Outs < 2 && activeGame.ManOnBase(1))
		{
			FirstBaseRunner.QueueRunToBase(2, bFast: true);
			FirstBaseRunner.QueueDelay(2f);
			FirstBaseRunner.QueueReturnToBench();
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(3, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(4, bFast: false);
				if (activeGame.Scoreboard.Outs == 0)
				{
					ThirdBaseRunner.QueueReturnToBench();
				}
			}
		}
		else if (activeGame.Scoreboard.Outs < 2)
		{
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(2, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(3, bFast: false);
				ThirdBaseRunner.QueueFaceHomePlate();
			}
		}
		else
		{
			if (activeGame.ManOnBase(1))
			{
				FirstBaseRunner.QueueRunToBase(2, bFast: true);
			}
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.QueueRunToBase(3, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
			}
			if (activeGame.ManOnBase(3))
			{
				ThirdBaseRunner.QueueRunToBase(4, bFast: false);
				ThirdBaseRunner.QueueFaceHomePlate();
			}
		}
	}

	/// <summary>
	/// Inning-ending out: each runner heads to its next base and then the bench. The second
	/// argument depends on bFast: from first (2, 2) fast or (2, 3) slow, from second (3, 3) or (3,
	/// 4), and from third (4, 4) either way.
	/// </summary>
	private void RunnerGameOver(bool bFast)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			if (bFast)
			{
				FirstBaseRunner.AddQueueRunnerBaseToBench(2, 2);
			}
			else
			{
				FirstBaseRunner.AddQueueRunnerBaseToBench(2, 3);
			}
		}
		if (activeGame.ManOnBase(2))
		{
			if (bFast)
			{
				SecondBaseRunner.AddQueueRunnerBaseToBench(3, 3);
			}
			else
			{
				SecondBaseRunner.AddQueueRunnerBaseToBench(3, 4);
			}
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.AddQueueRunnerBaseToBench(4, 4);
		}
	}

	/// <summary>
	/// Queues each occupied base's runner to the next base, 2 to 4.
	/// </summary>
	private void AllRunnersAdvance()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.AddQueueRunnerBase(2);
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.AddQueueRunnerBase(3);
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.AddQueueRunnerBase(4);
		}
	}

	/// <summary>
	/// Assigns base coverage to everyone but the fielder playing the ball, given as a
	/// DefensePosition index. First base goes to the first baseman, or urgently to the pitcher when
	/// the first baseman is excluded. Third goes to the third baseman unless he is excluded, and
	/// then nobody is sent. Home goes to the catcher, or very slowly to the pitcher when the
	/// catcher is excluded.
	/// </summary>
	public void CoverAllBases(int iPositionToExclude, bool bUrgent)
	{
		DefensePosition defensePosition = (DefensePosition)iPositionToExclude;
		if (defensePosition != DefensePosition.FirstBase)
		{
			CoverBase(1, DefensePosition.FirstBase, bUrgent);
		}
		else
		{
			CoverBase(1, DefensePosition.Pitcher, bUrgent: true);
			Pitcher.SetFacing(Player.FacingState.FaceRunDirection);
		}
		// For second base, a shift fixes the coverer unless that fielder is excluded. Otherwise
		// the shortstop covers when the ball is on the first-base side: the first baseman, second
		// baseman or right fielder plays it, or the catcher or center fielder with landing x
		// greater than z. Else the second baseman covers. Example: center fielder on a ball
		// landing at (60, 0, 40) sends the shortstop.
		Vector3 landingPoint = Ball.CurrentLandingPoint(0f);
		if (defenseTypeInfield == DefenseType.ShiftForRighty && defensePosition != DefensePosition.SecondBase)
		{
			CoverBase(2, DefensePosition.SecondBase, bUrgent);
		}
		else if (defenseTypeInfield == DefenseType.ShiftForLefty && defensePosition != DefensePosition.Shortstop)
		{
			CoverBase(2, DefensePosition.Shortstop, bUrgent);
		}
		else if (defensePosition == DefensePosition.FirstBase || defensePosition == DefensePosition.SecondBase || defensePosition == DefensePosition.RightField || ((defensePosition == DefensePosition.Catcher || defensePosition == DefensePosition.CenterField) && landingPoint.x > landingPoint.z))
		{
			CoverBase(2, DefensePosition.Shortstop, bUrgent);
		}
		else
		{
			CoverBase(2, DefensePosition.SecondBase, bUrgent);
		}
		if (defensePosition != DefensePosition.ThirdBase)
		{
			CoverBase(3, DefensePosition.ThirdBase, bUrgent);
		}
		if (defensePosition != DefensePosition.Catcher)
		{
			CoverBase(4, DefensePosition.Catcher, bUrgent);
		}
		else
		{
			CoverBaseVerySlowly(4, DefensePosition.Pitcher);
		}
	}

	/// <summary>
	/// Casts the position to an index into defendingPlayers, so the list order must match
	/// DefensePosition.
	/// </summary>
	public void CoverBase(int iBase, DefensePosition defensePosition, bool bUrgent)
	{
		defendingPlayers[(int)defensePosition].CoverBase(iBase, bUrgent);
	}

	public void CoverBaseVerySlowly(int iBase, DefensePosition defensePosition)
	{
		defendingPlayers[(int)defensePosition].CoverBaseVerySlowly(iBase);
	}

	public static void SetFielderForGroundBall(int iWhichPosition)
	{
		iPrimaryFielderForGrounder = iWhichPosition;
	}

	public static void SetSingleTypeIsGrounder(bool bGrounder)
	{
		bSingleIsAGrounder = bGrounder;
	}

	/// <summary>
	/// Stores the horizontal unit vector perpendicular to the line from home (origin) to the given
	/// position. Example: (10, 0, 0) crossed with up gives (0, 0, 10), normalized to (0, 0, 1). A
	/// position at the origin or straight above it gives a zero vector.
	/// </summary>
	public static void SetFielderDirectionForHardGrounder(Vector3 incomingFielderPosition)
	{
		v3FielderDirectionForHardGrounder = Vector3.Cross(incomingFielderPosition, Vector3.up);
		v3FielderDirectionForHardGrounder.y = 0f;
		v3FielderDirectionForHardGrounder.Normalize();
	}

	public static void SetFielderDirectionForInfielderFeigningCatch(Vector3 incomingFielderPosition)
	{
		v3InfielderDirectionForFeigningCatch = Vector3.Cross(incomingFielderPosition, Vector3.up);
		v3InfielderDirectionForFeigningCatch.y = 0f;
		v3InfielderDirectionForFeigningCatch.Normalize();
	}

	public static void SetInfielderToFeignAtOutfieldSingle(int iWhichPosition, float fTime)
	{
		iInfielderForOutfieldSingle = iWhichPosition;
		fTimeToGoForOutfieldSingle = fTime;
	}

	public static void SetFielderToPursueHomeRunOrExtraBaseHit(int iWhichPosition)
	{
		iPrimaryFielderForHomeRun = iWhichPosition;
	}

	public static void SetSecondaryFielderToPursueHomeRunOrExtraBaseHit(int iWhichPosition)
	{
		iSecondaryFielderForHomeRun = iWhichPosition;
	}

	/// <summary>
	/// Decides how the fielder holding the ball gets it to iBase: step on it if already there,
	/// carry it if closer than any coverer or within 5 units, or else throw to the nearer of up to
	/// two coverers with a delay timed to that coverer's run. bMustThrowAndThrowPoorlyForError
	/// rules out carrying it and skips the coverer's catch preparation. fMaxDelayExtensionTime adds
	/// random delay to long throws.
	/// </summary>
	public void GetBallToBase(int iBase, int iFielderWithBall, bool bMustThrowAndThrowPoorlyForError, float fMaxDelayExtensionTime)
	{
		Vector3 basePosition = BasePositions[iBase];
		int primaryCoverer;
		int secondaryCoverer;
		// Coverers per base, -1 meaning none. Second: if the second baseman (3) or shortstop (5)
		// has the ball the other covers alone, otherwise shortstop then second baseman. Third: the
		// third baseman unless he has it. Home (4): the catcher, or the pitcher if the catcher has
		// it. Any other base, including first: the first baseman, or the pitcher if the first
		// baseman has it.
		switch (iBase)
		{
		case 2:
			if (iFielderWithBall == 3 || iFielderWithBall == 5)
			{
				if (iFielderWithBall == 3)
				{
					primaryCoverer = 5;
					secondaryCoverer = -1;
				}
				else
				{
					primaryCoverer = 3;
					secondaryCoverer = -1;
				}
			}
			else
			{
				primaryCoverer = 5;
				secondaryCoverer = 3;
			}
			break;
		case 3:
			if (iFielderWithBall == 4)
			{
				primaryCoverer = -1;
			}
			else
			{
				primaryCoverer = 4;
			}
			secondaryCoverer = -1;
			break;
		case 4:
			if (iFielderWithBall == 1)
			{
				primaryCoverer = 0;
				secondaryCoverer = -1;
			}
			else
			{
				primaryCoverer = 1;
				secondaryCoverer = -1;
			}
			break;
		default:
			if (iFielderWithBall != 2)
			{
				primaryCoverer = 2;
			}
			else
			{
				primaryCoverer = 0;
			}
			// On double-play and fielder's-choice grounders the pitcher is the second coverer at
			// first behind the first baseman, unless the pitcher holds the ball.
			if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.GroundOutPossibleDP || MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.GroundOutPossibleFieldersChoice)
			{
				if (primaryCoverer == 2)
				{
					if (iFielderWithBall != 0)
					{
						secondaryCoverer = 0;
						break;
					}
					secondaryCoverer = -1;
				}
				else
				{
					secondaryCoverer = -1;
				}
			}
			else
			{
				secondaryCoverer = -1;
			}
			break;
		}
		Vector3 currentLocation = defendingPlayers[iFielderWithBall].GetCurrentLocation();
		currentLocation.y = 0f;
		Vector3 toBase = basePosition - currentLocation;
		float distanceToBase = toBase.magnitude;
		// Zero distance means the fielder is on the base: GameplayManager is told the base and the
		// fielder, and no run or throw is started.
		if (distanceToBase == 0f)
		{
			GameplayManager.Instance.bFielderTouchingBaseWithBall = true;
			GameplayManager.Instance.iBaseTouchedByFielder = iBase;
			GameplayManager.Instance.iFieldingPlayerWithBall = iFielderWithBall;
			return;
		}
		float primaryDistance;
		if (primaryCoverer != -1)
		{
			currentLocation = defendingPlayers[primaryCoverer].GetCurrentLocation();
			currentLocation.y = 0f;
			Vector3 primaryToBase = basePosition - currentLocation;
			primaryDistance = primaryToBase.magnitude;
		}
		else
		{
			// A missing coverer gets a distance of 100000, far beyond field distances, so it loses
			// the comparisons below.
			primaryDistance = 100000f;
		}
		float secondaryDistance;
		if (secondaryCoverer != -1)
		{
			currentLocation = defendingPlayers[secondaryCoverer].GetCurrentLocation();
			currentLocation.y = 0f;
			Vector3 secondaryToBase = basePosition - currentLocation;
			secondaryDistance = secondaryToBase.magnitude;
		}
		else
		{
			secondaryDistance = 100000f;
		}
		int receiver = -1;
		// First baseman fielding away from first with the pitcher covering: when he is over 25
		// units out and the pitcher is less than 20 farther, or over 15 out and the pitcher less
		// than 8 farther, the pitcher covers urgently. The distance becomes the pitcher's plus 1,
		// at least 5, which fails the carry test and forces a throw. Example: first baseman 30
		// away, pitcher 20, so the throw is timed over 21 units.
		if (iBase == 1 && iFielderWithBall == 2 && primaryCoverer == 0 && ((distanceToBase > 25f && distanceToBase + 20f > primaryDistance) || (distanceToBase > 15f && distanceToBase + 8f > primaryDistance)))
		{
			defendingPlayers[0].CoverBase(1, bUrgent: true);
			distanceToBase = primaryDistance + 1f;
			if (distanceToBase < 5f)
			{
				distanceToBase = 5f;
			}
		}
		// Carrying wins when the fielder is nearer than both coverers or within 5 units; the ball
		// object is hidden while he runs and the primary coverer is stopped. With
		// bMustThrowAndThrowPoorlyForError set, this branch falls through to a throw.
		if ((distanceToBase < primaryDistance && distanceToBase < secondaryDistance) || distanceToBase < 5f)
		{
			if (!bMustThrowAndThrowPoorlyForError)
			{
				defendingPlayers[iFielderWithBall].RunToBaseWithBall(iBase);
				Ball.gameObject.SetActiveRecursively(false);
				if (primaryCoverer != -1)
				{
					defendingPlayers[primaryCoverer].StopWhatYoureDoing();
				}
				return;
			}
		}
		// The nearer coverer receives and ties go to the secondary; with no coverer at all nothing
		// is done.
		if (primaryDistance < secondaryDistance)
		{
			receiver = primaryCoverer;
		}
		else
		{
			receiver = secondaryCoverer;
		}
		if (receiver == -1)
		{
			return;
		}
		// The coverer's run time to the base, used to hold the throw until the coverer can be
		// there.
		float receiverTime = GetLongestPossibleTimeForFielderToGetToSpotFromCurrentLocation(receiver, basePosition, true);
		// Short throws, under 15 units, travel at 10 with a 0.6 delay. If throw time plus delay
		// exceeds the coverer's time, the throw goes with that delay. Otherwise the delay grows by
		// the coverer's extra time and then by 10 percent. Example: 10 units and a coverer needing
		// 2.0: throw takes 1.0, and 1.6 does not exceed 2.0, so the delay is (0.6 + 1.0) x 1.1 =
		// 1.76.
		if (distanceToBase < 15f)
		{
			float throwDelay = 0.6f;
			float throwSpeed = 10f;
			float throwTime = distanceToBase / throwSpeed;
			if (!bMustThrowAndThrowPoorlyForError)
			{
				defendingPlayers[receiver].CoverBaseAndPrepareToCatchThrow(iBase, Ball);
			}
			if (throwTime + throwDelay > receiverTime)
			{
				defendingPlayers[iFielderWithBall].ThrowBallToBaseAfterDelay(iBase, throwSpeed, throwDelay, bMustThrowAndThrowPoorlyForError);
			}
			else
			{
				throwDelay += receiverTime - throwTime;
				throwDelay *= 1.1f;
				defendingPlayers[iFielderWithBall].ThrowBallToBaseAfterDelay(iBase, throwSpeed, throwDelay, bMustThrowAndThrowPoorlyForError);
			}
			return;
		}
		// Longer throws travel at 20 with a 0.4 base delay, plus a random extra of up to
		// fMaxDelayExtensionTime when it is positive. Example: 40 units takes 2.0; with no
		// extension and a coverer needing 3.0, 2.4 does not exceed 3.0. The delay is then rebuilt
		// and stretched to (0.4 + 1.0) x 1.1 = 1.54.
		float longThrowDelay = 0.4f;
		float longThrowSpeed = 20f;
		if (fMaxDelayExtensionTime > 0f)
		{
			longThrowDelay += UnityEngine.Random.Range(0f, fMaxDelayExtensionTime);
		}
		float longThrowTime = distanceToBase / longThrowSpeed;
		if (!bMustThrowAndThrowPoorlyForError)
		{
			defendingPlayers[receiver].CoverBaseAndPrepareToCatchThrow(iBase, Ball);
		}
		if (longThrowTime + longThrowDelay > receiverTime)
		{
			defendingPlayers[iFielderWithBall].ThrowBallToBaseAfterDelay(iBase, longThrowSpeed, longThrowDelay, bMustThrowAndThrowPoorlyForError);
			return;
		}
		// The delay is rebuilt from 0.4 with a fresh random draw and tested again before any
		// stretch is applied.
		longThrowDelay = 0.4f;
		if (fMaxDelayExtensionTime > 0f)
		{
			longThrowDelay += UnityEngine.Random.Range(0f, fMaxDelayExtensionTime);
		}
		longThrowTime = distanceToBase / longThrowSpeed;
		if (longThrowTime + longThrowDelay > receiverTime)
		{
			defendingPlayers[iFielderWithBall].ThrowBallToBaseAfterDelay(iBase, longThrowSpeed, longThrowDelay, bMustThrowAndThrowPoorlyForError);
		}
		else
		{
			longThrowDelay += receiverTime - longThrowTime;
			longThrowDelay *= 1.1f;
			defendingPlayers[iFielderWithBall].ThrowBallToBaseAfterDelay(iBase, longThrowSpeed, longThrowDelay, bMustThrowAndThrowPoorlyForError);
		}
	}

	/// <summary>
	/// Estimates a fielder's time to reach v3Spot: a ramp lasting accelerationTime (1 second when
	/// bCanGoSuperFast, else 2.592592) that covers 35 x time / 2, then speed 35. Distances inside
	/// the ramp use sqrt(2d / 35). Example with super fast: the ramp covers 17.5, so 10 units gives
	/// sqrt(20 / 35) = 0.76 s and 52.5 units gives 1 + 35 / 35 = 2.0 s.
	/// </summary>
	private float GetLongestPossibleTimeForFielderToGetToSpotFromCurrentLocation(int iFielder, Vector3 v3Spot, bool bCanGoSuperFast)
	{
		v3Spot.y = 0f;
		float accelerationTime;
		Vector3 toSpot = v3Spot - defendingPlayers[iFielder].GetCurrentLocation();
		float distance = toSpot.magnitude;
		accelerationTime = ((!bCanGoSuperFast) ? 2.592592f : 1f);
		float accelerationDistance = 35f * accelerationTime / 2f;
		if (accelerationDistance > distance)
		{
			return (float)Math.Sqrt(2f * distance / 35.0);
		}
		float remainingDistance = distance - accelerationDistance;
		float remainingTime = remainingDistance / 35f;
		return accelerationTime + remainingTime;
	}

	/// <summary>
	/// Picks one of two bases. If either is within 30 units, the nearer wins. Otherwise a base less
	/// than half as far as the other wins. Failing that, first base is preferred unless the first
	/// baseman (2) holds the ball, who takes second if offered, else the nearer. Example: 50 and 60
	/// units to first and second with the shortstop holding the ball sends it to first.
	/// </summary>
	private void GetBallToEasiestBase(int iBase1, int iBase2, int iFielderWithBall)
	{
		Vector3 base1Position = BasePositions[iBase1];
		Vector3 currentLocation = defendingPlayers[iFielderWithBall].GetCurrentLocation();
		currentLocation.y = 0f;
		Vector3 toBase1 = base1Position - currentLocation;
		float distance1 = toBase1.magnitude;
		Vector3 base2Position = BasePositions[iBase2];
		Vector3 toBase2 = base2Position - currentLocation;
		float distance2 = toBase2.magnitude;
		if (distance1 < 30f || distance2 < 30f)
		{
			if (distance1 < distance2)
			{
				GetBallToBase(iBase1, iFielderWithBall, false, 0f);
			}
			else
			{
				GetBallToBase(iBase2, iFielderWithBall, false, 0f);
			}
			return;
		}
		if (distance1 < distance2 * 0.5f)
		{
			GetBallToBase(iBase1, iFielderWithBall, false, 0f);
		}
		else if (distance2 < distance1 * 0.5f)
		{
			GetBallToBase(iBase2, iFielderWithBall, false, 0f);
		}
		else if (iBase1 == 1 || iBase2 == 1)
		{
			if (iFielderWithBall != 2)
			{
				GetBallToBase(1, iFielderWithBall, false, 0f);
			}
			else if (iBase1 == 2 || iBase2 == 2)
			{
				GetBallToBase(2, iFielderWithBall, false, 0f);
			}
			else if (distance1 < distance2)
			{
				GetBallToBase(iBase1, iFielderWithBall, false, 0f);
			}
			else
			{
				GetBallToBase(iBase2, iFielderWithBall, false, 0f);
			}
		}
		else if (distance1 < distance2)
		{
			GetBallToBase(iBase1, iFielderWithBall, false, 0f);
		}
		else
		{
			GetBallToBase(iBase2, iFielderWithBall, false, 0f);
		}
	}

	/// <summary>
	/// Chooses the first play after a grounder is fielded. On double-play or fielder's-choice
	/// grounders with two outs and no hit-and-run, one out ends the inning, so the easiest force is
	/// taken. With men on first and second and the third baseman (4) holding the ball, that means
	/// first or third within 20 units of third, else first or second. With fewer than two outs, a
	/// man on first draws the throw to second; on a hit-and-run it goes to first.
	/// </summary>
	public void StartFieldersAfterGrounderFielded(int iFielderWithBall)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		switch (MonoInstance<BaseballSim>.instance.hitResult)
		{
		case BaseballSim.EHitResult.GroundOutPossibleDP:
		case BaseballSim.EHitResult.GroundOutPossibleFieldersChoice:
			if (activeGame.Scoreboard.Outs == 2 && !GameplayManager.Instance.isHitAndRun)
			{
				if (activeGame.ManOnBase(1) && activeGame.ManOnBase(2) && iFielderWithBall == 4)
				{
					Vector3 thirdBase = BasePositions[3];
					Vector3 currentLocation = defendingPlayers[iFielderWithBall].GetCurrentLocation();
					currentLocation.y = 0f;
					Vector3 toThirdBase = thirdBase - currentLocation;
					if (toThirdBase.magnitude >= 20f)
					{
						GetBallToEasiestBase(1, 2, iFielderWithBall);
					}
					else
					{
						GetBallToEasiestBase(1, 3, iFielderWithBall);
					}
				}
				else if (activeGame.ManOnBase(1))
				{
					GetBallToEasiestBase(1, 2, iFielderWithBall);
				}
				else
				{
					GetBallToBase(1, iFielderWithBall, false, 0f);
				}
			}
			else if (!GameplayManager.Instance.isHitAndRun)
			{
				if (activeGame.ManOnBase(1))
				{
					GetBallToBase(2, iFielderWithBall, false, 0f);
				}
				else
				{
					GetBallToBase(1, iFielderWithBall, false, 0f);
				}
			}
			else
			{
				GetBallToBase(1, iFielderWithBall, false, 0f);
			}
			break;
		// Infield in: the throw goes to the lead runner's next base: home if third is occupied,
		// then third, second, or first for the batter.
		case BaseballSim.EHitResult.InfieldInGrounderLeadRunnerOut:
			if (!activeGame.ManOnBase(3))
			{
				if (activeGame.ManOnBase(2))
				{
					GetBallToBase(3, iFielderWithBall, false, 0f);
				}
				else if (activeGame.ManOnBase(1))
				{
					GetBallToBase(2, iFielderWithBall, false, 0f);
				}
				else
				{
					GetBallToBase(1, iFielderWithBall, false, 0f);
				}
			}
			else
			{
				GetBallToBase(4, iFielderWithBall, false, 0f);
			}
			break;
		case BaseballSim.EHitResult.GroundOutRunnersAdvance:
			GetBallToBase(1, iFielderWithBall, false, 0f);
			break;
		case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:
			GetBallToBase(1, iFielderWithBall, false, 0f);
			break;
		}
	}

	/// <summary>
	/// Continues a double play or fielder's choice once the ball reaches second with fewer than two
	/// outs; other bases and results do nothing. A double play relays to first through
	/// GetBallToBase. A fielder's choice throws to first at once at speed 120, and whichever of
	/// first baseman or pitcher is nearer FielderBasePositions[1] covers.
	/// </summary>
	public void RestartFieldersWhenBallAtBase(int iBase, int iFieldingPlayerWithBall)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		switch (MonoInstance<BaseballSim>.instance.hitResult)
		{
		case BaseballSim.EHitResult.GroundOutPossibleDP:
		case BaseballSim.EHitResult.GroundOutPossibleFieldersChoice:
			if (iBase == 2 && activeGame.Scoreboard.Outs < 2)
			{
				if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.GroundOutPossibleDP)
				{
					float fMaxDelayExtensionTime = 0f;
					GetBallToBase(1, iFieldingPlayerWithBall, false, fMaxDelayExtensionTime);
				}
				else
				{
					defendingPlayers[iFieldingPlayerWithBall].ThrowBallToBaseAfterDelay(1, 120f, 0f, false);
					Vector3 currentLocation = defendingPlayers[0].GetCurrentLocation();
					Vector3 pitcherToFirst = FielderBasePositions[1] - currentLocation;
					float pitcherDistance = pitcherToFirst.magnitude;
					currentLocation = defendingPlayers[2].GetCurrentLocation();
					Vector3 firstBasemanToFirst = FielderBasePositions[1] - currentLocation;
					if (firstBasemanToFirst.magnitude < pitcherDistance)
					{
						defendingPlayers[2].CoverBaseAndPrepareToCatchThrow(1, Ball);
					}
					else
					{
						defendingPlayers[0].CoverBaseAndPrepareToCatchThrow(1, Ball);
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Strikeout outside the hit path: the batter waits for the swing to end, turns and leaves;
	/// runners get nothing queued.
	/// </summary>
	public void StartBaserunnersAfterStrikeout()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		Batter.QueueDelayUntilSwingEnd();
		Batter.QueueFaceRunningDirection();
		Batter.QueueReturnToBenchBatter();
	}

	/// <summary>
	/// Walk: the batter goes to first after the swing plus batterDelay. Runners move only when
	/// forced: first advances if occupied, second only when first is occupied too, and third only
	/// with the bases loaded, scoring. Unforced runners on second or third go back to their own
	/// base.
	/// </summary>
	public void StartBaserunnersAfterWalk(bool waitForBatterToFinish = false, float batterDelay = 0.6f)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		Batter.QueueDelayUntilSwingEnd();
		Batter.QueueDelay(batterDelay);
		Batter.QueueFaceRunningDirection();
		Batter.QueueRunToBase(1, bFast: false);
		Batter.QueueFacePitchingRubber();
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.SetIdle();
			FirstBaseRunner.QueueFaceRunningDirection();
			FirstBaseRunner.QueueRunToBase(2, bFast: false);
			FirstBaseRunner.QueueFaceHomePlate();
			if (activeGame.ManOnBase(2))
			{
				SecondBaseRunner.SetIdle();
				SecondBaseRunner.QueueFaceRunningDirection();
				SecondBaseRunner.QueueRunToBase(3, bFast: false);
				SecondBaseRunner.QueueFaceHomePlate();
				if (activeGame.ManOnBase(3))
				{
					ThirdBaseRunner.SetIdle();
					ThirdBaseRunner.QueueFaceRunningDirection();
					ThirdBaseRunner.QueueRunToBase(4, bFast: false);
					ThirdBaseRunner.QueueReturnToBench();
				}
			}
			return;
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.QueueFaceRunningDirection();
			SecondBaseRunner.QueueRunToBase(2, bFast: false);
			SecondBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.QueueFaceRunningDirection();
			ThirdBaseRunner.QueueRunToBase(3, bFast: false);
			ThirdBaseRunner.QueueFaceHomePlate();
		}
	}

	/// <summary>
	/// Stops fielders 0 to 8, so all nine must be present.
	/// </summary>
	public void StopAllFieldersImmediately()
	{
		for (int i = 0; i < 9; i++)
		{
			defendingPlayers[i].StopWhatYoureDoing();
		}
	}

	/// <summary>
	/// Coverage matches the runner chosen in StartBaserunnerOnSteal. With a man on second the third
	/// baseman covers third. Otherwise second is covered by the shortstop against a left-handed
	/// batter and by the second baseman against any other.
	/// </summary>
	public void StartFieldersAtBeginningOfSteal()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(2))
		{
			defendingPlayers[4].CoverBaseAndPrepareToCatchThrow(3, Ball);
		}
		else if (Batter.Handedness == EHandedness.Left)
		{
			defendingPlayers[5].CoverBaseAndPrepareToCatchThrow(2, Ball);
		}
		else
		{
			defendingPlayers[3].CoverBaseAndPrepareToCatchThrow(2, Ball);
		}
	}

	/// <summary>
	/// A man on second means the steal is of third, otherwise the runner on first steals second.
	/// Safe: run fast, face home, wait 1 second and celebrate. Out: wait 1 second before running,
	/// then wait again and leave for the bench.
	/// </summary>
	public void StartBaserunnerOnSteal(bool bSafe)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(2))
		{
			if (bSafe)
			{
				SecondBaseRunner.QueueFaceRunningDirection();
				SecondBaseRunner.QueueRunToBase(3, bFast: true, isStealThird: true);
				SecondBaseRunner.QueueFaceHomePlate();
				SecondBaseRunner.QueueDelay(1f);
				SecondBaseRunner.QueueCelebrate();
				return;
			}
			SecondBaseRunner.QueueFaceRunningDirection();
			SecondBaseRunner.QueueDelay(1f);
			SecondBaseRunner.QueueRunToBase(3, bFast: true);
			SecondBaseRunner.QueueDelay(1f);
			SecondBaseRunner.QueueReturnToBench();
		}
		else if (bSafe)
		{
			FirstBaseRunner.QueueFaceRunningDirection();
			FirstBaseRunner.QueueRunToBase(2, bFast: true);
			FirstBaseRunner.QueueFaceHomePlate();
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueCelebrate();
		}
		else
		{
			FirstBaseRunner.QueueFaceRunningDirection();
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueRunToBase(2, bFast: true);
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// The catcher is handed the ball and throws at speed 20 after 0.67 seconds, to third when
	/// second is occupied and to second otherwise.
	/// </summary>
	public void HaveCatcherThrowBallOnStealAttempt()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(2))
		{
			defendingPlayers[1].ForceBallToPlayer(Ball);
			defendingPlayers[1].ThrowBallToBaseAfterDelay(3, 20f, 0.67f, false);
		}
		else
		{
			defendingPlayers[1].ForceBallToPlayer(Ball);
			defendingPlayers[1].ThrowBallToBaseAfterDelay(2, 20f, 0.67f, false);
		}
	}

	/// <summary>
	/// Pickoff at first: the pitcher throws at speed 30 after 0.67 seconds, the camera follows the
	/// ball, and the first baseman covers. A safe runner dives back at once; an out runner dives
	/// after a 1-second wait and then leaves.
	/// </summary>
	public void StartPickOff(bool bSafe)
	{
		Pitcher.ThrowBallToBaseAfterDelay(1, 30f, 0.67f, false);
		MonoInstance<CameraManager>.instance.FollowBall(Ball, new Vector3(80f, 0f, 80f));
		defendingPlayers[2].CoverBaseAndPrepareToCatchThrow(1, Ball);
		if (bSafe)
		{
			FirstBaseRunner.QueueFaceRunningDirection();
			FirstBaseRunner.QueueDiveIntoBase(1);
		}
		else
		{
			FirstBaseRunner.QueueFaceRunningDirection();
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueDiveIntoBase(1);
			FirstBaseRunner.QueueDelay(1f);
			FirstBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// Sends a runner home fast. A safe runner celebrates after 1.25 seconds before leaving; an out
	/// runner leaves after 1.25 seconds.
	/// </summary>
	private void RunnerGoExtraHomeBase(Runner runner, bool bSafe)
	{
		runner.SetIdle();
		runner.QueueFaceRunningDirection();
		if (bSafe)
		{
			runner.QueueRunToBase(4, bFast: true);
			runner.QueueDelay(1.25f);
			runner.QueueCelebrate();
			runner.QueueReturnToBench();
		}
		else
		{
			runner.QueueRunToBase(4, bFast: true);
			runner.QueueDelay(1.25f);
			runner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// When third is occupied the try is for home, and the runner object depends on bases gained
	/// before: 0 uses the third-base runner, 1 the second-base runner, 2 or more the first-base
	/// runner. Otherwise the runner from first tries for third; safe he celebrates and stays, out
	/// he leaves.
	/// </summary>
	public void StartBaserunnerGoingForExtraBase(int iBasesGainedBefore, bool bSafe)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(3))
		{
			if (iBasesGainedBefore == 0)
			{
				RunnerGoExtraHomeBase(ThirdBaseRunner, bSafe);
			}
			else if (iBasesGainedBefore == 1)
			{
				RunnerGoExtraHomeBase(SecondBaseRunner, bSafe);
			}
			else
			{
				RunnerGoExtraHomeBase(FirstBaseRunner, bSafe);
			}
			return;
		}
		FirstBaseRunner.SetIdle();
		FirstBaseRunner.QueueFaceRunningDirection();
		if (bSafe)
		{
			FirstBaseRunner.QueueRunToBase(3, bFast: true);
			FirstBaseRunner.QueueDelay(1.25f);
			FirstBaseRunner.QueueCelebrate();
		}
		else
		{
			FirstBaseRunner.QueueRunToBase(3, bFast: true);
			FirstBaseRunner.QueueDelay(1.25f);
			FirstBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// The catcher covers home when third is occupied, else the third baseman covers third,
	/// matching StartBaserunnerGoingForExtraBase. iFielder is handed the ball and throws at speed
	/// 22 after 1.5 seconds.
	/// </summary>
	public void StartFieldersAndHaveFielderThrowBallOnExtraBaseAttempt(int iFielder, float fDeltaTimeForThrowToArriveRelativeToRunner, int iBasesGainedByRunnersBeforeExtraBaseChoice)
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		int targetBase;
		int coveringFielder;
		if (activeGame.ManOnBase(3))
		{
			targetBase = 4;
			coveringFielder = 1;
		}
		else
		{
			targetBase = 3;
			coveringFielder = 4;
		}
		defendingPlayers[coveringFielder].CoverBaseAndPrepareToCatchThrow(targetBase, Ball);
		defendingPlayers[iFielder].ForceBallToPlayer(Ball);
		defendingPlayers[iFielder].ThrowBallToBaseAfterDelay(targetBase, 22f, 1.5f, false);
	}

	/// <summary>
	/// Nearest Idle fielder among indices 2 to 5 (first baseman to shortstop) to the landing point
	/// from Ball.CurrentLandingPoint(3f), skipping iPositionToExclude. Returns -1 when none is
	/// idle, so calling it after base assignments narrows the choice.
	/// </summary>
	public int DeterminePositionOfRelayMan(int iPositionToExclude)
	{
		Vector3 landingPoint = Ball.CurrentLandingPoint(3f);
		int result = -1;
		float closestDistance = float.MaxValue;
		for (int i = 2; i <= 5; i++)
		{
			if (i != iPositionToExclude && defendingPlayers[i].State == Player.PlayerState.Idle)
			{
				Vector3 offset = defendingPlayers[i].transform.position - landingPoint;
				float sqrMagnitude = offset.sqrMagnitude;
				if (sqrMagnitude < closestDistance)
				{
					result = i;
					closestDistance = sqrMagnitude;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Each runner advances one base with a burst start; the runner from third scores, waits 1
	/// second and leaves.
	/// </summary>
	public void StartBaserunnersOnWildPitchOrPassedBall()
	{
		GameData activeGame = AppManager.instance.ActiveGame;
		if (activeGame.ManOnBase(1))
		{
			FirstBaseRunner.SetIdle();
			FirstBaseRunner.QueueFaceRunningDirection();
			FirstBaseRunner.QueueRunToBaseWithSuperAcceleration(2);
			FirstBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(2))
		{
			SecondBaseRunner.SetIdle();
			SecondBaseRunner.QueueFaceRunningDirection();
			SecondBaseRunner.QueueRunToBaseWithSuperAcceleration(3);
			SecondBaseRunner.QueueFaceHomePlate();
		}
		if (activeGame.ManOnBase(3))
		{
			ThirdBaseRunner.SetIdle();
			ThirdBaseRunner.QueueFaceRunningDirection();
			ThirdBaseRunner.QueueRunToBaseWithSuperAcceleration(4);
			ThirdBaseRunner.QueueDelay(1f);
			ThirdBaseRunner.QueueReturnToBench();
		}
	}

	/// <summary>
	/// The fielder who erred chases down the loose ball after the error delay.
	/// </summary>
	public void RestartFieldersAfteError(int iFielderWhoErroredIt)
	{
		defendingPlayers[iFielderWhoErroredIt].ChaseAndRetrieveBallAfterErrorDelay(Ball);
	}

	/// <summary>
	/// Stops the second baseman (3) and shortstop (5) and re-registers their current spots with
	/// BaseballSim. This replaces the set-0 angle and distance stored by InitPlayerPositions, so
	/// later calculations start from where they stopped.
	/// </summary>
	public void StopMiddleInfieldersFromCoveringStealAndResetTheirInitialLocationData()
	{
		defendingPlayers[3].StopWhatYoureDoing();
		defendingPlayers[5].StopWhatYoureDoing();
		MonoInstance<BaseballSim>.instance.InitAngleAndDistanceFromHomeToFielder(3, defendingPlayers[3].GetCurrentLocation());
		MonoInstance<BaseballSim>.instance.InitAngleAndDistanceFromHomeToFielder(5, defendingPlayers[5].GetCurrentLocation());
	}
}
