/*
 * Tests of TrajectoryManager's pitch and flight maths, thrown from a mound 18.4 units out along z
 * to a plate at z 0, checking the point lists, the flight time and where a flying ball meets the
 * ground.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PitchTests
{
    static readonly Vector3 Mound = new Vector3(0f, 1.8f, 18.4f);
    static readonly Vector3 Plate = new Vector3(0f, 0.8f, 0f);

    [Fact]
    public void FastballFliesStraightFromTheMoundToThePlateAndOnPastIt()
    {
        List<Vector3> points = new List<Vector3>();
        float time = 0f;
        TrajectoryManager.CalculateTrajectory(points, ref time, Mound, Plate, EPitchType.Fastball, 1f, 40f);

        // A pitch gives TrajectoryPointsCount points ending on the plate, plus four more beyond
        // it; the fastball keeps x at 0 throughout.
        Assert.Equal(TrajectoryManager.TrajectoryPointsCount + 4, points.Count);
        Assert.True((points[0] - Mound).magnitude < 0.01f);
        Assert.True((points[TrajectoryManager.TrajectoryPointsCount - 1] - Plate).magnitude < 0.01f);
        Assert.True(points[points.Count - 1].z < 0f, "the ball carries on past the plate");
        Assert.All(points, p => Assert.Equal(0f, p.x, 3));
        // Flight time must exceed 18.4 / 40, about 0.46, the straight distance over the speed
        // passed in.
        Assert.True(time > 18.4f / 40f);
    }

    [Fact]
    public void CurveBreaksSidewaysAndDownInFlightButStillReachesTheTarget()
    {
        List<Vector3> straight = new List<Vector3>(), curve = new List<Vector3>();
        TrajectoryManager.CalculateGravityTrajectory(straight, Mound, Plate, 30f);
        TrajectoryManager.CalculateTrajectory(curve, Mound, Plate, EPitchType.Curve, 1f, 30f);

        // The curve is compared with a plain gravity path at the same index, the middle of the
        // curve's list.
        int mid = curve.Count / 2;
        Assert.True(Mathf.Abs(curve[mid].x) > 0.2f, "breaks sideways");
        Assert.True(curve[mid].y > straight[mid].y, "rides the arc above the straight path before dropping");
        Assert.True((curve[curve.Count - 1] - Plate).magnitude < 0.01f);
    }

    [Fact]
    public void ABallInFlightLandsAheadOfItselfWhereItsArcMeetsTheGround()
    {
        Vector3 pos = new Vector3(0f, 1.5f, 0f), vel = new Vector3(10f, 10f, 20f);
        foreach (Vector3 landing in new[] { TrajectoryManager.CalculateLandingPoint(pos, vel), TrajectoryManager.CalculateLandingPoint(pos + Vector3.up, vel, 1f) })
        {
            // pos.x is 0, so landing.x / vel.x is the flight time; with Unity's default gravity of
            // -9.81 it is about 2.18 s here. The second call starts one unit higher and passes 1f,
            // yet is checked against pos.y, so it must land at the same point.
            float time = landing.x / vel.x;
            Assert.True(time > 0f, "lands ahead of the ball");
            Assert.Equal(0f, pos.y + vel.y * time + Physics.gravity.y * time * time / 2f, 3);
            Assert.Equal(vel.z * time, landing.z, 3);
        }
    }
}
