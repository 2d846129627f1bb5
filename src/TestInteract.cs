/*
 * Activation only writes a line to the Unity debug log.
 */
using UnityEngine;

public class TestInteract : InteractableScript
{
    public override void Activate(PlayerScript ps)
    {
        Debug.Log("GAGO");
    }
}
