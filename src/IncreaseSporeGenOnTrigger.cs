/*
 * Temporarily raises sporesPerGeneration on the trap handler whenever one of its traps triggers.
 * The first trigger starts a coroutine on the trap handler that applies the increase and counts
 * timeLeft down. Later triggers only reset timeLeft to duration, which extends the boost instead
 * of stacking it. The increase is removed when the countdown ends or when the wave ends, whichever
 * comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Increase Spore Generation on Trap Trigger")]
public class IncreaseSporeGenOnTrigger : TowerModifier, IUniqueModifier
{
    public int increaseSporesPerGenBy;
    public float duration;

    /// <summary>
    /// Both applying and removing check isApplied, so a second removal call is ignored instead of
    /// subtracting the increase again.
    /// </summary>
    bool isApplied;

    private MushroomTrapHandler myTrapHandler;

    private Coroutine timerCo;
    private float timeLeft;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();

        if (handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        myTrapHandler = handler.trapHandler;

        myTrapHandler.onTrapTrigger += ApplyGenerationIncrease;

        WaveManager.I.onEndWave += RemoveGenerationIncrease;
    }

    IEnumerator ModTimer()
    {
        myTrapHandler.sporesPerGeneration += increaseSporesPerGenBy;

        while (timeLeft > 0)
        {
            // Example: with duration 3, a retrigger 2 seconds in sets timeLeft back to 3, so the
            // boost lasts about 5 seconds in total.
            timeLeft -= Time.deltaTime;
            Debug.Log($"timeleft is {timeLeft}.");
            yield return null;
        }

        RemoveGenerationIncrease();
    }

    void ApplyGenerationIncrease()
    {
        timeLeft = duration;

        if (!isApplied)
        {
            timerCo = myTrapHandler.StartCoroutine(ModTimer());
            isApplied = true;
            Debug.Log("Applying gen increase");
        }
        else
        {
            Debug.Log("Gen already increased, resetting timer");
        }
    }


    void RemoveGenerationIncrease()
    {
        if (!isApplied)
        {
            return;
        }

        myTrapHandler.sporesPerGeneration -= increaseSporesPerGenBy;
        Debug.Log("Removing gen increase");

        isApplied = false;
    }

    private void OnDestroy()
    {
        myTrapHandler.onTrapTrigger -= ApplyGenerationIncrease;
        WaveManager.I.onEndWave -= RemoveGenerationIncrease;
    }
}
