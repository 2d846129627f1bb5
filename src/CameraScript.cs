/*
 * When the player activates this object, it sets isGoodMemory slot 3, clears isMemory and loads
 * Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraScript : InteractableScript
{
    public override void Activate(PlayerScript ps)
    {
        GameManager.instance.isMemory = false;
	    GameManager.instance.isGoodMemory[3] = true;
	    SceneManager.LoadScene("Main");
    }
}
