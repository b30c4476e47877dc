/*
 * Hides the purchase button and saves true with ES2 under a fixed key.
 */
using UnityEngine;

public class AdsOff : MonoBehaviour {
    public GameObject BuyButton;

	public void RemoveAds()
    {
        BuyButton.SetActive(false);
        ES2.Save(true, "sav.e?tag=noads");
    }
}
