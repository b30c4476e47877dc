/*
 * Handles picking up the book. On interaction the book hides itself, enables the axe's collider
 * and plays its clip. After the clip plus one second it sends a 20-second dialog time and a
 * localized message, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BookGrab : vp_Interactable
{
    public AudioClip bookPickupSound;
    public Collider axeCollider;
    AudioSource aus;
    Collider coll;
    Renderer rend;
    private void Awake()
    {
        aus = GetComponent<AudioSource>();
        coll = GetComponent<Collider>();
        rend = GetComponent<Renderer>();

        aus.clip = bookPickupSound;
    }

    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
        InteractText = Localization.getLocalizedString("pickupbook");
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        StartCoroutine(Book());
        return true;
    }

    IEnumerator Book()
    {
        coll.enabled = false;
        rend.enabled = false;
        axeCollider.enabled = true;
        aus.Play();
        // The wait is the clip length plus one second; a 1.5 s clip gives 2.5 s, so the dialog
        // follows the sound.
        yield return new WaitForSeconds(bookPickupSound.length + 1.0f);
        vp_LocalPlayer.EventHandler.TimeDialog.Send(20.0f);
        vp_LocalPlayer.EventHandler.HUDTextPickupUsed.Send(Localization.getLocalizedString("dialoggrabbook"));
        Destroy(gameObject);
    }
}
