/*
 * Damage modifier whose value follows the spore activity of traps within the building's range.
 * InitializeMod fetches the RangeHandler and RangeGroup and subscribes GetTrapsInRange to tracker
 * and range changes. GetTrapsInRange rebuilds the lists of generators and mega traps on tiles in
 * range. A loop hosted on the upgrade handler then recomputes damage about every quarter second.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Spore Based Damage")]

public class SporeBasedDamage : DamageModifier, IUniqueModifier, IInitializedMod

{

    /// <summary>
    /// A value of zero or less turns off the spore term in RecalculateDamage. megaTriggersPerDamage
    /// behaves the same way for its term.
    /// </summary>
    public float sporesPerDamage;

    public float megaTriggersPerDamage;

    private List<SporeGenerator> generators;

    private List<MegaTrap> megaTraps;

    private RangeHandler myRangeHandler;

    private RangeGroup myRanGroup;



    public void InitializeMod(UpgradeHandler parentUpgradeHandler)

    {

        generators = new List<SporeGenerator>();

        megaTraps = new List<MegaTrap>();

        GetReferences(parentUpgradeHandler);

        SetListeners();

        GetTrapsInRange();

        // The coroutine runs on the upgrade handler, so it lasts as long as that handler.
        parentUpgradeHandler.StartCoroutine(RecalculationLoop());

    }



    private void GetTrapsInRange()

    {

        // Clearing first makes repeated calls rebuild the lists instead of adding duplicates.
        generators.Clear();

        megaTraps.Clear();

        List<HexTile> tilesInRange = myRangeHandler.tilesInRange;



        for(int i = 0;i < tilesInRange.Count;i++)

        {

            if(TrapTileTracker.I.trapTiles.Contains(tilesInRange[i]))

            {

                // A tile listed in trapTiles with no trap whose myTile matches returns null, which
                // is logged and skipped.
                var generator = GetGenerator(tilesInRange[i]);



                if(generator == null)

                {

                    Debug.LogError("Error: Adding null generator to spore based damage");

                }



                // Added only when found; a missing one is logged above.
                if (generator != null) generators.Add(generator);

            }



            if (TrapTileTracker.I.megaTrapTiles.Contains(tilesInRange[i]))

            {

                var generator = GetMega(tilesInRange[i]);



                if (generator == null)

                {

                    Debug.LogError("Error: Adding null generator to spore based damage");

                }



                if (generator != null) megaTraps.Add(generator);

            }

        }



        RecalculateDamage();

    }



    /// <summary>
    /// Sums spores generated this wave and mega triggers this wave, dividing each by its ratio and
    /// truncating each term separately. Example: sporesPerDamage 5 with generators at 7 and 6 gives
    /// 13/5, truncated to 2. megaTriggersPerDamage 2 with 3 triggers gives 1. Damage becomes 3.
    /// </summary>
    private void RecalculateDamage()

    {

        int totalSpores = 0;

        int temp = 0;



        if (sporesPerDamage > 0)

        {

            for (int i = 0; i < generators.Count; i++)

            {

                totalSpores += generators[i].sporesGeneratedThisWave;

            }



            temp += (int)(totalSpores / sporesPerDamage);

        }



        if(megaTriggersPerDamage > 0)

        {

            int totalMegaTriggers = 0;

            for(int i = 0; i < megaTraps.Count; i++)

            {

                totalMegaTriggers += megaTraps[i].triggersThisWave;

            }



            temp += (int)(totalMegaTriggers / megaTriggersPerDamage);

        }



        damage = temp;

    }



    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    private IEnumerator RecalculationLoop()

    {

        // The loop has no exit condition. It stops only when its host stops coroutines or is
        // destroyed.
        while(true)

        {

            // Adds a fixed 0.02 per physics step whatever the real timestep. After 12 steps the
            // timer is about 0.24, so the recalculation runs on every 13th step.
            float timer = 0;

            while(timer < 0.25f)

            {

                timer += 0.02f;

                yield return fixedWait;

            }



            RecalculateDamage();

        }

    }



    private void GetReferences(UpgradeHandler parentUpgradeHandler)

    {

        myRangeHandler = parentUpgradeHandler.GetComponent<RangeHandler>();

        myRanGroup = parentUpgradeHandler.GetComponent<RangeGroup>();

    }



    private void SetListeners()

    {

        TrapTileTracker.I.onRecalculate += GetTrapsInRange;

        myRanGroup.onModifierChange += GetTrapsInRange;

    }



    /// <summary>
    /// Returns the generator of the first tracked trap on the tile, or null.
    /// </summary>
    private SporeGenerator GetGenerator(HexTile tile)

    {

        foreach(var trap in TrapTileTracker.I.traps)

        {

            if(trap.myTile == tile)

            {

                return trap.sporeGenerator;

            }

        }



        return null;

    }



    private MegaTrap GetMega(HexTile tile)

    {

        foreach (var trap in TrapTileTracker.I.megaTraps)

        {

            if (trap.myTile == tile)

            {

                return trap;

            }

        }



        return null;

    }



    private void OnDestroy()

    {

        TrapTileTracker.I.onRecalculate -= GetTrapsInRange;

        // Removes both listeners added in SetListeners.
        myRanGroup.onModifierChange -= GetTrapsInRange;

    }

}
