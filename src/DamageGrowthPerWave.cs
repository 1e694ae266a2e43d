/*
 * Applies a private copy of damageMod to the tower and raises its damage by damagePerWave at the
 * end of each wave. For example, 3 per wave gives +12 after four waves.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add permanent damage per wave")]
public class DamageGrowthPerWave : TowerModifier, IUniqueModifier
{
    public int damagePerWave;
    public DamageModifier damageMod;
    private UpgradeHandler myUpgradeHandler;
    public int stageApplied = 0;
    public int waveApplied = 0;
    
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();
        // Copying first means the growth affects only this tower's modifier, not the asset.
        damageMod = Instantiate(damageMod);
        myUpgradeHandler.ApplyModifier(damageMod);
        WaveManager.I.onEndWave += IncrementDamage;
        // Records the stage and wave in which the mod was applied.
        SaveWaveNumber();
    }

    private void IncrementDamage()
    {
        damageMod.damage += damagePerWave;
    }

    private void SaveWaveNumber()
    {
        stageApplied = WaveManager.I.selectedLevel.stageNumber;
        waveApplied = WaveManager.I.selectedLevel.waveNumber;
    }

    private void OnDestroy()
    {
        // Stops the per-wave growth once this object is destroyed.
        WaveManager.I.onEndWave -= IncrementDamage;
    }
}
