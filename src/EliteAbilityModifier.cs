/*
 * Elite modifier that draws one ability at random from potentialAbilities and adds it to each
 * elite it scales; both descriptions append that ability's text to a localized prefix.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName ="New ELITE Modifier", menuName = "ELITE Modifiers/Apply an ELITE Ability")]
public class EliteAbilityModifier : EliteModifier, IScaledEliteMod
{
    public override string ModDesc
    {
        get => LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITEABILITY.PERMANENT") + selectedAbility.AbilityDesc;
    }

    public override string ModDescTemp
    {
        get => LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITEABILITY.TEMPORARY") + selectedAbility.AbilityDesc;
    }

    public EnemyAbility selectedAbility;

    public List<EnemyAbility> potentialAbilities;

    // ELITE ABILITY MODIFIER //
    public override void ScaleElite(EnemyStats e)
    {
        e.abilities.Add(selectedAbility);
    }

    public void ScaleModToStage()
    {
        // Must run before ScaleElite or the descriptions are used; until then selectedAbility
        // keeps its serialized value.
        selectedAbility = potentialAbilities[Random.Range(0, potentialAbilities.Count)];
    }
}
