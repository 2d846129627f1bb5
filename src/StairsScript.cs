/*
 * Activating moves the player to a fixed point facing 270 degrees, removes the stairs' Animator
 * and clears GameManager.stairs, so Start also removes the Animator after later scene loads.
 */
using UnityEngine;

public class StairsScript : InteractableScript
{
    // Start is called before the first frame update
    public void Start()
    {
        if(!GameManager.instance.stairs) {
            Destroy(gameObject.GetComponent<Animator>());
        }
    }

    public override void Activate(PlayerScript ps)
    {   
        
        Destroy(gameObject.GetComponent<Animator>());
        ps.getMC().transform.eulerAngles = new Vector3(0,270,0);
        ps.getMC().transform.position = new Vector3(50.7f, 11.8f, 0);
        GameManager.instance.stairs = false;
    }
}
