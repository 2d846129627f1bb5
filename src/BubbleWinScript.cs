/*
 * Entering this trigger sets isGoodMemory slot 2, clears isMemory and reloads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BubbleWinScript : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        GameManager.instance.isMemory = false;
	    GameManager.instance.isGoodMemory[2] = true;
	    SceneManager.LoadScene("Main");
    }
}
