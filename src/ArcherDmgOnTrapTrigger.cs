/*
 * Gives the tower a damage bonus that grows by damagePerTrigger each time its mushroom trap
 * triggers and returns to 0 when a wave ends. The bonus is a private copy of damageMod carried
 * inside a copy of mushMod. That copy is applied through the tower's UpgradeHandler, and the
 * trigger and wave-end handlers then change its damage in place.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Archer Damage on trap trigger")]
public class ArcherDmgOnTrapTrigger : TowerModifier, IUniqueModifier
{
    public int damagePerTrigger;
    public DamageModifier damageMod;
    public MushroomModifier mushMod;
    MushroomTrapHandler myTrapHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myTrapHandler = mono.GetComponentInChildren<MushroomTrapHandler>();
        if (myTrapHandler == null)
        {
            Debug.LogError("Error: no trap handler found!");
            return;
        }

        // Copying leaves the assets untouched, so the increments only change this tower's copies.
        damageMod = Instantiate(damageMod);
        mushMod = Instantiate(mushMod);

        mushMod.modsToApply.Add(damageMod);
        mono.GetComponent<UpgradeHandler>().ApplyModifier(mushMod);

        myTrapHandler.onTrapTrigger += IncrementDamage;
        WaveManager.I.onEndWave += ResetDamage;
    }

    private void IncrementDamage()
    {
        damageMod.damage += damagePerTrigger;
    }

    private void ResetDamage()
    {
        damageMod.damage = 0;
    }

    private void OnDestroy()
    {
        WaveManager.I.onEndWave -= ResetDamage;
        myTrapHandler.onTrapTrigger -= IncrementDamage;
    }
}
