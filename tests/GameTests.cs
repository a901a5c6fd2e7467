/*
 * Plays the game on the stub engine under xUnit. Each test rebuilds the scene through Play, runs
 * frames with Run's held input, then checks the objects, texts and physics left behind. Play
 * relies on Register loading at once, which clears the engine's objects, coroutines and contacts
 * before SetUp runs, so objects from earlier tests are gone, though Time.time is never reset.
 * Touch moves the player onto a named object and runs one frame so that Step reports the overlap.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    const string winText = "YOU HIT NEWTON ON THE HEAD. THE WORLD IS SAVED!!!!";

    static Move Play()
    {
        SceneManager.Register("Main", Program.SetUp);
        return Program.player;
    }

    /// <summary>
    /// With no button or axis given, the empty name is held and the empty axis is set to 1, so a
    /// named button or axis counts as held only when passed in.
    /// </summary>
    static void Run(int frames, string button = null, string axis = null)
    {
        Input.buttons.Clear();
        Input.axes.Clear();
        Input.buttons.Add(button ?? string.Empty);
        Input.axes[axis ?? string.Empty] = 1f;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Inactive objects such as the Doctor prefab are skipped, so the Doctor count holds only the
    /// active copies.
    /// </summary>
    static T[] All<T>() where T : Component
    {
        return Engine.objects.Where(gameObject => gameObject.activeSelf).Select(gameObject => gameObject.GetComponent<T>()).OfType<T>().ToArray();
    }

    /// <summary>
    /// A distance of zero is below any sum of radii, so the next Step reports a new overlap to both
    /// objects.
    /// </summary>
    static void Touch(string name)
    {
        Program.player.transform.position = Engine.objects.First(gameObject => gameObject.name == name && gameObject.activeSelf).transform.position;
        Run(1);
    }

    [Fact]
    public void StarFieldGrowsFiveChildrenAStarAndOrbits()
    {
        Play();
        StarGenerator generator = All<StarGenerator>().Single();
        // Set before the first frame, so the generator's Start has not run yet and finds these
        // values.
        generator.spawnProbability = 1f;
        generator.maxDepth = 2;
        generator.numOfStars = 2;
        Run(300);
        Star[] stars = All<Star>();
        Star[] roots = stars.Where(star => star.transform.parent == generator.transform).ToArray();
        Star[] deepest = stars.Where(star => star.transform.parent.parent?.parent == generator.transform).ToArray();
        // Five children per star per level gives 2 roots, 10 in the middle and 50 at depth three.
        Assert.Equal(new[] { 2, 5 * 2, 5 * 5 * 2 }, new[] { roots.Length, stars.Length - roots.Length - deepest.Length, deepest.Length });
        Assert.Equal(Color.white, roots[0].GetComponent<MeshRenderer>().material.color);
        Assert.All(deepest, star => Assert.Contains(star.GetComponent<MeshRenderer>().material.color, new[] { Color.magenta, Color.red }));
        Vector3 before = roots[0].transform.position;
        Run(50);
        Assert.NotEqual(before, roots[0].transform.position);
        Assert.Equal((before - generator.transform.position).magnitude, (roots[0].transform.position - generator.transform.position).magnitude, 0.1);
    }

    [Fact]
    public void DoctorGeneratorSpreadsTurningCopiesOfThePrefab()
    {
        Play();
        DoctorGenerator generator = All<DoctorGenerator>().Single();
        // Five spare frames beyond numOfDoctors give the generator room to place every copy.
        Run(generator.numOfDoctors + 5);
        Doctor[] doctors = All<Doctor>();
        Assert.Equal(generator.numOfDoctors, doctors.Length);
        Quaternion before = doctors[0].transform.rotation;
        Run(5);
        Assert.NotEqual(before, doctors[0].transform.rotation);
        Assert.All(doctors, doctor =>
        {
            Vector3 offset = doctor.transform.position - generator.transform.position;
            Assert.True(Math.Abs(offset.x) <= 100f && Math.Abs(offset.y) <= 200f && Math.Abs(offset.z) <= 100f);
            Assert.Contains(doctor.transform.localScale.x, generator.prefab.GetComponent<Doctor>().scales);
        });
    }

    [Fact]
    public void SpaceReleasesThePlayerAndTheAxesSteerIt()
    {
        Move player = Play();
        Run(5);
        Assert.Equal(new Vector3(0f, 100f, 0f), player.transform.position);
        Run(1, "Jump");
        Assert.Null(player.GetComponent<FixedJoint>());
        Assert.Equal(1f, player.GetComponent<Rigidbody>().mass);
        Run(10, null, "Horizontal");
        Assert.True(player.transform.position.x < 0f);
    }

    [Fact]
    public void SpaceBoostsOnceInFiveSeconds()
    {
        Move player = Play();
        Rigidbody body = player.GetComponent<Rigidbody>();
        Run(1, "Jump");
        Run(1);
        // The first Jump releases the player. This second one, two frames later, must set an
        // upward speed of 8, with the timer then at 5, and a third Jump one frame later must not
        // boost again.
        Run(1, "Jump");
        Assert.Equal(8f, body.velocity.y, 0.01);
        Run(1);
        Assert.Equal("5", player.timerText.text);
        Run(1, "Jump");
        Assert.True(body.velocity.y < 7.99f);
    }

    [Fact]
    public void TouchingADoctorScoresItsScale()
    {
        Move player = Play();
        GameObject pickup = Engine.objects.First(gameObject => gameObject.name == "Doctor");
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // Output is captured to catch the stub AudioSource line. The first active Doctor is the
        // one at z -6 with scale 3, hence Score: 3.
        Touch("Doctor");
        Console.SetOut(console);
        Assert.False(pickup.activeSelf);
        Assert.Contains("Player: sound played", output.ToString());
        Assert.Equal("Score: 3", player.countText.text);
    }

    [Fact]
    public void HittingNewtonWinsAndSpaceRestarts()
    {
        Move player = Play();
        Touch("Newton");
        Run(1);
        Assert.Equal(new[] { winText, "Score: 10000", "Press Space to Restart" }, new[] { player.winText.text, player.countText.text, player.startText.text });
        // Jump restarts the game: the reload builds a new Move, so Program.player changes and the
        // prompt is back to its first text.
        Run(1, "Jump");
        Assert.NotSame(player, Program.player);
        Assert.Equal("Press Space to Start", Program.player.startText.text);
    }

    [Fact]
    public void FallingBelowSixtyLosesUnlessWon()
    {
        foreach (bool won in new[] { false, true })
        {
            Move player = Play();
            Run(1, "Jump");
            if (won)
            {
                Touch("Newton");
            }
            player.transform.position = new Vector3(0f, 50f, 0f);
            // At height 50 the loss text must appear, but not over a win, and the vertical speed
            // must stay positive only when the game was not won.
            Run(2);
            Assert.Equal(won ? winText : "OH NO GRAVITY IS ERROR!", player.winText.text);
            Assert.Equal(won, player.GetComponent<Rigidbody>().velocity.y <= 0f);
        }
    }

    [Fact]
    public void CameraTurnsDownAndFollowsThePlayer()
    {
        Move player = Play();
        Follow camera = All<Follow>().Single();
        Run(1, "Jump");
        Assert.Equal(Quaternion.Euler(90f, 180f, 0f), camera.transform.rotation);
        Assert.Equal(string.Empty, camera.texts[0].text);
        Run(10, null, "Vertical");
        Assert.Equal(player.transform.position + new Vector3(0f, 30f, 0f), camera.transform.position);
    }

    [Fact]
    public void SpinTurnsTheBody()
    {
        Play();
        Spin spin = All<Spin>().Single();
        Quaternion before = spin.transform.rotation;
        Run(10);
        Assert.NotEqual(before, spin.transform.rotation);
    }
}
