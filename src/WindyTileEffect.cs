/*
 * Slows ground enemies on a wind tile by an amount set by the shared wind tier. Instances add
 * themselves to TileTierHandler.windTiles in Awake and apply the current tier in Start, so tier
 * upgrades reach every live tile. Entering adds a WindyEffect with isCountingDown false. Leaving
 * sets it to true, unless the enemy carries PauseElementalEffects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindyTileEffect : MonoBehaviour, IMovementEffect
{
    public static string effectDesc { get => I2.Loc.LocalizationManager.GetTranslation("HELLEMENT.WIND.EFFECT"); }

    public List<GameObject> effectGos;
    public GameObject currentGo;


    public float[] effectTimes = new float[3];
    /// <summary>
    /// Percentages indexed by tier; 30 is passed to WindyEffect as 0.3 and shown as "30%" in
    /// GetModDescAt.
    /// </summary>
    public float[] speedReductions = new float[3];
    private float effectTime;
    private float speedMultiplier;
    public int meterValue = 1;

    private void Awake() { TileTierHandler.I.windTiles.Add(this); }

    private void Start() { SetTier(TileTierHandler.I.windTier); }



    public void HandleEntrace(Enemy enemy)
    {
        // Despite its name, speedMultiplier holds the percentage reduction, which becomes a
        // fraction here.
        WindyEffect windyEffect = new WindyEffect(enemy, effectTime, speedMultiplier / 100f);
        windyEffect.isCountingDown = false;
        enemy.effectTracker.AddEffect(windyEffect, true);

        GameStatTracker.I.windedCt++;
    }

    public void HandleExit(Enemy enemy)
    {
        if (enemy.effectTracker.IsEffectedBy<PauseElementalEffects>()) { return; } ///this prevents coming off effect when game is paused

        WindyEffect windyEffect = enemy.effectTracker.GetEffect<WindyEffect>();
        if (windyEffect != null) { windyEffect.isCountingDown = true; }
    }

    public void SetTier(int tier)
    {
        effectTime = effectTimes[tier];
        speedMultiplier = speedReductions[tier];

        // Replaces the previous tier's visual so only one sits under the tile, 2 units above its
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
        // Reads from the first registered wind tile, so at least one must exist.
        return $"Slow enemies by {TileTierHandler.I.windTiles[0].speedReductions[tier]}% for {TileTierHandler.I.windTiles[0].effectTimes[tier]} seconds.";
    }

    private void OnDestroy()
    {
        // Unregisters so tier upgrades are no longer pushed to this destroyed tile.
        TileTierHandler.I.windTiles.Remove(this);
    }
}
