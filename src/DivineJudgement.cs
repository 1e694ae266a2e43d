/*
 * Drops a shower of hammers over a grid of positions, and each hit damages and stuns every enemy
 * within aoeRadius, fliers included. SetPositions builds the grid and a list of small offsets.
 * Cast shuffles both, then starts two coroutines that walk the same shuffled order at the same
 * pace. One plays the visual effects; the other waits damageDelay and then applies damage at the
 * same offset points, so each hit lands where its effect appeared.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Ability", menuName = "Abiilties/Divine Judgement")]
public class DivineJudgement : Ability
{
    public VFX vfxPrefab;
    public int spawnsPerDelay;
    public float damageDelay;
    public float spawnIntervals;
    public int damage;
    public float aoeRadius;
    public float stunDuration;
    private WaitForFixedUpdate waitTime = new WaitForFixedUpdate();
    private List<Enemy> eList = new List<Enemy>();

    public List<Vector3> hammerPositions;
    public List<float> xDeviations;
    public List<float> zDeviations;
    [Header("Position Settings")]
    public float deviation;
    public float xStart;
    public float xEnd;
    public float xIncrement;
    public float zStart;
    public float zEnd;
    public float zIncrement;

    public void SetPositions()
    {
        hammerPositions = new List<Vector3>();
        // Grid ends are exclusive: with xStart 0, xEnd 3 and xIncrement 1, x takes 0, 1 and 2 in
        // each z row.
        for(float z = zStart; z < zEnd; z += zIncrement)
        {
            for(float x = xStart; x < xEnd; x += xIncrement)
            {
                hammerPositions.Add(new Vector3(x, 0, z));
            }
        }
        xDeviations = new List<float>();
        zDeviations = new List<float>();
        // Both lists get identical values in steps of 0.1, from -deviation up to just under
        // deviation. They are indexed together, so each offset moves a hammer equally along x and
        // z.
        for (float i = deviation * -1f; i < deviation; i += 0.1f)
        {
            xDeviations.Add(i);
            zDeviations.Add(i);
        }
    }

    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        List<int> positionIndices = new List<int>();
        for (int i = 0; i < hammerPositions.Count; i++)
        {
            positionIndices.Add(i);
        }

        // Sorting by a fresh random key for each element shuffles the indices.
        List<int> randomizedPositions = positionIndices.OrderBy(x => Random.value).ToList();
        List<int> deviationIndices = new List<int>();
        for (int i = 0; i < xDeviations.Count; i++)
        {
            deviationIndices.Add(i);
        }
        List<int> randomizedDeviations = deviationIndices.OrderBy(x => Random.value).ToList();
        parentCaster.StartCoroutine(SpawnHammers(randomizedPositions, randomizedDeviations));
        parentCaster.StartCoroutine(DealDamage(randomizedPositions, randomizedDeviations));
        return true;
    }
    private IEnumerator SpawnHammers(List<int> indexList, List<int> devIndeces)
    {
        int spawnCount = 0;
        int devIndex = 0;
        for (int i = 0; i < indexList.Count; i++)
        {
            Vector3 basePos = hammerPositions[indexList[i]];
            // The index is advanced before use, so the first hammer takes the second shuffled
            // offset, and the index wraps to zero at the end. DealDamage repeats this exactly so
            // it hits the same points.
            devIndex++;
            if(devIndex == devIndeces.Count)
            {
                devIndex = 0;
            }
            // With no offsets, hammers fall exactly on the grid points.
            float xDev = devIndeces.Count > 0 ? xDeviations[devIndeces[devIndex]] : 0f;
            float zDev = devIndeces.Count > 0 ? zDeviations[devIndeces[devIndex]] : 0f;
            var pos = new Vector3(basePos.x + xDev, 0, basePos.z + zDev);

            var vfx = vfxPrefab.Play(pos, 0f);
            vfx.transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
            if (++spawnCount >= spawnsPerDelay)
            {
                // Waits are counted in fixed updates, each treated as 0.02 seconds. A
                // spawnIntervals of 0.1 gives about five steps after every spawnsPerDelay hammers.
                for (float j = 0; j < spawnIntervals; j += 0.02f)
                {
                    yield return waitTime;
                }
                spawnCount = 0;
            }
        }
    }

    private IEnumerator DealDamage(List<int> indexList, List<int> devIndeces)
    {
        eList.Clear();
        for (float i = 0; i < damageDelay; i += 0.02f)
        {
            yield return waitTime;
        }
        int spawnCount = 0;
        int devIndex = 0;
        for (int i = 0; i < indexList.Count; i++)
        {
            Vector3 basePos = hammerPositions[indexList[i]];
            devIndex++;
            if (devIndex == devIndeces.Count)
            {
                devIndex = 0;
            }
            float xDev = devIndeces.Count > 0 ? xDeviations[devIndeces[devIndex]] : 0f;
            float zDev = devIndeces.Count > 0 ? zDeviations[devIndeces[devIndex]] : 0f;
            // The list is cleared, filled and used with no yield in between, so the shared list
            // holds only this point's enemies.
            eList.Clear();
            AreaOfEffect.GetEnemiesIn(new Vector3(basePos.x + xDev, 0, basePos.z + zDev), aoeRadius, eList, includeFliers: true);

            for (int j = 0; j < eList.Count; j++)
            {
                eList[j].health.DamageBy(damage, 0, true);
                eList[j].movement.crowdControl.AddStun(stunDuration, true);
            }
            if (++spawnCount >= spawnsPerDelay)
            {
                for (float j = 0; j < spawnIntervals; j += 0.02f)
                {
                    yield return waitTime;
                }
                spawnCount = 0;
            }
        }
    }
}
