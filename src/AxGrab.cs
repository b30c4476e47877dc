/*
 * Handles picking up the axe. On interaction the object vanishes, the attack button turns on, the
 * pickup clip plays, the item type goes into the inventory and the main door is swapped for its
 * end variant. After the clip's length the end trigger activates, and one second later a localized
 * message is shown and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AxGrab : vp_Interactable
{
    public AudioClip axPickupSound;
    AudioSource aus;
    Collider coll;
    Renderer rend;
    public vp_ItemType type;
    public GameObject mainDoor;
    public GameObject mainDoorEND;
    public GameObject triggerEnd;
    public GameObject buttonAttack;
    private void Awake()
    {
        aus = GetComponent<AudioSource>();
        coll = GetComponent<Collider>();
        rend = GetComponent<Renderer>();

        aus.clip = axPickupSound;
    }

    protected override void Start()
    {
        base.Start();

        // An inspector value of zero falls back to 2.5 units.
        if (InteractDistance == 0) { InteractDistance = 2.5f; }
        InteractText = Localization.getLocalizedString("pickupax");
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        StartCoroutine(Ax());
        return true;
    }

    IEnumerator Ax()
    {
        // Disabling the collider and renderer makes the axe vanish at once. The object itself is
        // destroyed only after both waits, so the coroutine can keep running.
        coll.enabled = false;
        rend.enabled = false;
        buttonAttack.SetActive(true);
        aus.Play();
        vp_LocalPlayer.Inventory.TryGiveItem(type, 0);
        mainDoor.SetActive(false);
        mainDoorEND.SetActive(true);
        yield return new WaitForSeconds(axPickupSound.length);
        triggerEnd.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        vp_LocalPlayer.EventHandler.HUDTextPickupUsed.Send(Localization.getLocalizedString("axused"));
        Destroy(gameObject);
    }
}
