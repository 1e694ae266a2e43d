/*
 * Holds a single effectiveness value and returns it unchanged when asked.
 */
using UnityEngine;

public class CurseEffectivenessHandler : MonoBehaviour
{
    public float effectiveness;

    public float GetEffectiveness()
    {
        return effectiveness;
    }
}
