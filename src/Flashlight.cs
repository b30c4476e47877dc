/*
 * Toggles the assigned light on and off with each call.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Flashlight : MonoBehaviour
{
    public Light flashlight;

    public void FlashlightTurn()
    {
        flashlight.enabled = !flashlight.enabled;
    }
}
