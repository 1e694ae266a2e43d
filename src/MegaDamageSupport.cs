/*
 * Lets MEGA trap triggers buff nearby buildings. Each trigger adds damage to one private copy of
 * damageMod and queues a timer. TimerLoop counts every timer down and takes that damage back off
 * as each one expires, so bonuses stack per trigger and fade one by one. GetSpirits hands the same
 * copy to each building in range, and it runs again whenever a building is painted or the range
 * group changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/MEGA trap damage support")]
public class MegaDamageSupport : TowerModifier, IUniqueModifier
{
    public int damage;
    public float timer;
    public DamageModifier damageMod;

    private MegaTrapDamager myDamager;
    private RangeGroup rangeGroup;
    private HexTile myTile;

    List<BuildingTile> supportedSpirits = new List<BuildingTile>();

    List<float> timers = new List<float>();
    WaitForFixedUpdate waitTime = new WaitForFixedUpdate();

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myDamager = mono.GetComponentInChildren<MegaTrapDamager>();

        if (myDamager == null)
        {
            Debug.LogError("Error: Mega trap damager not found");
            return;
        }

        myTile = mono.GetComponentInParent<HexTile>();
        rangeGroup = mono.GetComponent<RangeGroup>();

        myDamager.onMegaTrigger += IncrementDamage;

        // Instantiate copies the modifier asset, so the damage changes below affect only this
        // tower's instance, and that instance is the one given to every supported building.
        damageMod = Instantiate(damageMod);

        mono.StartCoroutine(TimerLoop());

        TilePainter.I.onBuildingPainted += GetSpirits;
        rangeGroup.onModifierChange += GetSpirits;

        GetSpirits();
    }

    IEnumerator TimerLoop()
    {
        while (true)
        {
            yield return waitTime;

            for (int i = 0; i < timers.Count; i++)
            {
                // Each fixed step takes 0.02 off every timer, so a timer of 1 expires after 50
                // steps. RemoveAt(i--) keeps the loop on the entry that shifts into slot i.
                timers[i] -= 0.02f;

                if (timers[i] <= 0)
                {
                    DecrementDamage();
                    timers.RemoveAt(i--);
                }
            }
        }
    }

    void IncrementDamage()
    {
        damageMod.damage += damage;
        timers.Add(timer);
    }

    void DecrementDamage()
    {
        damageMod.damage -= damage;

        // Clamped at zero so that extra decrements never push the shared bonus below zero.
        if (damageMod.damage < 0)
        {
            damageMod.damage = 0;
        }
    }

    void GetSpirits()
    {
        if (rangeGroup == null)
        {
            TilePainter.I.onBuildingPainted -= GetSpirits;
            return;
        }

        List<HexTile> tilesInRange = HexGrid.inst.TilesInRange(myTile, rangeGroup.finalValue);
        tilesInRange.Remove(myTile);

        for (int i = 0; i < tilesInRange.Count; i++)
        {
            if (tilesInRange[i].buildingTile == null)
            {
                continue;
            }
            else
            {
                // supportedSpirits stops a building from receiving damageMod a second time when
                // GetSpirits runs again.
                if (!supportedSpirits.Contains(tilesInRange[i].buildingTile))
                {
                    tilesInRange[i].buildingTile.upgradeHandler.ApplyModifier(damageMod);
                    supportedSpirits.Add(tilesInRange[i].buildingTile);
                }
            }
        }
    }

    private void OnDestroy()
    {
        myDamager.onMegaTrigger -= IncrementDamage;
    }
}
