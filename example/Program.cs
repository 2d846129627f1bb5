// The start: does the engine's part for scene Main on the stand-in. It builds the scene's objects,
// steps frames of 1/60 s, presses keys and prints what changes; the scripts do the rest.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;

const float Frame = 1 / 60f;
int frames = 0;

void Step()
{
    Engine.Step(Frame);
    frames++;
}

GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
{
    var box = new GameObject(name);
    box.transform.position = position;
    var collider = box.AddComponent<BoxCollider>();
    (collider.size, collider.isTrigger) = (size, trigger);
    return box;
}

SceneManager.LoadScene("Main");
Engine.Step(0);
var manager = new GameObject("GameManager").AddComponent<GameManager>();
var intro = new GameObject("Intro");
intro.SetActive(false);
manager.intro = intro.AddComponent<Image>();
intro.AddComponent<DrawingScript>();
Box("Floor", new Vector3(0, -1.2f, 0), new Vector3(40, 2, 10), false);
var stairs = Box("Stairs", new Vector3(-12, 1, -2), new Vector3(2, 3, 2), true);
stairs.AddComponent<Animator>();
stairs.AddComponent<StairsScript>();
var door = Box("Memory1", new Vector3(3, 1, -2), new Vector3(2, 3, 2), true);
door.AddComponent<Animator>();
door.AddComponent<MemoryScript>().memory = 1;
// The box reaches 0.2 below the player's position, so its jump ray (half height - 0.7) finds the floor.
var player = Box("Player", Vector3.zero, new Vector3(1, 2, 1), false);
player.GetComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
player.AddComponent<Rigidbody>();
player.AddComponent<Animator>();
var script = player.AddComponent<PlayerScript>();
(script.moveSpeed, script.jumpPower) = (4, 5);

Step();
WriteLine($"Scene {SceneManager.GetActiveScene().name}: intro shown {intro.activeSelf}, player at {player.transform.position}");
while (intro.activeSelf) Step();
WriteLine($"{frames * Frame:F2} s: intro hidden");
Input.SetAxis("Horizontal", 1);
while (player.transform.position.x < door.transform.position.x)
{
    Step();
    if (frames % 30 == 0) WriteLine($"{frames * Frame:F2} s: player at {player.transform.position}, facing {player.transform.eulerAngles.y:F0}");
}
Input.SetAxis("Horizontal", 0);
Input.PressKey("e");
// The player uses the door at the next physics step, which may come a frame later.
for (int i = 0; i < 3; i++) Step();
WriteLine($"{frames * Frame:F2} s: \"e\" at memory 1 loads scene {SceneManager.GetActiveScene().name}; " +
    $"memory done {manager.isDone[1]}, position saved {manager.lastPosition}");
