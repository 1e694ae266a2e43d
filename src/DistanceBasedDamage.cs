/*
 * Restricted damage modifier that grants damage in whole steps of distance between the tower and
 * the target.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Restricted/Distance Based Damage")]
public class DistanceBasedDamage : DamageModifier, IRestrictedInt, IInitializedMod
{
    public float distPerUnit = 8.66f;
    public int damagePerUnit;
    /// <summary>
    /// Default zero until InitializeMod runs, so InitializeMod must precede any EvaluateEnemy call.
    /// </summary>
    Vector3 myPos;


    public int EvaluateEnemy(Enemy e)
    {
        float distance = Vector3.Distance(e.transform.position, myPos);
        // Example: distance 20 with distPerUnit 8.66 floors to 2 steps, giving 2 * damagePerUnit;
        // anything closer than one step gives 0.
        return damagePerUnit * Mathf.FloorToInt(distance / distPerUnit);
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myPos = parentUpgradeHandler.transform.position;
    }
}
