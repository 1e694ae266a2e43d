/*
 * Gives ground enemies on a lightning tile a shocked status sized by the shared lightning tier.
 * Instances add themselves to TileTierHandler.lightningTiles in Awake and take the current tier in
 * Start, which lets tier upgrades reach every live tile. Entering adds a ShockedEffect with
 * isCountingDown false. Leaving sets it to true, unless the enemy carries PauseElementalEffects.
 * Shock duration is cached per tile by SetTier, while the ShockStats are looked up from the live
 * tier on each entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightningTileEffect : MonoBehaviour, IMovementEffect
{
    public static string effectDesc { get => I2.Loc.LocalizationManager.GetTranslation("HELLEMENT.LIGHTNING.EFFECT"); }

    public List<GameObject> effectGos;
    public GameObject currentGo;


    /// <summary>
    /// Indexed by tier; shockTimes and stats each need an entry for every tier that can be set.
    /// </summary>
    public float[] shockTimes = new float[3];
    public int[] shockCounts = new int[3]; ///deprecated
    public List<ShockStats> stats = new List<ShockStats>();
    private float shockTime;
    private int shockCount;
    public int meterValue = 1;

    public VFX shockedVFX;
    public VFX shockFx;



    private void Awake() { TileTierHandler.I.lightningTiles.Add(this); }

    private void Start() { SetTier(TileTierHandler.I.lightningTier); }

    public void HandleEntrace(Enemy enemy)
    {
        // The stats come from TileTierHandler's current lightning tier at the moment of entry, not
        // from a value cached in SetTier as shockTime is.
        ShockedEffect shockEffect = new ShockedEffect(enemy, shockTime, stats[TileTierHandler.I.lightningTier]);
        shockEffect.isCountingDown = false;
        enemy.effectTracker.AddEffect(shockEffect, true);
        GameStatTracker.I.shockCt++;
    }

    public void HandleExit(Enemy enemy)
    {
        if (enemy.effectTracker.IsEffectedBy<PauseElementalEffects>()) { return; } ///this prevents coming off effect when game is paused

        ShockedEffect shockEffect = enemy.effectTracker.GetEffect<ShockedEffect>();
        if (shockEffect != null) { shockEffect.isCountingDown = true; }
    }

    public void SetTier(int tier, bool playEntrance = false)
    {
        shockTime = shockTimes[tier];
        shockCount = shockCounts[tier];

        // Destroys the previous tier's visual so only one sits under the tile, 2 units above its
        // origin.
        if (currentGo != null) { Destroy(currentGo); }

        currentGo = Instantiate(effectGos[tier], transform);
        currentGo.transform.localPosition = new Vector3(0f, 2f, 0f);
    }

    public void PlayEntrance()
    {
        StartCoroutine(DelayedEntrance());
    }

    private IEnumerator DelayedEntrance()
    {
        // Activates the first child of the current visual at frame end; currentGo must have a
        // child.
        yield return new WaitForEndOfFrame();
        currentGo.transform.GetChild(0).gameObject.SetActive(true);
    }

    public static string GetModDescAt(int tier)
    {
        // Reads from the first registered lightning tile. percentDamage is a fraction: 0.5 is
        // shown as 50%.
        return
            $"Shock enemies for {TileTierHandler.I.lightningTiles[0].shockTimes[tier]} seconds. " +
            $"When a shocked enemy takes damage, {TileTierHandler.I.lightningTiles[0].stats[tier].bounces} nearby enemy also takes " +
            $"{TileTierHandler.I.lightningTiles[0].stats[tier].percentDamage * 100f}% of that damage value";
    }

    private void OnDestroy()
    {
        // Unregisters so that tier upgrades skip this destroyed tile.
        TileTierHandler.I.lightningTiles.Remove(this);
    }
}
