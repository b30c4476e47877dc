/*
 * Acts as a one-time trigger. The first time the player enters, it hides the attack button,
 * enables the lighter and campfire colliders and removes the item type from the inventory. Two
 * seconds later it shows a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorMainEndWeaponOff : MonoBehaviour {
    public vp_ItemType type;
    public GameObject buttonAttack;
    public Collider colliderLighter;
    public Collider colliderCampfire;
    bool act;

    IEnumerator OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            // The act flag makes the sequence run once; later entries by the player do nothing.
            if (!act)
            {
                act = true;
                buttonAttack.SetActive(false);
                colliderLighter.enabled = true;
                colliderCampfire.enabled = true;
                vp_LocalPlayer.Inventory.TryRemoveItem(type, 0);
                yield return new WaitForSeconds(2.0f);
                vp_LocalPlayer.EventHandler.HUDTextPickupUsed.Send(Localization.getLocalizedString("ulicadialog"));
            }
        }
    }
}
