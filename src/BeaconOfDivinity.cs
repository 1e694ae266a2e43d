/*
 * Temporarily powers up a divine beam tower. It tops the first beam up to six secondary beams,
 * holds the beam still and applies the beam and tower modifiers. A coroutine on the caster waits
 * abilityLength, then removes the same modifiers, destroys the added beams and restarts rotation.
 * The beam count from before the cast is passed along so only the added beams are removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Beacon of Divinity")]
public class BeaconOfDivinity : Ability
{
    public float abilityLength;
    public List<Modifier> beamModifiers;
    public List<Modifier> towerModifiers;

    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        DivineBeam beam = parentCaster.GetComponent<DivineBeamHandler>().beams[0];
        UpgradeHandler upgradeHandler = parentCaster.GetComponent<UpgradeHandler>();
        DivineSupportGroup supportGroup = parentCaster.GetComponent<DivineSupportGroup>();
        // Read before AddBeams changes the child count. With two beams already present, four are
        // added, and later children 5 down to 2 are destroyed.
        int oldBeamCount = beam.secBeamTransform.childCount;
        AddBeams(beam);
        beam.beamRotator.HoldDefaultPosition();
        ApplyModifiers(upgradeHandler, supportGroup);
        parentCaster.StartCoroutine(DisableAbility(beam, upgradeHandler, supportGroup, oldBeamCount));

        return true;
    }
    private void ApplyModifiers(UpgradeHandler upgradeHandler, DivineSupportGroup supportGroup)
    {
        for(int i = 0; i < beamModifiers.Count; i++)
        {
            upgradeHandler.ApplyModifier(beamModifiers[i]);
        }
        for(int i = 0; i < towerModifiers.Count; i++)
        {
            supportGroup.AddModifier(towerModifiers[i]);
        }
    }
    private void RemoveModifiers(UpgradeHandler upgradeHandler, DivineSupportGroup supportGroup)
    {
        for (int i = 0; i < beamModifiers.Count; i++)
        {
            upgradeHandler.RemoveModifier(beamModifiers[i]);
        }
        for (int i = 0; i < towerModifiers.Count; i++)
        {
            supportGroup.RemoveModifier(towerModifiers[i]);
        }
    }
    private void AddBeams(DivineBeam beam)
    {
        // Six minus the current count, so this is zero or less when six or more beams already
        // exist.
        int numberToAdd = 6 - beam.secBeamTransform.childCount;
        beam.AddSecondaryBeam(numberToAdd, null);
        beam.SetBeamPositions(beam.secBeamTransform, false, 8.66f);
    }
    private void RemoveBeams(DivineBeam beam, int oldBeamCount)
    {
        for(int i = 5; i >= oldBeamCount; i--)
        {
            Destroy(beam.secBeamTransform.GetChild(i).gameObject);
        }
        beam.SetBeamPositions(beam.secBeamTransform, true, 7.5f, oldBeamCount);
    }
    private IEnumerator DisableAbility(DivineBeam beam, 
        UpgradeHandler upgradeHandler, DivineSupportGroup supportGroup, int oldBeamCount)
    {
        yield return new WaitForSeconds(abilityLength);
        // Removal walks the same lists as ApplyModifiers, so each modifier added at cast time is
        // taken off again.
        RemoveModifiers(upgradeHandler, supportGroup);
        RemoveBeams(beam, oldBeamCount);
        beam.beamRotator.BeginRotating();
    }
}
