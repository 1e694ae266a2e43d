/*
 * Credits souls for a kill. Outside endless mode it adds soulValue scaled by soulMultiplier,
 * rounded, to ResourceManager's souls.
 */
using UnityEngine;

public class LootHandler : MonoBehaviour
{
    public int soulValue;
    public float soulMultiplier = 1;
    public float meterMulti = 1;
    public int affinityPerKill = 1;
    public bool isTitan;
    public ElementType titanType;
    private EffectTracker effectTracker;
    private ResourceManager resourceManager;
    

    private void Awake()
    {
        effectTracker = GetComponent<EffectTracker>();
        resourceManager = ResourceManager.I;
    }

    public void HandleSoulGain()
    {
        if (EndlessModeManager.I.isInEndlessMode)
        {
            // In endless mode the multiplier goes to EndlessSoulHandler instead, and the normal
            // payout is skipped.
            EndlessSoulHandler.I.HandleEnemyKill(soulMultiplier);
            return;
        }
        // For example, soulValue 5 with multiplier 1.5 gives 7.5, which Mathf.RoundToInt rounds to
        // 8.
        resourceManager.souls.Add(Mathf.RoundToInt((float)soulValue * soulMultiplier));
    }

    public void HandleInstantGain(float percentage)
    {
        resourceManager.souls.Add(Mathf.RoundToInt((float)soulValue * percentage));
    }

    /// <summary>
    /// Restores the default multipliers each time the object is disabled.
    /// </summary>
    private void OnDisable()
    {
        affinityPerKill = 1;
        soulMultiplier = 1;
    }
}
