/*
 * Base for objects the player triggers by pressing the interact key.
 */
using UnityEngine;

public abstract class InteractableScript : MonoBehaviour
{

    public abstract void Activate(PlayerScript ps);
}
