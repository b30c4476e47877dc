/*
 * Opens a chest once. Interaction disables the chest's collider, plays the assigned animation and,
 * two seconds later, enables the collider referenced as bookGrab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestGrab : vp_Interactable {

    public Animation anim;
    public Collider bookGrab;
    Collider coll;

    void Awake()
    {
        coll = GetComponent<Collider>();
    }

    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
        InteractText = Localization.getLocalizedString("openchest");
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        StartCoroutine(OpenChest());
        return true;
    }

    IEnumerator OpenChest()
    {
        coll.enabled = false;
        anim.Play();
        // The fixed two-second delay does not depend on the animation's actual length.
        yield return new WaitForSeconds(2.0f);
        bookGrab.enabled = true;
    }
}
