/*
 * Activating stores this ingredient's number as the player's pocketed item and shows its sprite in
 * the pocket image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ingredient: InteractableScript
{
    public Image img;
    public Sprite sprite;
    public int ingredient;

    public override void Activate(PlayerScript ps)
    {
        Debug.Log("blyat");
        ps.pocketedItem = ingredient;
        img.sprite = sprite;
        img.enabled = true;
        
    }
}
