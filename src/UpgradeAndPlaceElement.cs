/*
 * Event mod that bundles an element-tier upgrade with a hellement placement. It forwards
 * description, application and validation to the inner mods and makes the placement use the
 * upgrade's first selected element.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Upgrade Element Tier", menuName = "Event Mods/Player/Upgrade and Place Hellement")]
public class UpgradeAndPlaceElement : PlayerEventMod
{
    public UpgradeElementTier upgradeMod;
    public CreateHellementsEventMod placementMod;

    public override string ModDesc 
    { 
        get 
        {
            return upgradeMod.ModDesc + ". " + placementMod.ModDesc;
        } 
    }

    public override void ApplyPlayerMod()
    {
        upgradeMod.ApplyPlayerMod();
        placementMod.ApplyPlayerMod();
    }

    public override bool ModIsValid()
    {
        if (upgradeMod.ModIsValid()) 
        {
            // Runs after the upgrade validates, so the placement takes the element from
            // selectedElements as that call left it. An empty list would throw here.
            placementMod.SetSelectedHellement(upgradeMod.selectedElements[0]);
            return true;
        }

        return false;
    }
}
