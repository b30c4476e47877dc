using UnityEngine;

public class CamRotat : MonoBehaviour
{
    public Transform TargetPos;
    /// <summary>
    /// Degrees per second; 7.5 gives one full orbit every 48 seconds.
    /// </summary>
    public float Speed = 7.5f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Orbits the target about the world up axis at Speed degrees per second, independent of
        // frame rate.
        transform.RotateAround(TargetPos.position, Vector3.up, Speed * Time.deltaTime);
    }
}
