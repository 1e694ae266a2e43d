/*
 * Holds a projectile prefab reference and has no behaviour of its own.
 */
using UnityEngine;

public class ArtilleryHandler : MonoBehaviour
{
    public Projectile projPf;
}
