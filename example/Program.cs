// Does the engine's part on the stand-in (stubs/): sets the game's scene up in code, reads typed
// input a line at a time, runs frames at real time and prints the texts.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host for the stub engine: Main turns console lines into frames, and SetUp is the scene builder
/// that SceneManager reruns on every load, restarts included.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set by the latest SetUp run. A reload replaces it, so read it again after frames instead of
    /// keeping an old reference.
    /// </summary>
    public static Move player;

    public static void Main()
    {
        // Register loads the scene at once, so its objects exist before the first input line and
        // start on the first frame.
        SceneManager.Register("Main", SetUp);
        int frame = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "scene")
            {
                // Runs no frame. An object without a MeshRenderer prints no color, because the
                // null-conditional call yields null.
                foreach (GameObject listed in Engine.objects.FindAll(listed => listed.activeSelf))
                {
                    Console.WriteLine(listed.name + " [" + listed.tag + "] at " + listed.transform.position + " scale " + listed.transform.lossyScale.x
                        + " " + listed.GetComponent<MeshRenderer>()?.material.color);
                }
                continue;
            }
            // Input holds only for this line. A word of the form name=value sets an axis, a whole
            // number sets the frame count, and any other word is a held button. So Jump
            // Horizontal=-1 10 holds Jump with Horizontal at -1 for ten frames. A value that is
            // not a number makes float.Parse throw.
            Input.buttons.Clear();
            Input.axes.Clear();
            int frames = 1;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = word.Split('=');
                if (parts.Length == 2)
                {
                    Input.axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                }
                else if (int.TryParse(word, out int count))
                {
                    // A count of zero or less runs no frame but still prints the status line.
                    frames = count;
                }
                else
                {
                    Input.buttons.Add(word);
                }
            }
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= frames; i++, frame++)
            {
                Engine.Frame();
                // Frame i ends no sooner than i times deltaTime after the batch began, so 10
                // frames take at least 0.2 seconds. Math.Max stops a late frame from asking
                // Thread.Sleep for a negative wait, which it rejects.
                Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, i * Time.deltaTime - clock.Elapsed.TotalSeconds)));
            }
            Console.WriteLine("frame " + frame + ": player " + player.transform.position + " | " + player.countText.text + " | "
                + player.winText.text + " | " + player.startText.text + " | timer " + player.timerText.text);
        }
    }

    public static void SetUp()
    {
        Text startText = Create("Start Text").AddComponent<Text>();
        startText.text = "Press Space to Start";
        GameObject body = Create("Player", "Player");
        body.AddComponent<Rigidbody>().mass = 10f;
        // Engine.Step moves no body that has a FixedJoint, so the player stays put until the joint
        // is removed.
        body.AddComponent<FixedJoint>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Collider>();
        player = body.AddComponent<Move>();
        player.countText = Create("Count Text").AddComponent<Text>();
        player.winText = Create("Win Text").AddComponent<Text>();
        player.timerText = Create("Timer Text").AddComponent<Text>();
        player.startText = startText;
        Follow camera = Create("Main Camera").AddComponent<Follow>();
        camera.player = body;
        camera.texts = new[] { startText };

        Create("Doctor", "Doctor", -6f, 3f).AddComponent<Collider>();
        Create("Doctor", "Doctor", -10f, 0.5f).AddComponent<Collider>();
        GameObject newton = Create("Newton", "Newton", -16f, 2f);
        newton.AddComponent<Collider>();
        newton.AddComponent<Rigidbody>();
        newton.AddComponent<Spin>();

        GameObject prefab = Create("Doctor", "Doctor");
        prefab.AddComponent<Collider>();
        Doctor doctor = prefab.AddComponent<Doctor>();
        doctor.maxRotationSpeed = 90f;
        doctor.scales = new[] { 1f, 2f, 3f };
        // Inactive, so the engine never runs the prefab itself. Its copies get fresh, active
        // objects.
        prefab.SetActive(false);
        DoctorGenerator doctors = Create("Doctor Generator").AddComponent<DoctorGenerator>();
        doctors.numOfDoctors = 40;
        doctors.prefab = prefab.transform;

        StarGenerator stars = Create("Star Generator").AddComponent<StarGenerator>();
        stars.meshes = new[] { new Mesh() };
        stars.material = new Material();
        stars.maxDepth = 3;
        stars.childScale = 0.5f;
        stars.spawnProbability = 0.4f;
        stars.maxRotationSpeed = 30f;
        stars.scales = new[] { 5f, 10f, 20f };
        stars.maxTwist = 30f;
        stars.numOfStars = 20;
        stars.maxOrbit = 5f;
    }

    // Everything stands at height 100 on the player's way along -z.
    static GameObject Create(string name, string tag = "Untagged", float z = 0f, float scale = 1f)
    {
        GameObject created = new GameObject(name);
        created.tag = tag;
        created.transform.position = new Vector3(0f, 100f, z);
        created.transform.localScale = Vector3.one * scale;
        return created;
    }
}
