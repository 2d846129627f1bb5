/*
 * Entry point for each memory scene: the first activation marks its isDone slot, saves the
 * player's position for the return trip, sets isMemory and loads the scene chosen by the memory
 * number. An already finished memory cannot be entered again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MemoryScript : InteractableScript
{
    public int memory;

    public void Start()
    {
        // For a finished memory the Animator is toggled from whatever state the scene set.
        if(GameManager.instance.isDone[memory]) {
            gameObject.GetComponent<Animator>().enabled = !gameObject.GetComponent<Animator>().enabled;
        }
    }
    public override void Activate(PlayerScript ps)
    {   
        if (!GameManager.instance.isDone[memory])
        {
            GameManager.instance.isDone[memory] = true;
            GameManager.instance.lastPosition = ps.gameObject.transform.position;
            GameManager.instance.isMemory = true;

            switch (memory)
            {
                case 1:

                    SceneManager.LoadScene("KitchenNightmares");
                    break;
                case 2:
                    SceneManager.LoadScene("KidsBedroom");
                    break;
                case 3:
                    SceneManager.LoadScene("Bubble");
                    break;
                case 4:
                    SceneManager.LoadScene("FamilyPhoto");
                    break;
            }
        }
    }
}
