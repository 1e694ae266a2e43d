/*
 * Finds the first AddDivineModsTimed among the tower's UpgradeHandler modifiers and overwrites its
 * duration, interval, all-spirits flag and effect. The speed modifier is also replaced when newMod
 * is set. If no such modifier is present, it logs an error and changes nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Divine/Edit Mod on Enemy Death")]
public class EditLightningMod : TowerModifier
{
    public float setDurationTo;
    public float setIntervalTo;
    public bool applyToAll;
    public AttackSpeedModifier newMod = null;
    public VFX newVfx;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        AddDivineModsTimed timedBuffMod = null;
        UpgradeHandler handler = mono.GetComponent<UpgradeHandler>();
        for (int i = 0; i < handler.towerModifiers.Count; i++)
        {
            AddDivineModsTimed mod = handler.towerModifiers[i] as AddDivineModsTimed;
            if (mod != null)
            {
                timedBuffMod = mod;
                break;
            }
        }
        if (timedBuffMod == null)
        {
            Debug.LogError("Divine Lightning modifier not found!");
            return;
        }
        timedBuffMod.buffDuration = setDurationTo;
        timedBuffMod.buffInterval = setIntervalTo;
        timedBuffMod.applyToAllSpirits = applyToAll;
        timedBuffMod.effectVfx = newVfx;
        if (newMod != null)
        {
            // Assigns an instantiated copy, so the asset referenced by newMod itself is not what
            // the timed modifier holds.
            timedBuffMod.baseSpeedMod = Instantiate(newMod);
        }
    }
}
