/*
 * Spins its transform about the local Y axis at movementSpeed degrees per second while rotating is
 * set, or parks it at a fixed default angle.
 */
using UnityEngine;

public class BeamRotator : MonoBehaviour
{

    public float movementSpeed;
    public Direction direction = Direction.clockwise;
    private bool rotating;

    private void Start()
    {
        BeginRotating();

        // dir is fixed once here (−1 for counter, which is enum value 0). ReverseDirection instead
        // flips movementSpeed's sign and swaps the direction field, so both reversals multiply
        // together: speed 30 with counter turns at −30 degrees per second.
        if ((int)direction == 0) dir = -1;
    }

    int dir = 1;

    Vector3 defaultAngle = new Vector3(0, 10, 0);

    // Update is called once per frame
    void Update()
    {
        if (rotating) base.transform.localEulerAngles = new Vector3(0, base.transform.localEulerAngles.y + movementSpeed * Time.deltaTime * dir, 0);
    }

    public void HoldDefaultPosition()
    {
        base.transform.localEulerAngles = defaultAngle;
        rotating = false;
    }

    public void BeginRotating()
    {
        rotating = true;
    }

    public void ReverseDirection()
    {
        movementSpeed *= -1;
        switch (direction)
        {
            case Direction.counter: 
                direction = Direction.clockwise;
                break;
            case Direction.clockwise:
                direction = Direction.counter;
                break;
        }
    }

    public enum Direction { counter, clockwise };
}
