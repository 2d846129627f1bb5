using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HouseTests : World
{
    [Fact]
    public void GameManagerKeepsOneInstanceAcrossLoads()
    {
        var manager = Manager();
        Engine.Step(Frame);
        Assert.True(manager.intro.gameObject.activeSelf);
        // Five flags, all false at the start.
        Assert.Equal(new bool[5], manager.isGoodMemory);
        Assert.Equal(new bool[5], manager.isDone);
        Assert.Equal((-5f, 0f, -2f), (manager.lastPosition.x, manager.lastPosition.y, manager.lastPosition.z));

        SceneManager.LoadScene("Main");
        Engine.Step(Frame);
        Assert.Same(manager.gameObject, GameObject.Find("GameManager"));
        // A second manager, as after a reload; it is renamed so that Find would show it if it
        // survived.
        var reloaded = Manager();
        reloaded.gameObject.name = "Reloaded";
        Engine.Step(Frame);
        // The first instance stays and the newcomer is removed.
        Assert.Same(manager, GameManager.instance);
        Assert.Null(GameObject.Find("Reloaded"));
    }

    [Fact]
    public void DrawingHidesAfterFiveSeconds()
    {
        var drawing = new GameObject("Drawing");
        drawing.AddComponent<DrawingScript>();
        // Visible at 4.9 s and hidden by 5.1 s.
        Run(4.9f);
        Assert.True(drawing.activeSelf);
        Run(0.2f);
        Assert.False(drawing.activeSelf);
    }

    [Fact]
    public void HorizontalAxisWalksAndTurnsThePlayer()
    {
        var player = House().transform;
        Engine.Step(Frame);
        var animator = player.GetComponent<Animator>();
        foreach (var (axis, yaw) in new[] { (1f, 90f), (-1f, 270f) })
        {
            var before = player.position;
            Input.SetAxis("Horizontal", axis);
            Engine.Step(Frame);
            // 4 units per second along x; z must not move at all.
            Assert.Equal(before.x + axis * 4 * Frame, player.position.x, 4);
            Assert.Equal(before.y, player.position.y, 4);
            Assert.Equal(before.z, player.position.z);
            // Facing +x means yaw 90, and facing -x means yaw 270.
            Assert.Equal(yaw, player.eulerAngles.y, 3);
            Assert.True(animator.GetBool("Moving"));
        }
        Input.SetAxis("Horizontal", 0);
        Engine.Step(Frame);
        Assert.False(animator.GetBool("Moving"));
    }

    [Fact]
    public void SpaceJumpsOnlyFromTheGround()
    {
        var body = House().GetComponent<Rigidbody>();
        // Half a second to land before jumping.
        Run(0.5f);
        Press("space");
        Assert.Equal(5f, body.velocity.y, 3);
        Run(0.2f);
        float falling = body.velocity.y;
        // In the air the press must not jump, so velocity changes by at most one fixed step of
        // gravity.
        Press("space");
        Assert.InRange(body.velocity.y, falling - 9.81f * Time.fixedDeltaTime, falling);
    }

    [Fact]
    public void EUsesAnInteractableOnlyInsideItsTrigger()
    {
        var player = House().transform;
        Box("Test", new Vector3(-10, 1, -2), new Vector3(2, 3, 2), true).AddComponent<TestInteract>();
        Engine.Step(Frame);
        Assert.DoesNotContain("GAGO", Log(() => Interact()));
        player.position = new Vector3(-10, 0, -2);
        Assert.Contains("GAGO", Log(() => Interact()));
        Input.PressKey("e");
        Assert.Contains("GAGO", Log(() => { Engine.Step(0); Run(Frame); }));
    }

    [Fact]
    public void EachMemoryDoorLoadsItsSceneOnceAndTheHouseRemembers()
    {
        // Index 0 is unused; doors 1 to 4 stand at x = 5 * memory + 0.5, for example 10.5 for door
        // 2.
        var scenes = new[] { "", "KitchenNightmares", "KidsBedroom", "Bubble", "FamilyPhoto" };
        var player = House().transform;
        Engine.Step(Frame);
        for (int memory = 1; memory <= 4; memory++)
        {
            var entrance = new Vector3(5 * memory + 0.5f, 0, -2);
            player.position = entrance;
            Interact();
            var manager = GameManager.instance;
            Assert.Equal(scenes[memory], SceneManager.GetActiveScene().name);
            Assert.True(manager.isDone[memory] && manager.isMemory);
            Assert.Equal(entrance.x, manager.lastPosition.x);

            // Cleared as if the memory had ended, before going back to Main.
            manager.isMemory = false;
            SceneManager.LoadScene("Main");
            Engine.Step(Frame);
            player = House().transform;
            Engine.Step(Frame);
            Assert.Equal(entrance.x, player.position.x);
            for (int door = 1; door <= 4; door++)
                Assert.Equal(door > memory, GameObject.Find("Memory" + door).GetComponent<Animator>().enabled);
        }
        // Door 1 again after all four gives no load, and lastPosition stays at door 4's 20.5.
        player.position = new Vector3(5.5f, 0, -2);
        Interact();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(20.5f, GameManager.instance.lastPosition.x);
    }

    [Fact]
    public void StairsMoveThePlayerUpAndStayUsed()
    {
        var player = House().transform;
        Engine.Step(Frame);
        player.position = new Vector3(30, 0, -2);
        Interact();
        // The stairs put the player at (50.7, about 11.8) facing yaw 270.
        Assert.Equal((50.7f, 0f), (player.position.x, player.position.z));
        Assert.Equal(11.8f, player.position.y, 1);
        Assert.Equal(270f, player.eulerAngles.y, 3);
        // The stairs lose their Animator and, as the reload shows, stay without it.
        Assert.Null(GameObject.Find("Stairs").GetComponent<Animator>());

        SceneManager.LoadScene("Main");
        Engine.Step(Frame);
        House();
        Engine.Step(Frame);
        Assert.Null(GameObject.Find("Stairs").GetComponent<Animator>());
    }
}
