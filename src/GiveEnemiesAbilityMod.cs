/*
 * Adds one randomly chosen ability to the shared event ability collection on EnemyStatSetter while
 * the mod is active, and removes it on clear.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Event Mods/Enemy/Give All Enemies an Ability")]
public class GiveEnemiesAbilityMod : EnemyEventMod
{
    public EnemyAbility selectedAbility;
    public List<EnemyAbility> validAbilities;

    public override string ModDesc
    {
        get
        {
            return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ABILITY"), selectedAbility.AbilityDesc);
        }
    }

    public override void ApplyEnemyMod()
    {
        EnemyStatSetter.I.eventAbilities.Add(selectedAbility);
    }

    public override void ClearEnemyMod()
    {
        EnemyStatSetter.I.eventAbilities.Remove(selectedAbility);
    }

    /// <summary>
    /// Picks evenly among validAbilities and always reports valid; selectedAbility must stay the
    /// same between apply and clear so that Remove gets the entry Add put in.
    /// </summary>
    public override bool ModIsValid()
    {
        selectedAbility = validAbilities[Random.Range(0, validAbilities.Count)];
        return true;
    }
}
