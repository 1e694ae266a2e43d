/*
 * Empty component; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseEdgePanner : MonoBehaviour
{
}
