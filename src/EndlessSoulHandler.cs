/*
 * Splits a fixed soul budget for each wave between kill rewards and an end-of-wave payout. At wave
 * start, waveEndPercentage of soulsPerWave is set aside for the end, and the rest is shared evenly
 * per enemy, with any remainder moved into the end payout. Kills pay at any time, but the end
 * payout is granted only in endless mode.
 */
using UnityEngine;

public class EndlessSoulHandler : MonoBehaviour
{
    public int soulsPerWave;
    

    [Range(0f, 1f)]
    public float waveEndPercentage;

    private int waveSouls;
    private int soulsPerKill;

    private ResourceManager resourceManager;

    public static EndlessSoulHandler I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }
    private void Start()
    {
        WaveManager.I.onStartWave += CalculateSoulDistribution;
        WaveManager.I.onEndWave += HandleWaveSouls;
        resourceManager = ResourceManager.I;
    }

    public void HandleEnemyKill(float multiplier)
    {
        // The multiplier scales the per-kill share and the result is rounded, so a multiplier of
        // 1.5 on 4 souls pays 6.
        resourceManager.souls.Add(Mathf.RoundToInt(soulsPerKill * multiplier));
    }

    private void CalculateSoulDistribution()
    {
        waveSouls = Mathf.RoundToInt(soulsPerWave * waveEndPercentage);
        int soulsRemaining = soulsPerWave - waveSouls;

        int enemyCount = WaveManager.I.selectedLevel.GetEnemyCount();

        // Integer division, so the enemy count must be non-zero. For example, 100 souls at 0.3
        // reserve 30, leaving 70; with 16 enemies each kill pays 4 (64), and the 6 left over raise
        // the end payout to 36.
        soulsPerKill = soulsRemaining / enemyCount;
        waveSouls += soulsRemaining - (soulsPerKill * enemyCount);
    }

    private void HandleWaveSouls()
    {
        if(!EndlessModeManager.I.isInEndlessMode)
            return;

        resourceManager.souls.Add(waveSouls);
    }

    private void OnDestroy()
    {
        WaveManager.I.onStartWave -= CalculateSoulDistribution;
        WaveManager.I.onEndWave -= HandleWaveSouls;
    }
}
