/*
 * Plays the batter challenge for 3300 frames, 110 s at 30 frames a second, swinging only in each
 * pitch's last 0.3 s of flight, then checks that the saved record equals the shown score and the
 * coins equal a tenth of it. The second test checks GetScore's arithmetic.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
    [Fact]
    public void WellTimedSwingsScoreHitsAndTheEndSavesTheRecordAndItsCoins()
    {
        AppManager app = Boot();
        HitChallenge challenge = MatchScene.BuildChallenge();

        for (int frame = 0; frame < 3300; frame++)
        {
            PlayerLoop.Frame(1f / 30f);
            Ball ball = challenge.Ball;
            if (ball.Trajectory != null && ball.CurrentTime() > ball.Duration - 0.3f && ball.CurrentTime() < ball.Duration)
                UIPlaying.instance.HitOnChallenge();
        }

        int score = int.Parse(UIPlaying.instance.dialogChallenge.labelScore.text);
        Assert.True(score > 0);
        MyTeamData team = new StoreManager().myTeamData;
        Assert.Equal(score, team.ChallengeRecrod);
        Assert.Equal(score / 10, team.money);
    }

    [Fact]
    public void AHitScoresItsDistanceInFeetWithBonusesForStreaksAndHomeRuns()
    {
        HitChallenge challenge = new GameObject().AddComponent<HitChallenge>();
        // 100 m at 3.28 feet per metre gives 328 for a first hit; the later cases expect the
        // distance scaled by 1.1 for the second hit, 1.5 for the ninth and 2.0 for a home run on
        // the sixth.
        Assert.Equal((int)(100f * 3.28f), challenge.GetScore(1, 100f, false));
        Assert.Equal((int)(1.1f * 100f * 3.28f), challenge.GetScore(2, 100f, false));
        Assert.Equal((int)(1.5f * 100f * 3.28f), challenge.GetScore(9, 100f, false));
        Assert.Equal((int)(2.0f * 120f * 3.28f), challenge.GetScore(6, 120f, true));
    }
}
