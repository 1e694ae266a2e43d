/*
 * Gives a tower bonus damage based on the combined resale value of the buildings around it,
 * recalculated at the start of every wave. HandleTowerMod applies an empty damage modifier copy,
 * remembers the tower's tile, building and position, creates the text indicator and subscribes to
 * WaveManager. CalculateDamage then sums the resale values of nearby buildings other than the
 * tower's own. It turns that sum into damage on the same modifier copy, plays the VFX and updates
 * the text.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Damage/Damage Per Nearby Spirit")]
public class DamagePerNearbySpirit : TowerModifier, IUniqueModifier
{
    public int nearbyRange = 2;
    public int soulsPerDamagePoint;
    public int flatBonus;
    public DamageModifier blankMod;
    public VFX applyVfx;
    public GameObject textObj;

    private GameObject myTextObj;
    private TMPro.TextMeshPro myTmp;
    private DamageModifier damageMod;
    private HexTile myTile;
    private BuildingTile mySpirit;
    private Vector3 myPos;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // Keeping the copy in damageMod lets later wave updates change the modifier already
        // applied instead of applying another one.
        damageMod = Instantiate(blankMod);
        mono.GetComponent<UpgradeHandler>().ApplyModifier(damageMod);
        myPos = mono.transform.position;
        myTile = mono.GetComponentInParent<HexTile>();
        mySpirit = myTile.buildingTile;
        myTextObj = Instantiate(textObj, mono.transform);
        myTmp = myTextObj.GetComponentInChildren<TMPro.TextMeshPro>();
        WaveManager.I.onStartWave += CalculateDamage;
    }

    void CalculateDamage()
    {
        int dmg;
        List<BuildingTile> tiles = GetNearbySpirits();
        int cost = CalculateCollectiveCost(tiles);
        // Integer division drops the remainder: a cost of 250 with soulsPerDamagePoint 100 and
        // flatBonus 2 gives 250/100 + 2 = 4 damage.
        dmg = cost / soulsPerDamagePoint + flatBonus;
        damageMod.damage = dmg;
        HandleVfx();
        ShowTextIndicator(dmg);
    }

    private void HandleVfx()
    {
        applyVfx.Play(myPos);
    }

    private void ShowTextIndicator(int dmg)
    {
        if(myTextObj != null)
        {
            myTextObj.SetActive(true);
        }
        if(myTmp != null)
        {
            myTmp.text = "+" + dmg.ToString() + " Damage";
        }
    }

    private List<BuildingTile> GetNearbySpirits()
    {
        List<BuildingTile> spirits = new List<BuildingTile>();

        List<HexTile> tiles = HexGrid.inst.TilesInRange(myTile, nearbyRange);

        for(int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].buildingTile == null) continue;

            spirits.Add(tiles[i].buildingTile);
        }

        // Removing the tower's own building keeps its value out of the sum.
        spirits.Remove(mySpirit);

        return spirits;
    }

    private int CalculateCollectiveCost(List<BuildingTile> spirits)
    {
        int cost = 0;
        for(int i = 0; i < spirits.Count; i++)
        {
            cost += spirits[i].GetResaleValue(false);
        }
        return cost;
    }

    private void OnDestroy()
    {
        WaveManager.I.onStartWave -= CalculateDamage;
    }

}
