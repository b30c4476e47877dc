/*
 * An interactable pickup: taking it sets the linked campfire's SetLighter and removes the lighter;
 * Start gives it a reach of 2.5 when none is set, plus a localized prompt.
 */
using UnityEngine;

public class LighterGrab : vp_Interactable
{
    public CampfireOn campfire;

    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
        InteractText = Localization.getLocalizedString("pickuplighter");
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (m_Player == null)
            m_Player = player;

        // Taking the lighter is what lets the campfire be lit.
        campfire.SetLighter = true;
        Destroy(gameObject);
        return true;
    }
}
