using UnityEngine;

/// <summary>
/// Trigger over a hide room: the ghost countdown is frozen while the player is inside with the door
/// shut, and runs otherwise.
/// </summary>
public class TriggerPlayerInRoom : MonoBehaviour
{
    public EvilnessaAI evilnessaAI;
    bool doorOpen;
    bool playerInRoom;

    /// <summary>
    /// Called by the room's door: true once it opens, false once it has closed.
    /// </summary>
    public void Room(bool open)
    {
        doorOpen = open;
        Hide();
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            playerInRoom = true;
            Hide();
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            playerInRoom = false;
            Hide();
        }
    }

    void Hide()
    {
        evilnessaAI.ScrimTimeOff = playerInRoom && !doorOpen;
    }
}
