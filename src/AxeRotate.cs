using UnityEngine;

public class AxeRotate : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        // One degree about local X per frame, so the spin speed follows the frame rate.
        transform.Rotate(1, 0, 0);
	}
}
