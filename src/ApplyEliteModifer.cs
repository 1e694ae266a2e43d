/*
 * Wraps a randomly chosen elite modifier as an enemy event mod and passes it to EliteScaler as
 * either a permanent or a temporary mod. ModIsValid does the choosing and the stage scaling, so it
 * has to run before ModDesc or ApplyEnemyMod read selectedMod.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Elite Mod", menuName = "Event Mods/Enemy/Apply ELITE Mod")]
public class ApplyEliteModifer : EnemyEventMod
{
    public List<EliteModifier> possibleEliteMods;

    EliteModifier selectedMod;

    public bool isPermanent = true;

    public override string ModDesc
    {
        get
        {
            if(isPermanent)
            {
                return selectedMod.ModDesc;
            }
            else
            {
                return selectedMod.ModDescTemp;
            }
        }
    }

    public override void ApplyEnemyMod()
    {
        if(isPermanent)
        {
            EliteScaler.I.AddNewMod(selectedMod);
        }
        else
        {
            EliteScaler.I.AddTempMod(selectedMod);
        }
    }

    /// <summary>
    /// Permanent mods stay in EliteScaler. A temporary one is dropped by clearing the whole
    /// temporary list, which removes every temporary mod held there.
    /// </summary>
    public override void ClearEnemyMod()
    {
        if(isPermanent)
        {
            return;
        }
        EliteScaler.I.eliteModsTemp.Clear();
    }

    public override bool ModIsValid()
    {
        // Random.Range with ints excludes its maximum, so every index of the list can be picked.
        selectedMod = possibleEliteMods[Random.Range(0, possibleEliteMods.Count)];

        if(selectedMod is IScaledEliteMod possible)
        {
            possible.ScaleModToStage();
        }

        return true;
    }
}
