// Does Unity's part for the scripts: builds the scene, runs the frames, the keys and the 2D physics.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Set anew by each Build; Main and the tests read them.
    /// </summary>
    public static GameObject camera, player, field;
    static bool quit;
    static int frame;

    // a fresh scene: the camera, the player with its nav field, and a planet for each "x,y,r"
    public static void Build(params string[] planets)
    {
        // Clearing these lets Build run again: an earlier scene's objects leave GameObject.all, so
        // Frame no longer reaches them.
        GameObject.all.Clear();
        Input.heldKeys.Clear();
        Time.deltaTime = 1f / 60f;
        camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();
        player = new GameObject("Player") { tag = "Player" };
        // Simulate adds force / 0.05 / 60 to the velocity each step, so a force of 0.1 adds about
        // 0.033.
        player.AddComponent<Rigidbody2D>().mass = 0.05f;
        AddCircle(player, 0.5f, false);
        PlayerMove move = player.AddComponent<PlayerMove>();
        move.turnSpeed = 3f;
        move.thrust = 0.1f;
        field = new GameObject("Nav Field");
        // Parented while both are at the origin, the field keeps a zero local position and follows
        // the player; the shared root keeps Simulate from testing the pair against each other.
        field.transform.parent = player.transform;
        AddCircle(field, 5f, true);
        field.AddComponent<GravityEffect>();
        foreach (string planet in planets)
        {
            // Fewer than three numbers throws at p[2].
            float[] p = planet.Split(',').Select(float.Parse).ToArray();
            GameObject body = new GameObject("Planet") { tag = "Gravitational Body" };
            AddCircle(body, p[2], true);
            GameObject ground = new GameObject("Ground") { tag = "Landable Body" };
            // Parented before the planet moves, the ground sits at the planet's centre with the
            // same radius, a solid surface under the trigger.
            ground.transform.parent = body.transform;
            AddCircle(ground, p[2], false);
            body.transform.position = new Vector3(p[0], p[1], 0f);
        }
        // Start waits until every object exists, then goes out in creation order: camera, player,
        // field, then the planets.
        GameObject.all.ForEach(o => o.SendMessage("Start"));
    }

    static void AddCircle(GameObject o, float radius, bool isTrigger)
    {
        CircleCollider2D circle = o.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = isTrigger;
    }

    // Update on every object, then one physics step
    public static void Frame()
    {
        // Forces added through AddForce during Update are spent in this frame's step.
        GameObject.all.ForEach(o => o.SendMessage("Update"));
        Physics2D.Simulate(Time.deltaTime);
    }

    // holds KEYS for FRAMES frames, from a line "KEYS FRAMES"
    public static void Run(string line)
    {
        // For example "left+space 10" holds left and space for 10 frames; "none" holds no key.
        string[] input = line.Split(' ');
        Input.heldKeys.Clear();
        if (input[0] != "none")
        {
            Input.heldKeys.UnionWith(input[0].Split('+'));
        }
        // A quit ends the run early; frame counts on across lines.
        for (int i = int.Parse(input[1]); i > 0 && !quit; i--, frame++)
        {
            Frame();
        }
    }

    // runs each input line, then prints the state
    public static void Main(string[] args)
    {
        Build(args);
        // Application.Quit sets quit, which stops the current line and the read loop.
        Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            PlayerMove move = player.GetComponent<PlayerMove>();
            GravityEffect gravity = field.GetComponent<GravityEffect>();
            Console.WriteLine($"frame {frame} position {(Vector2)player.transform.position} angle {player.transform.eulerAngles.z:F1} speed {move.velocity.magnitude:F2}"
                + $" landed {move.Landed} com {player.GetComponent<Rigidbody2D>().centerOfMass} bodies {gravity.bodyCount.Count} mainDown {gravity.mainDown}"
                + $" camera {(Vector2)camera.transform.position} size {Camera.main.orthographicSize:F2} tracked {camera.GetComponent<CameraControl>().trackCount.Count}");
        }
    }
}
