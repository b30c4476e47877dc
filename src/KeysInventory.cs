using UnityEngine;

/// <summary>
/// On the player: counts the keys walked into, which are then removed.
/// </summary>
public class KeysInventory : MonoBehaviour
{
    public int Key;
    public int KeyPashalka;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Key"))
        {
            Key++;
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("KeyPashalka"))
        {
            KeyPashalka++;
            Destroy(other.gameObject);
        }
    }
}
