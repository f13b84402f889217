/*
 * Checks star ratings, the Timer and mission failure. Player creates an FPS object tagged FPS and
 * runs one frame so that it starts. Score writes the level, headshots, bullet flags and time left
 * onto that player, then calls StarClass.starMethod. That method sets numberOfStars and the saved
 * LevelNStars pref. The expected values show that saved stars never drop.
 */
using UnityEngine;
using Xunit;

public class MissionTests : EngineTest
{
    static FPS Player()
    {
        var fps = Make<FPS>("FPS");
        fps.tag = "FPS";
        Host.Frame();
        return fps;
    }

    // Scores the level with that many headshots, seconds taken and bullet flags; gives this run's stars.
    static int Score(FPS fps, int level, int shots, int secs, bool first = false, bool second = false)
    {
        GameConstants.levelNo = level;
        fps.totalHeadshots = shots;
        // ss is the time left. With timeSeconds[level-1] = T and 5 seconds taken, ss = T - 5.
        fps.ss = LevelSelection.timeSeconds[level - 1] - secs;
        fps.isFirseBulletTalvonor = first;
        fps.isSecondBulletTalvonor = second;
        StarClass.starMethod();
        return StarClass.numberOfStars;
    }

    static int Saved(int level) => PlayerPrefs.GetInt("Level" + level + "Stars");

    [Fact]
    public void J13_StarsFromTheMissionClockOnlyRise()
    {
        var fps = Player();
        fps.totalHeadshots = 1;
        Host.Run(19.5f);
        // 101 after 19.5 s matches a 120 s clock counting whole seconds (120 - 19). J21 shows 118
        // after 2.5 s.
        Assert.Equal(101, fps.ss);
        StarClass.starMethod();
        Assert.Equal((3, 3), (StarClass.numberOfStars, Saved(1)));
        // Later runs that earn 1 star leave the saved 3 in place.
        Assert.Equal(1, Score(fps, 1, 2, 5));
        Assert.Equal(1, Score(fps, 1, 1, 21));
        Assert.Equal(3, Saved(1));
        Assert.Empty(Host.errors);
    }

    // Each row: level, then per case headshots, seconds, first-bullet flag, second-bullet flag, stars (-1: none
    // given, the last run's stars stay), saved stars after it.
    [Theory]
    [InlineData(2, new[] { 1, 16, 0, 0, 1, 1, 0, 15, 0, 0, 2, 2, 1, 15, 0, 0, 3, 3, 2, 1, 0, 0, 2, 3 })]
    [InlineData(3, new[] { 2, 5, 0, 1, 1, 1, 1, 5, 0, 1, 2, 2, 0, 50, 1, 0, 3, 3 })]
    [InlineData(4, new[] { 2, 5, 0, 0, 2, 2, 1, 5, 0, 0, 1, 2, 0, 5, 0, 0, 0, 2 })]
    [InlineData(5, new[] { 0, 31, 0, 0, -1, 0, 0, 0, 0, 0, -1, 0, 0, 30, 0, 0, 1, 1, 0, 11, 0, 0, 2, 2, 0, 1, 0, 0, 3, 3 })]
    [InlineData(6, new[] { 1, 0, 0, 0, 1, 1, 0, 13, 0, 0, 2, 2, 1, 11, 0, 0, 2, 2, 1, 1, 0, 0, 3, 3 })]
    [InlineData(8, new[] { 0, 16, 0, 0, 1, 1, 4, 15, 0, 0, 2, 2, 5, 100, 0, 0, 3, 3 })]
    [InlineData(9, new[] { 0, 5, 0, 0, 1, 1, 1, 16, 0, 0, 2, 2, 1, 15, 0, 0, 3, 3 })]
    [InlineData(10, new[] { 0, 5, 1, 1, -1, 0, 1, 5, 0, 0, 1, 1, 1, 5, 0, 1, 2, 2, 1, 5, 1, 0, 3, 3 })]
    [InlineData(11, new[] { 1, 0, 0, 0, 1, 1, 0, 61, 0, 0, 1, 1, 0, 41, 0, 0, 2, 2, 0, 60, 0, 0, 2, 2, 0, 40, 0, 0, 3, 3 })]
    public void J13_LevelRules(int level, int[] c)
    {
        var fps = Player();
        for (int i = 0; i < c.Length; i += 6)
        {
            // Resetting to -1 lets a row expecting -1 show that starMethod set no star value for
            // that case.
            StarClass.numberOfStars = -1;
            Assert.Equal((c[i + 4], c[i + 5]), (Score(fps, level, c[i], c[i + 1], c[i + 2] == 1, c[i + 3] == 1), Saved(level)));
        }
    }

    [Fact]
    public void J14_TimerOverGameTime()
    {
        var t = Make<Timer>("Timer");
        Host.Frame();
        // Reads -1 before any duration is set or the timer is started.
        Assert.Equal(-1, t.GetElapsedTime());
        t.SetTimeDuration(2);
        t.StartTimer();
        Assert.False(t.Toggle());
        Host.Run(1.5f);
        // A second StartTimer while running keeps the original start: 1.5 s reads 1, not 0.
        t.StartTimer();
        Assert.Equal((1, false), (t.GetElapsedTime(), t.Toggle()));
        Host.Run(1f);
        // Toggle reports expiry once: true, then false.
        Assert.Equal((true, false), (t.Toggle(), t.Toggle()));
        t.pause();
        Host.Run(3f);
        // Pause freezes the count at 2 across 3 s, and resume continues from there.
        Assert.Equal((2, false), (t.GetElapsedTime(), t.Toggle()));
        t.resume();
        Host.Run(1f);
        Assert.Equal(3, t.GetElapsedTime());
        Host.Run(1.2f);
        Assert.True(t.Toggle());
        // Increment gives time back: about 4 becomes 2. Decrement takes time away: 2 becomes 3.
        t.Increment(2);
        Assert.Equal(2, t.GetElapsedTime());
        t.Decrement(1);
        Assert.Equal(3, t.GetElapsedTime());
        // Shifts of 100 in either direction stop the timer. After a restart the count begins again
        // from 0.
        t.Increment(100);
        Assert.False(t.isStarted);
        t.StartTimer();
        Host.Run(1.5f);
        Assert.Equal(1, t.GetElapsedTime());
        t.Decrement(100);
        Assert.Equal((false, 1), (t.isStarted, t.GetElapsedTime()));
    }

    [Fact]
    public void J21_MissionFailEndsTheMission()
    {
        var fps = Player();
        Make<MissionFailChecker>("Checker").missionfail();
        // Failure sets the game-over flag and freezes the clock at 120. A new player then counts
        // normally, reaching 118 after 2.5 s.
        Assert.True(GameConstants.isGameOver);
        Host.Run(2f);
        Assert.Equal(120, fps.ss);
        fps = Player();
        Host.Run(2.5f);
        Assert.Equal(118, fps.ss);
        Assert.Empty(Host.errors);
    }
}
