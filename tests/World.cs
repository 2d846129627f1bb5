/*
 * Base for the tests: it resets the shared Engine and the GameManager singleton, steps time in
 * frames of 1/60 second, and builds the objects that scenes contain (trigger and solid boxes,
 * hidden pictures, the manager, the player and the Main house). Test parallelization is turned off
 * because the engine, the singleton, Input and Console are static state shared by all tests.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scenes' objects as the scenes hold them and steps their frames; each test starts from an empty world.</summary>
public abstract class World
{
    protected const float Frame = 1 / 60f;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from Empty.
    /// </summary>
    protected World() => Empty();

    protected static void Empty()
    {
        Engine.Reset();
        // Clears the static singleton so a manager from an earlier test does not remain.
        GameManager.instance = null;
    }

    protected static void Run(float seconds)
    {
        // The frame count is rounded: Run(1) makes 60 steps, Run(0.9f) makes 54 and Run(2 * Frame)
        // makes 2.
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
    }

    protected static void Press(string key)
    {
        Input.PressKey(key);
        Engine.Step(Frame);
    }

    /// <summary>Presses "e" and runs until a physics step has come, in which the player uses what it stands in.</summary>
    protected static void Interact()
    {
        Press("e");
        Run(2 * Frame);
    }

    protected static void RunUntil(Func<bool> done)
    {
        for (int i = 0; !done(); i++)
        {
            // The loop is capped at 6000 frames, or 100 seconds, so a condition that never comes
            // true fails the test instead of hanging it.
            Assert.True(i < 6000, "it never happened");
            Engine.Step(Frame);
        }
    }

    protected static void AssertLoadsMainAfter(float seconds)
    {
        // Main must not have loaded by 0.1 s before the given time but must have loaded by 0.1 s
        // after it; for 5 seconds that is 294 steps, then 12 more.
        Run(seconds - 0.1f);
        Assert.NotEqual("Main", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    protected static string Log(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Output is redirected while the action runs, and the finally block restores it even when
        // the action throws.
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = false)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        var collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }

    protected static Image Picture(string name, bool shown = false)
    {
        var picture = new GameObject(name);
        // Pictures start inactive by default, so tests can wait for a drawing's activeSelf to turn
        // true.
        picture.SetActive(shown);
        return picture.AddComponent<Image>();
    }

    protected static GameManager Manager()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.intro = Picture("Intro");
        // The manager's intro image carries a DrawingScript.
        manager.intro.gameObject.AddComponent<DrawingScript>();
        return manager;
    }

    /// <summary>The player's box reaches 0.2 below its position, so its ray of 1 - 0.7 finds the ground.</summary>
    protected static PlayerScript Player(Vector3 position)
    {
        var player = Box("Player", position, new Vector3(1, 2, 1));
        player.GetComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
        // The "Player" tag is set, alongside the Rigidbody and Animator the PlayerScript uses.
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        var script = player.AddComponent<PlayerScript>();
        script.moveSpeed = 4;
        script.jumpPower = 5;
        return script;
    }

    /// <summary>Scene Main: the manager, a floor, the stairs, the four memory doors and the player.</summary>
    protected static PlayerScript House()
    {
        Manager();
        // The floor is 2 thick and centred at -1.2, so its top at -0.2 meets the player's box
        // bottom when the player stands at y = 0.
        Box("Floor", new Vector3(0, -1.2f, 0), new Vector3(200, 2, 20));
        var stairs = Box("Stairs", new Vector3(30, 1, -2), new Vector3(2, 3, 2), true);
        stairs.AddComponent<Animator>();
        stairs.AddComponent<StairsScript>();
        for (int memory = 1; memory <= 4; memory++)
        {
            // The doors for memories 1 to 4 stand at x = 5, 10, 15 and 20, with the stairs at 30,
            // all on the player's z of -2.
            var door = Box("Memory" + memory, new Vector3(5 * memory, 1, -2), new Vector3(2, 3, 2), true);
            door.AddComponent<Animator>();
            door.AddComponent<MemoryScript>().memory = memory;
        }
        return Player(new Vector3(-5, 0, -2));
    }
}
