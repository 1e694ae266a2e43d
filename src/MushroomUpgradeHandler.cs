/*
 * Routes upgrade modifiers for the mushroom building into matching groups, adding trap-specific
 * groups to the base UpgradeHandler. ApplyModifier clones IUniqueModifier assets, lets
 * IInitializedMod set itself up, then dispatches by type, with the first matching branch winning.
 * Damage modifiers feed both the building's and the traps' damage groups. RemoveModifier mirrors
 * this dispatch with its branches in a different order.
 */
using System.Collections.Generic;

using UnityEngine;



public class MushroomUpgradeHandler : UpgradeHandler

{

    [Header("Trap Mod Groups")]

    public MushroomTrapHandler trapHandler;

    public DamageGroup trapDamageGroup;

    public AttackSpeedGroup trapReleaseSpeedGroup;

    public AttackSpeedGroup sporeGenSpeedGroup;

    public OnHitGroup trapOnHitGroup;



    public override void ApplyModifier(Modifier mod)

    {

        if(mod is IUniqueModifier)

        {

            // Instantiate copies the asset. Fields set below, such as trapDamager and
            // myTrapHandler, or set by InitializeMod then belong to this building's copy.
            mod = Instantiate(mod);

        }



        if(mod is IInitializedMod toInit)

        {

            toInit.InitializeMod(this);

        }



        // Checked first, so a MushroomModifier that also derives from another handled type only
        // reaches HandleModifier.
        if (mod is MushroomModifier _mod)

        {

            _mod.HandleModifier(this);

        } 

        else if ((mod is DamageModifier || mod is DamageMultiplier) && damageGroup != null)

        {

            damageGroup.AddModifier(mod);

            // The same modifier goes into both groups, so the building and its traps scale
            // together.
            trapDamageGroup.AddModifier(mod);

        }    

        else if (mod is RangeModifier && rangeGroup != null)

        {

            rangeGroup.AddModifier(mod);



            // The range highlight is redrawn only while the upgrade panel is open.
            if (UpgradePanel.I.panel.gameObject.activeSelf)

            {

                RangeHighlighter.I.ClearRange();

                RangeHighlighter.I.HighlightRange(GetComponentInParent<HexTile>(), GetComponentInParent<BuildingTile>());

            }

        }    

        else if (mod is AttackSpeedModifier && attackSpeedGroup != null)

        {

            attackSpeedGroup.AddModifier(mod);

        }     

        else if (mod is AoeModifier && aoeGroup != null)

        {

            aoeGroup.AddModifier(mod);

        }     

        else if (mod is AfterEffectModifier && afterEffectGroup != null)

        {

            if(mod is SporeArrows)

            {

                (mod as SporeArrows).trapDamager = trapHandler.traps[0].damager;

            }

            afterEffectGroup.AddModifier(mod);

        }     

        else if (mod is OnHitModifier && onHitGroup != null)

        {

            if(mod is GenerateSporeOnHit)

            {

                (mod as GenerateSporeOnHit).myTrapHandler = trapHandler;

            }

            onHitGroup.AddModifier(mod);

        }     

        else if (mod is TargetingModifier && targetingHandler != null)

        {

            targetingHandler.AddModifier(mod);

        }     

        else if (mod is SupportModifier && supportGroup != null)

        {

            supportGroup.AddModifier(mod);

        }

        else if (mod is ArmorPenModifier && armorPenGroup != null)

        {

            armorPenGroup.AddModifier(mod);

        }

        else if (mod is InstantiateAPrefab instPrefab)

        {

            Instantiate(instPrefab.prefab, transform);

        }

        else if(mod is TowerModifier towerModifier)

        {

            towerModifier.HandleTowerMod(this);

            // Recorded so RemoveModifier can find it.
            towerModifiers.Add(towerModifier);

        }

        else

        {

            Debug.LogError($"No suitable mod group found for mod {mod}");

        }

    }



    #region Remove Modifiers

    /// <summary>
    /// Each branch returns, so the first match wins. MushroomModifier is tested last here, but
    /// first in ApplyModifier.
    /// </summary>
    public override void RemoveModifier(Modifier mod)

    {

        if((mod is DamageModifier || mod is DamageMultiplier) && damageGroup != null)

        {

            damageGroup.RemoveModifier(mod);

            // Mirrors ApplyModifier by removing from both damage groups.
            trapDamageGroup.RemoveModifier(mod);

            return;

        } 

        else if(mod is RangeModifier && rangeGroup != null)

        {

            rangeGroup.RemoveModifier(mod);

            return;

        } 

        else if(mod is AttackSpeedModifier && attackSpeedGroup != null)

        {

            attackSpeedGroup.RemoveModifier(mod);

            return;

        } 

        else if(mod is AoeModifier && aoeGroup != null)

        {

            aoeGroup.RemoveModifier(mod);

            return;

        } 

        else if(mod is AfterEffectModifier && afterEffectGroup != null)

        {

            afterEffectGroup.RemoveModifier(mod);

            return;

        } 

        else if(mod is OnHitModifier && onHitGroup != null)

        {

            onHitGroup.RemoveModifier(mod);

            return;

        } 

        else if(mod is TargetingModifier && targetingHandler != null)

        {

            targetingHandler.RemoveModifier(mod);

            return;

        } 

        else if(mod is SupportModifier && supportGroup != null)

        {

            supportGroup.RemoveModifier(mod);

            return;

        }

        else if(mod is TowerModifier upgrade && towerModifiers.Contains(upgrade))

        {

            // A tower modifier that is not IRemoveableTowerMod is logged, but it is still dropped
            // from towerModifiers below.
            if(mod is IRemoveableTowerMod canRemove)

            {

                canRemove.RemoveModifier(this);

            }

            else

            {

                Debug.LogError("Error: Mod was not marked as removeable!");

            }



            towerModifiers.Remove(upgrade);

            return;

        }

        else if(mod is ArmorPenModifier && armorPenGroup != null)

        {

            armorPenGroup.RemoveModifier(mod);

            return;

        }

        else if(mod is MushroomModifier _mod)

        {

            _mod.HandleRemoval(this);

            return;

        }



        Debug.LogError($"No suitable mod group found for mod {mod}");

    }

    #endregion

}
