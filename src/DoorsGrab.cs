/*
 * Serves as the interaction point for a parent Doors. It checks in order for enough keys, the door
 * not being locked, KeyPashalka when uselockedPashalka is set, and the door not opening. The first
 * failed check calls the matching Doors feedback and returns false; passing all of them calls
 * TryGiveTo(true).
 */
using UnityEngine;

public class DoorsGrab : vp_Interactable
{
    Doors door;
    KeysInventory keysInventory;
    private void Awake()
    {
        keysInventory = FindObjectOfType<KeysInventory>();
        // The door is searched for from this object upward; if none is found, interaction returns
        // false.
        door = transform.GetComponentInParent<Doors>();
    }
    protected override void Start()
    {
        base.Start();

        if (InteractDistance == 0) { InteractDistance = 2.5f; }
    }

    public override bool TryInteract(vp_PlayerEventHandler player)
    {
        if (door == null)
            return false;

        if (m_Player == null)
            m_Player = player;

        // With needKeysToOpen 2 and Key 1, NeedKeys is called; with 0 required, any key count
        // passes.
        if (keysInventory.Key < door.needKeysToOpen)
        {
            door.NeedKeys();
            return false;
        }
        else
        {
            if (door.locked)
            {
                door.Locked();
                return false;
            }
            else
            {
                // A door using uselockedPashalka stays locked while KeyPashalka is zero.
                if (keysInventory.KeyPashalka == 0 && door.uselockedPashalka)
                {
                    door.Locked();
                    return false;
                }
                else
                {
                    // While the animation runs, the door reports failure and nothing toggles.
                    if (door.Opening)
                    {
                        door.TryGiveTo(false);
                        return false;
                    }
                    else
                    {
                        door.TryGiveTo(true);
                        return true;
                    }
                }
            }
        }
    }
}
