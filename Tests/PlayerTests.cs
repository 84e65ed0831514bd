/*
 * Runs Player.Main on scripted standard input and checks the lines it prints and the plane heading
 * it leaves behind. Play swaps in a fresh reader and writer, runs Main until the input ends or the
 * game quits, and splits the output into lines; Number pulls one value out of a status line.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so every test is in this one class and runs in turn.
public class PlayerTests
{
    static StringReader input;

    static string[] Play(string lines)
    {
        StringWriter output = new StringWriter();
        Console.SetIn(input = new StringReader(lines));
        Console.SetOut(output);
        Player.Main();
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// For "Speed: 1.50 | height 0.20" and "height ", it takes the text after the marker up to the
    /// next space and parses 0.20.
    /// </summary>
    static float Number(string line, string after) => float.Parse(line.Split(after)[1].Split(' ')[0]);

    static float PlaneHeading() =>
        SceneManager.GetActiveScene().GetRootGameObjects().Single(g => g.name == "Plane").transform.forward.x;

    [Fact]
    public void QuitEndsTheGameAndPlayStartsTheFlight()
    {
        Assert.Equal(new[] { "Player Has Quit The Game" }, Play("quit\nplay\n"));
        // Quit ended Main before the second line was read.
        Assert.Equal("play", input.ReadLine());
        Assert.StartsWith("Speed: 0.00 | height 0.00 | Tile 0: 0", Play("play\n\n").Last());
    }

    [Fact]
    public void ThrottleRaisesTheShownSpeedAndBrakeLowersIt()
    {
        float[] speeds = Play("play\nt\nt\ng\ng\ng\n").Where(l => l.StartsWith("Speed")).Select(l => Number(l, "Speed: ")).ToArray();
        Assert.True(speeds[0] > 0f && speeds[1] > speeds[0]);
        Assert.True(speeds[3] < speeds[2] && speeds[4] < speeds[3]);
    }

    [Fact]
    public void PlaneTakesOffAndHitsTheGroundWhenItComesDown()
    {
        // lines[6] is the status after "t w", since "play" prints nothing; the blank lines then
        // let the plane come down.
        string[] lines = Play("play\nt\nt\nt\nt\nt\nt w\n\n\n\n\n\n");
        Assert.True(Number(lines[6], "height ") > 0f);
        Assert.Contains("HIT SOMETHING: Tile 0", lines.Skip(7));
    }

    [Fact]
    public void GroupSetsEveryTileAndDestroyRemovesThem()
    {
        string[] lines = Play("play\ngroup 3\ndestroy\n");
        Assert.EndsWith("| Tile 0: 3, Tile 1: 3, Tile 2: 3, Tile 3: 3", lines[0]);
        Assert.EndsWith("| ", lines[1]);
    }

    [Fact]
    public void SteeringIsCutOnTheGround()
    {
        Play("play\nd\n");
        float grounded = PlaneHeading();
        Play("play\ndestroy\nd\n");
        // Without terrain the plane is never on the ground, so the same second of d turns it more
        // than five times as far.
        Assert.True(PlaneHeading() > 5f * grounded && grounded > 0f);
    }
}
