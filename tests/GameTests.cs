/*
 * Plays Program's two scenes through Engine.Frame and checks the menu, spawning, platform motion,
 * turn points, scoring, the HUD and dragging against Levelmanager and GameManager values. Each
 * test loads its own scene with Load, and times are counted in frames of 0.02 s. Next waits for
 * the spawner's next platform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class: the engine's state is static, as Unity's is.
public class GameTests
{
    static Levelmanager Level => Levelmanager.Instance;

    /// <summary>
    /// Two frames: the first ends by building the scene, the second sends it Awake, Start and
    /// Update.
    /// </summary>
    static void Load(int scene)
    {
        Engine.Scenes = Program.Scenes;
        SceneManager.LoadScene(scene);
        Program.Play(2);
    }

    // Plays until the spawner's next platform; returns it and the seconds waited.
    static (PlatformControler, float) Next()
    {
        int count = Engine.Objects.Count, frames = 0;
        // A new GameObject joins Engine.Objects on creation, so a change in count marks a spawn;
        // 5000 frames, 100 s, is the cap.
        for (; Engine.Objects.Count == count && frames < 5000; frames++)
        {
            Engine.Frame();
        }
        return (Engine.Objects[^1].GetComponent<PlatformControler>(), frames * Time.deltaTime);
    }

    static Transform Tagged(string tag) => Engine.Objects.Find(o => o.tag == tag).transform;

    [Fact]
    public void MenuShowsTheHighScoreAndExitQuitsAndPlayOpensTheRound()
    {
        // hightScore is static, so it is set before the menu loads and then shown.
        GameManager.hightScore = 70;
        Load(0);
        Assert.Equal("High Score: 70", Program.Find<Text>().text);
        GameManager.Instance.Exit();
        Assert.True(Engine.Quit);
        // Engine.Frame does nothing while Quit is set, and the flag is static.
        Engine.Quit = false;
        GameManager.Instance.Play();
        Program.Play(2);
        Assert.NotNull(Program.Find<SpawnerControler>());
    }

    [Theory]
    [InlineData(50, 120)]
    [InlineData(200, 200)]
    public void RoundEndsAt100DamageAndKeepsTheBestScore(int best, int shown)
    {
        GameManager.hightScore = best;
        Load(1);
        Level.Score = 120;
        // Damage falls 0.02 a frame, so 101 stays above 100 and 99 below it through that frame.
        Level.Damage = 99;
        Program.Play(1);
        Assert.Null(Program.Find<GameManager>());
        Level.Damage = 101;
        Program.Play(2);
        // With best 50, the round's 120 becomes the high score; with best 200, the high score
        // stays 200.
        Assert.Equal($"High Score: {shown}", Program.Find<Text>().text);
    }

    [Fact]
    public void SpawnerSendsAPlatformEachSpawnTimeToTheStartingPoint()
    {
        Load(1);
        var (platform, first) = Next();
        Assert.Equal(2, first + Time.deltaTime, 0.03f);
        Assert.Equal(new Vector3(), platform.transform.position);
        Assert.Same(Tagged("PointTurner"), platform.TranformTarget);
        // SpawnDuration, 0.02 a second, took 0.04 s off.
        Assert.Equal(1.96f, Next().Item2, 0.03f);
    }

    [Fact]
    public void PlatformMovesByTheLevelSpeedWhichGrowsEachSecond()
    {
        Load(1);
        float speed = Level.Speed;
        var (platform, seconds) = Next();
        Assert.Equal(speed + Level.SpeedDuration * seconds, Level.Speed, 0.0005f);
        speed = Level.Speed;
        Program.Play(2);
        // Two frames toward the turner along x move it 2 × speed, so Speed is a distance per
        // frame.
        Assert.Equal(new Vector3(2 * speed, 0), platform.transform.position);
    }

    [Fact]
    public void TurnPointSendsAPlatformToOneOfItsBranchesOrKeepsItsTarget()
    {
        Load(1);
        var (platform, _) = Next();
        var turner = platform.TranformTarget;
        var turning = turner.GetComponent<PointTurning>();
        Program.Play(200);
        Assert.Contains(platform.TranformTarget, turning.Childrens);
        // With no branches to choose, the next platform keeps the turner as its target.
        turning.Childrens = new();
        (platform, _) = Next();
        Program.Play(200);
        Assert.Same(turner, platform.TranformTarget);
    }

    [Fact]
    public void ExitScoresAndDamagesWhileHamperOnlyRemoves()
    {
        Load(1);
        foreach (var (tag, gain) in new[] { ("PointExit", 30), ("Hamper", 0) })
        {
            var (platform, _) = Next();
            var (score, damage) = (Level.Score, Level.Damage);
            // Placed on the trigger, it enters it on the next frame's collision pass.
            platform.transform.position = Tagged(tag).position;
            Program.Play(1);
            Assert.False(platform.gameObject.activeSelf);
            Assert.Equal(score + gain, Level.Score);
            // Damage first falls by one frame's 0.02, floored at 0, then gains 30 at the exit:
            // from 0 that gives 30.
            Assert.Equal(System.Math.Max(0, damage - Time.deltaTime) + gain, Level.Damage, 0.0005f);
        }
    }

    [Fact]
    public void DraggedPlatformFollowsTheMouseIgnoresTurnPointsAndGoesBack()
    {
        Load(1);
        var (platform, _) = Next();
        Program.Play(50);
        float start = platform.transform.position.x;
        var turner = platform.TranformTarget;
        // Held at the turner's x 4, it keeps its target, then is back near its start.
        Assert.Equal(4, Program.Drag(platform.transform, turner.position).x, 0.1f);
        Assert.Same(turner, platform.TranformTarget);
        Assert.Equal(start, platform.transform.position.x, 0.1f);
    }

    [Fact]
    public void HudShowsTheScoreAndTheDamageWhichFallsEachSecond()
    {
        Load(1);
        Level.Score = 60;
        Level.Damage = 30.02f;
        Program.Play(1);
        Assert.Equal("Score: 60", Program.Find<Text>().text);
        // 30.02 less one frame's 0.02 is 30, shown as 0.3, damage over 100.
        Assert.Equal(0.3f, Program.Find<Slider>().value, 0.0005f);
        Program.Play(50);
        Assert.Equal(29, Level.Damage, 0.0005f);
    }

    [Fact]
    public void BallGoesToAndFroBetweenWhatItHitsAndFollowsADrag()
    {
        Load(0);
        var ball = Program.Find<BallControler>().transform;
        // At 0.05 a frame: to 2 (the wall), back to -2 (the trigger), and half way back.
        Program.Play(160);
        Assert.Equal(0, ball.position.x, 0.2f);
        Assert.Equal(new Vector3(1, 3, 0), Program.Drag(ball, new Vector3(1, 3)));
    }
}
