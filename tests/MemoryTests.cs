/*
 * Tests for the memory scenes, each built from World's helpers: the kitchen, the lava, the bubble
 * ride, the bubble win trigger and the camera. Every test marks the GameManager as in a memory,
 * steps the engine, and checks what the scene's scripts do to shared state. When a memory ends,
 * isMemory must be false, the memory's slot in isGoodMemory (0 to 3) must hold the outcome, a good
 * or bad drawing must show where the scene has one, and scene "Main" must load at the expected
 * time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MemoryTests : World
{
    /// <summary>
    /// Sets isMemory so each test can check that ending the memory clears it.
    /// </summary>
    static GameManager InMemory()
    {
        var manager = Manager();
        manager.isMemory = true;
        return manager;
    }

    /// <summary>
    /// The kitchen has no floor, so gravity is off to keep the player where Use puts it; x = -20
    /// keeps it clear of Mom at 0 and the ingredients from 10 to 60.
    /// </summary>
    static PlayerScript FloatingPlayer()
    {
        var player = Player(new Vector3(-20, 0, 0));
        player.GetComponent<Rigidbody>().useGravity = false;
        return player;
    }

    /// <summary>
    /// Moves the player onto the target's trigger and then presses "e"; the targets sit 10 apart,
    /// so only one trigger is touched at a time.
    /// </summary>
    static void Use(PlayerScript player, Component at)
    {
        player.transform.position = at.transform.position;
        Interact();
    }

    /// <summary>The kitchen: six ingredients, their pocket image, and Mom.</summary>
    static (MomScript, Ingredient[]) Kitchen(float maxTime)
    {
        // Ingredient numbers run 1 to 6, so the sprite for dish n is sprites[n - 1].
        var sprites = Enumerable.Range(1, 6).Select(i => new Sprite { name = "Dish" + i }).ToArray();
        var pocket = Picture("Pocket", true);
        pocket.enabled = false;
        var ingredients = sprites.Select((sprite, i) =>
        {
            // Ingredient i sits at x = 10 * i + 10, giving positions 10, 20, ..., 60.
            var ingredient = Box("Ingredient", new Vector3(10 * i + 10, 0, 0), new Vector3(2, 3, 2), true).AddComponent<Ingredient>();
            (ingredient.img, ingredient.sprite, ingredient.ingredient) = (pocket, sprite, i + 1);
            return ingredient;
        }).ToArray();
        var mom = Box("Mom", Vector3.zero, new Vector3(2, 3, 2), true).AddComponent<MomScript>();
        (mom.txtScore, mom.txtTime) = (new GameObject("Score").AddComponent<Text>(), new GameObject("Time").AddComponent<Text>());
        (mom.imgPocket, mom.sprites, mom.maxTime) = (pocket, sprites, maxTime);
        // Six order slots start hidden; Mom shows the first few as the order requires.
        mom.imgSeq = Enumerable.Range(0, 6).Select(i => Picture("Order", true)).ToArray();
        foreach (var image in mom.imgSeq) image.enabled = false;
        (mom.goodD, mom.badD) = (Picture("Good"), Picture("Bad"));
        return (mom, ingredients);
    }

    /// <summary>
    /// Slots below length must be shown with the sprite of their 1-based dish number, and all later
    /// slots must be hidden.
    /// </summary>
    static void AssertOrderShown(MomScript mom, int length)
    {
        Assert.Equal(length, mom.dishSequence.Length);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(i < length, mom.imgSeq[i].enabled);
            if (i < length) Assert.Same(mom.sprites[mom.dishSequence[i] - 1], mom.imgSeq[i].sprite);
        }
    }

    [Fact]
    public void KitchenOrdersScoreAndAGoodScoreEndsWell()
    {
        var manager = InMemory();
        var player = FloatingPlayer();
        var (mom, ingredients) = Kitchen(60);
        // One frame of 1/60 s leaves 59.98 seconds on the clock, and the first order has three
        // dishes.
        Engine.Step(Frame);
        Assert.StartsWith("Time: 59.9", mom.txtTime.text);
        AssertOrderShown(mom, 3);

        int first = mom.dishSequence[0];
        // first % 6 always points at a different ingredient (dish 6 gives index 0, dish 2 gives
        // index 2), so taking the right one next must replace the wrong one in the pocket.
        Use(player, ingredients[first % 6]);
        Use(player, ingredients[first - 1]);
        Assert.Equal(first, player.pocketedItem);
        Assert.Same(mom.sprites[first - 1], mom.imgPocket.sprite);
        Assert.True(mom.imgPocket.enabled);
        Use(player, mom);
        Assert.Equal("Score: 10", mom.txtScore.text);
        Assert.False(mom.imgSeq[0].enabled);
        Assert.Null(mom.imgSeq[0].sprite);
        Assert.Equal(0, player.pocketedItem);
        Assert.False(mom.imgPocket.enabled);
        Assert.Null(mom.imgPocket.sprite);

        Use(player, mom);
        Assert.Equal("Score: 0", mom.txtScore.text);
        Use(player, ingredients[mom.dishSequence[1] % 6]);
        Use(player, mom);
        Assert.Equal("Score: -10", mom.txtScore.text);
        Assert.Equal(0, player.pocketedItem);

        // Dish 0 of the first order was already served, so this run resumes at index 1.
        int score = -10, index = 1;
        foreach (int length in new[] { 3, 4, 5, 6, 6 })
        {
            for (; index < length; index++)
            {
                Use(player, ingredients[mom.dishSequence[index] - 1]);
                Use(player, mom);
            }
            // Finishing an order adds 10 per dish plus 50; only two dishes of the first order are
            // scored here. Traced: -10 + 70 = 60, then +90 = 150, +100 = 250, +110 = 360, +110 =
            // 470. Each new order is one dish longer, up to six.
            score += 10 * (length - (length == 3 ? 1 : 0)) + 50;
            index = 0;
            Assert.Equal("Score: " + score, mom.txtScore.text);
            AssertOrderShown(mom, System.Math.Min(length + 1, 6));
        }

        // With a score of 470, the good drawing must appear; that sets slot 0, ends the memory and
        // loads Main five seconds later.
        RunUntil(() => mom.goodD.gameObject.activeSelf);
        Assert.True(manager.isGoodMemory[0]);
        Assert.False(manager.isMemory || mom.badD.gameObject.activeSelf);
        AssertLoadsMainAfter(5);
    }

    [Fact]
    public void KitchenTimeOutWithALowScoreEndsBadly()
    {
        var manager = InMemory();
        // Slot 0 starts true, so the bad ending is shown to clear it.
        manager.isGoodMemory[0] = true;
        var (mom, _) = Kitchen(1);
        // With a maxTime of 1, nothing has ended after 0.9 seconds.
        Run(0.9f);
        Assert.False(mom.badD.gameObject.activeSelf);
        RunUntil(() => mom.badD.gameObject.activeSelf);
        Assert.False(manager.isGoodMemory[0] || manager.isMemory || mom.goodD.gameObject.activeSelf);
        AssertLoadsMainAfter(5);
    }

    [Fact]
    public void LavaWinsOrLosesOnTouch()
    {
        foreach (bool win in new[] { true, false })
        {
            // The constructor empties the world only once, so each pass of the loop empties it
            // again.
            Empty();
            var manager = InMemory();
            // The slot is preset to the opposite value, which proves the script writes it.
            manager.isGoodMemory[1] = !win;
            var drawing = Picture("Drawing");
            var lava = Box("Lava", Vector3.zero, new Vector3(4, 1, 4));
            if (win) lava.AddComponent<LavaWinScript>().goodD = drawing;
            else lava.AddComponent<LavaLoseScript>().badD = drawing;
            var body = Box("Body", new Vector3(0, 3, 0), new Vector3(1, 1, 1));
            body.AddComponent<Rigidbody>();
            RunUntil(() => drawing.gameObject.activeSelf);
            Assert.Equal(win, manager.isGoodMemory[1]);
            Assert.False(manager.isMemory);
            Assert.Equal(1f, body.transform.position.y, 3);
            AssertLoadsMainAfter(5);
        }
    }

    [Fact]
    public void BubbleRideRisesSteersAndEndsAfterAHit()
    {
        foreach (bool ride in new[] { true, false })
        {
            Empty();
            var manager = InMemory();
            // When ride is true, a "Bubbleride" object exists and must end inactive; without it
            // the ride must still end.
            var bubble = ride ? new GameObject("Bubbleride") : null;
            // The ceiling's underside is at y = 2.5, so the 1-high player hits it when its centre
            // reaches y = 2.
            Box("Ceiling", new Vector3(0, 3, 0), new Vector3(20, 1, 20));
            var player = Box("Player", Vector3.zero, new Vector3(1, 1, 1));
            var body = player.AddComponent<Rigidbody>();
            body.useGravity = false;
            var script = player.AddComponent<PlayerBubbleScript>();
            (script.horizontalSpeed, script.verticalSpeed, script.deathTime) = (2, 1, 1);
            Input.SetAxis("Horizontal", 1);
            // After one second at speeds 2 and 1, the player is at x = 2 and y = 1.
            Run(1);
            Assert.Equal(2f, player.transform.position.x, 3);
            Assert.Equal(1f, player.transform.position.y, 3);
            // Gravity turning back on marks that the hit has been registered.
            RunUntil(() => body.useGravity);
            Assert.Equal(2f, player.transform.position.y, 1);
            Assert.False(bubble?.activeSelf ?? false);
            // The slot is set true first, so the ending after deathTime is shown to reset it to
            // false.
            manager.isGoodMemory[2] = true;
            AssertLoadsMainAfter(1);
            Assert.False(manager.isGoodMemory[2]);
            Assert.False(manager.isMemory);
        }
    }

    [Fact]
    public void BubbleWinTriggerEndsTheMemory()
    {
        var manager = InMemory();
        Box("Win", new Vector3(0, 2, 0), new Vector3(2, 1, 2), true).AddComponent<BubbleWinScript>();
        var player = Box("Player", Vector3.zero, new Vector3(1, 1, 1));
        player.AddComponent<Rigidbody>().useGravity = false;
        // On the first frame the player, at y = 0, is below the trigger that spans y 1.5 to 2.5;
        // moving it up then sets slot 2 and loads Main within that frame.
        Engine.Step(Frame);
        player.transform.position = new Vector3(0, 1, 0);
        Engine.Step(Frame);
        Assert.True(manager.isGoodMemory[2]);
        Assert.False(manager.isMemory);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CameraEndsThePhotoMemory()
    {
        var manager = InMemory();
        var player = FloatingPlayer();
        var camera = Box("Camera", Vector3.zero, new Vector3(2, 3, 2), true).AddComponent<CameraScript>();
        Engine.Step(Frame);
        Use(player, camera);
        // Using the camera sets slot 3, ends the memory and loads Main immediately.
        Assert.True(manager.isGoodMemory[3]);
        Assert.False(manager.isMemory);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
