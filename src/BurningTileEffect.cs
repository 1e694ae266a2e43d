/*
 * Gives ground enemies on a fire tile a burning status whose strength comes from the shared fire
 * tier. Each instance adds itself to TileTierHandler.fireTiles in Awake and applies the current
 * fire tier in Start. TileTierHandler can then push later tiers to every live tile through
 * SetTier. Entering the tile adds a BurningEffect with isCountingDown false. Leaving sets it to
 * true, unless the enemy carries PauseElementalEffects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurningTileEffect : MonoBehaviour, IMovementEffect
{
    public static string effectDesc { get => I2.Loc.LocalizationManager.GetTranslation("HELLEMENT.FIRE.EFFECT"); }

    public List<GameObject> effectGos;
    public GameObject currentGo;


    /// <summary>
    /// Each of these three arrays is indexed by tier, so each needs an entry for every tier SetTier
    /// can receive; a length of 3 covers tiers 0 to 2.
    /// </summary>
    public float[] regenValues = new float[3];
    public float[] burnTimes = new float[3];
    public float[] incDamageValues = new float[3];
    private float burnTime;
    private float dmgMulti;
    private float regenValue;
    public int meterValue = 1;


    private void Awake() { TileTierHandler.I.fireTiles.Add(this); }

    private void Start() { SetTier(TileTierHandler.I.fireTier); }


    public void HandleEntrace(Enemy enemy)
    {
        // Uses the values cached by the last SetTier call, so the burn reflects the tier that is
        // current when the enemy enters.
        BurningEffect burnEffect = new BurningEffect(enemy, burnTime, dmgMulti, regenValue);
        burnEffect.isCountingDown = false;

        enemy.effectTracker.AddEffect(burnEffect, true);

        GameStatTracker.I.burnCt++;
    }

    public void HandleExit(Enemy enemy)
    {
        if (enemy.effectTracker.IsEffectedBy<PauseElementalEffects>()) { return; } ///this prevents coming off effect when game is paused

        BurningEffect burnEffect = enemy.effectTracker.GetEffect<BurningEffect>();
        if (burnEffect != null) { burnEffect.isCountingDown = true; }
    }

    public void SetTier(int tier)
    {
        burnTime = burnTimes[tier];
        dmgMulti = incDamageValues[tier];
        regenValue = regenValues[tier];

        // Swaps the visual for the new tier so that only one effect object hangs under the tile,
        // placed 2 units above its origin.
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
        // Turns on the first child of the current tier's visual at the end of the frame; currentGo
        // must have at least one child.
        yield return new WaitForEndOfFrame();
        currentGo.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads the arrays of the first registered fire tile, so at least one must exist.
    /// incDamageValues are fractions: 0.25 is shown as 25%.
    /// </summary>
    public static string GetModDescAt(int tier)
    {
        return
            $"Burn enemies for {TileTierHandler.I.fireTiles[0].burnTimes[tier]} seconds. " +
            $"Burning enemies have {TileTierHandler.I.fireTiles[0].regenValues[tier]}% health regen and " +
            $"take {TileTierHandler.I.fireTiles[0].incDamageValues[tier] * 100f}% increased damage.";
    }

    private void OnDestroy()
    {
        // Unregisters so that later tier changes are not pushed to a destroyed tile.
        TileTierHandler.I.fireTiles.Remove(this);
    }
}
