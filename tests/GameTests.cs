/*
 * Tests drive the game through Program.Command, the same text commands the host reads, and check
 * the status line it returns. Play sets IhenControler's static exit and normal fields just before
 * a command, so each check starts from a chosen counter and corridor state. Every test calls
 * Program.Load first, since the scene, the input and the counters are static and persist between
 * tests.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static string Play(int exit, int normal, string command)
    {
        IhenControler.exit = exit;
        IhenControler.normal = normal;
        return Program.Command(command);
    }

    /// <summary>
    /// Digits of the stages showing an oddity: stage[0] when drawn in front, the others when
    /// flipped; stage[1] has no SpriteRenderer and never appears.
    /// </summary>
    static string Oddities() => string.Concat(Enumerable.Range(0, 6).Where(i => i == 0
        ? Program.stage[0].GetComponent<SpriteRenderer>().sortingOrder > 0
        : Program.stage[i].GetComponent<SpriteRenderer>()?.flipY == true));

    [Fact]
    public void TitleClickLoadsGameWithCounterAtZero()
    {
        Program.Load("TitleScenes");
        Assert.Equal("TitleScenes", Play(5, 1, "wait"));
        // The title scene is expected to reset the counter on its first frame, although Play set
        // it to 5.
        Assert.Equal(0, IhenControler.exit);
        Program.Command("click");
        Assert.Contains("sign 0 ", Program.Command("wait"));
    }

    [Fact]
    public void PlayerWalksTurnsAndStops()
    {
        Program.Load("GameScenes");
        Assert.Contains("x -9.0 facing right run True", Program.Command("right 10"));
        Assert.Contains("x -9.1 facing left run True", Program.Command("left 1"));
        Assert.Contains("x -9.1 facing left run False", Program.Command("wait"));
    }

    [Fact]
    public void ExitSendsPlayerBackAndGoalLoadsClearScene()
    {
        Program.Load("GameScenes");
        // From -10 at 0.1 per frame, x 20 is reached after about 296 frames, so the player is
        // expected back near the start.
        Assert.Contains("x -9.", Play(0, 1, "right 300"));
        Assert.Equal("ClearScenes", Play(8, 1, "right 500"));
    }

    [Fact]
    public void RollShowsAtMostOneOddityEachAndNoneAtZero()
    {
        Program.Load("GameScenes");
        IhenControler.exit = 1;
        string seen = "";
        // Rolls at least 1000 times and keeps going until the last roll shows an oddity, so the
        // closing check starts from one.
        for (int i = 0; i < 1000 || Oddities() == ""; i++)
        {
            Program.turnBackExit.GetComponent<IhenControler>().IhenGenerate();
            Assert.True(Oddities().Length <= 1);
            seen += Oddities().PadLeft(1, '-');
        }
        // PadLeft turns a roll with no oddity into "-"; index 1 must never appear.
        Assert.Equal("-02345", string.Concat(seen.Distinct().Order()));
        Assert.Contains("oddity none", Play(0, 0, "wait"));
    }

    [Fact]
    public void TurnBackExitCountsOnlyAfterAnOddity()
    {
        Program.Load("GameScenes");
        Assert.Matches("sign 4 .* overlay 0.9", Play(3, 0, "left 100"));
        Assert.Contains("sign 8 ", Play(8, 0, "left 100"));
        Program.stage[1].SetActive(false);
        Assert.Contains("sign 0 ", Play(5, 1, "left 100"));
        Assert.True(Program.stage[1].activeSelf);
    }

    [Fact]
    public void ForwardExitCountsOnlyOnNormalCorridorAndVanishesAtEight()
    {
        Program.Load("GameScenes");
        Assert.Contains("sign 4 ", Play(3, 1, "right 300"));
        Assert.Contains("sign 0 ", Play(3, 0, "right 300"));
        Assert.Contains("exit there", Play(8, 0, "wait"));
        Assert.Contains("exit gone", Play(8, 1, "wait"));
    }

    [Fact]
    public void SignShowsTheCounter()
    {
        Program.Load("GameScenes");
        Assert.Contains("sign 5 ", Play(5, 0, "wait"));
    }

    [Fact]
    public void OverlayFadesOverTwoSecondsAndAlphaIsClamped()
    {
        Program.Load("GameScenes");
        Assert.Contains("overlay 0.9", Program.Command("right 300"));
        // The fade must still show after 90 more frames and be gone after 100, which is two
        // seconds at 0.02 s per frame.
        Assert.DoesNotContain("overlay 0.00", Program.Command("wait 90"));
        Assert.Contains("overlay 0.00", Program.Command("wait 10"));
        Program.overlay.GetComponent<AntenController>().SetAlpha(1.5f);
        Assert.Contains("overlay 1.00", Program.Command("wait"));
        Program.overlay.GetComponent<AntenController>().SetAlpha(-0.5f);
        Assert.Equal(0f, Program.overlay.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void FigureHueChangesAndWraps()
    {
        Program.Load("GameScenes");
        string figure = Program.Command("wait").Split("figure")[1];
        Assert.NotEqual(figure, Program.Command("wait 120").Split("figure")[1]);
        FieldInfo hue = typeof(RozueruController).GetField("Hue", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.True((float)hue.GetValue(Program.stage[0].GetComponent<RozueruController>()) < 1f);
    }
}
