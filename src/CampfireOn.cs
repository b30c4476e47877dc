/*
 * Lights a campfire once another component sets the lighter flag through SetLighter; until then,
 * interaction only shows a failure message. On success it disables this collider, activates the
 * final collider and the fire object, plays the clip and shows a message. It destroys itself after
 * the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampfireOn : vp_Interactable
{
    public AudioClip campfirePickupSound;
    AudioSource aus;
    public GameObject fireGO;
    bool lighter;
    public GameObject CollFinal;
    Collider coll;

    /// <summary>
    /// Write-only setter. It is the only way the flag becomes true.
    /// </summary>
    public bool SetLighter
    {
        set { lighter = value; }
    }

    private void Awake()
    {
        aus = GetComponent<AudioSource>();
        coll = GetComponent<Collider>();

        aus.clip = campfirePickupSound;
    }

    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
        InteractText = Localization.getLocalizedString("pickupcampfire");
        // Start resets the flag, so a SetLighter(true) made before Start runs is overwritten.
        lighter = false;
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        // Returning false leaves the collider on, so the player can try again once the flag is
        // set.
        if (!lighter)
        {
            vp_LocalPlayer.EventHandler.HUDTextPickupUsed.Send(Localization.getLocalizedString("campfirefail"));
            return false;
        }

        StartCoroutine(Lighter());
        return true;
    }

    IEnumerator Lighter()
    {
        coll.enabled = false;
        CollFinal.SetActive(true);
        fireGO.SetActive(true);
        aus.Play();
        vp_LocalPlayer.EventHandler.HUDTextPickupUsed.Send(Localization.getLocalizedString("bookoncampfire"));
        yield return new WaitForSeconds(campfirePickupSound.length);
        Destroy(gameObject);
    }
}
