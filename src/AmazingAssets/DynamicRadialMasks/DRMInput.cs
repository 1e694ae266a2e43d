/*
 * Static helpers over the Input System's current keyboard and mouse that report key and
 * left-button presses, releases and held state for this frame, plus the cursor position.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace AmazingAssets.DynamicRadialMasks
{
    public static class DRMInput
    {
        public static bool GetKeyDown(Key key)
        {
            // Down and Up are true only in the frame the change happens; GetKey stays true while
            // held.
            return Keyboard.current[key].wasPressedThisFrame;
        }


        public static bool GetKey(Key key)
        {
            return Keyboard.current[key].isPressed;
        }


        public static bool GetKeyUp(Key key)
        {
            return Keyboard.current[key].wasReleasedThisFrame;
        }



        public static bool GetLeftMouseButtonDown()
        {
            return Mouse.current.leftButton.wasPressedThisFrame;
        }


        public static bool GetLeftMouseButton()
        {
            return Mouse.current.leftButton.isPressed;
        }

        public static Vector3 GetMousePosition()
        {
            // The screen-space Vector2 becomes a Vector3 with z set to 0.
            return Mouse.current.position.ReadValue();
        }
    }
}
