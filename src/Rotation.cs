using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float speed;

    public bool y = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second. Without y the object spins about its local Z axis.
        if (y == false)
        {
            transform.Rotate(0, 0, speed * Time.deltaTime);
        }

        if (y == true)
        {
            transform.Rotate(0, speed * Time.deltaTime, 0);
        }
    }
}
