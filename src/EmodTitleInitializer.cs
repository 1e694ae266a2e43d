/*
 * Picks a display title and sprite for a group of enemy event mods and writes them onto the first
 * mod. InitializeModTitles checks only the group size and the runtime type of the first mod: a
 * single mod draws from that type's Single list, and a larger group draws from its Multi list. A
 * random entry is taken, and SetTitle copies its two fields onto the mod.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "New EMod Title Initializer", menuName = "Enemy Mod Collection/Title Initializer")]
public class EmodTitleInitializer : ScriptableObject
{
    /// <summary>
    /// One title and sprite pairing that SetTitle copies onto a mod.
    /// </summary>
    [System.Serializable]
    public class TitleSet
    {
        public string title;
        public Sprite sprite;

    }


    /// <summary>
    /// Every list that can be chosen needs at least one entry, because Random.Range(0, 0) returns 0
    /// and indexing an empty list throws.
    /// </summary>
    public List<TitleSet> healthSetsSingle;
    public List<TitleSet> healthSetsMulti;

    public List<TitleSet> armorSetsSingle;
    public List<TitleSet> armorSetsMulti;

    public List<TitleSet> speedSetsSingle;
    public List<TitleSet> speedSetsMulti;

    public List<TitleSet> regenSetsSingle;
    public List<TitleSet> regenSetsMulti;

    public List<TitleSet> spawnSetsSingle;
    public List<TitleSet> spawnSetsMulti;

    public List<TitleSet> abilitySetsSingle;
    public List<TitleSet> abilitySetsMulti;

    public List<TitleSet> eliteModSetsSingle;
    public List<TitleSet> eliteModSetsMulti;

    /// <summary>
    /// mods[0] is read first, so the list must not be empty, and only the first mod receives a
    /// title.
    /// </summary>
    public void InitializeModTitles(List<EnemyEventMod> mods)
    {
        //Get the first Enemy Mod in the List
        EnemyEventMod mod = mods[0];

        TitleSet set = null;


        // Three mods take the else branch just as two do, so all groups larger than one share the
        // Multi lists.
        if (mods.Count == 1)
        {
            // If the first mod is none of these seven types, set stays null and SetTitle throws
            // when it reads its fields.
            if (mod is HealthEventMod)
                set = healthSetsSingle[Random.Range(0, healthSetsSingle.Count)];
            else if (mod is ArmorEventMod)
                set = armorSetsSingle[Random.Range(0, armorSetsSingle.Count)];
            else if (mod is SpeedEventMod)
                set = speedSetsSingle[Random.Range(0, speedSetsSingle.Count)];
            else if (mod is RegenEventMod)
                set = regenSetsSingle[Random.Range(0, regenSetsSingle.Count)];
            else if (mod is SpawnEnemiesMod)
                set = spawnSetsSingle[Random.Range(0, spawnSetsSingle.Count)];
            else if (mod is GiveEnemiesAbilityMod)
                set = abilitySetsSingle[Random.Range(0, abilitySetsSingle.Count)];
            else if (mod is ApplyEliteModifer)
                set = eliteModSetsSingle[Random.Range(0, eliteModSetsSingle.Count)];
        }
        else
        {
            if (mod is HealthEventMod)
                set = healthSetsMulti[Random.Range(0, healthSetsMulti.Count)];
            else if (mod is ArmorEventMod)
                set = armorSetsMulti[Random.Range(0, armorSetsMulti.Count)];
            else if (mod is SpeedEventMod)
                set = speedSetsMulti[Random.Range(0, speedSetsMulti.Count)];
            else if (mod is RegenEventMod)
                set = regenSetsMulti[Random.Range(0, regenSetsMulti.Count)];
            else if (mod is SpawnEnemiesMod)
                set = spawnSetsMulti[Random.Range(0, spawnSetsMulti.Count)];
            else if (mod is GiveEnemiesAbilityMod)
                set = abilitySetsMulti[Random.Range(0, abilitySetsMulti.Count)];
            else if (mod is ApplyEliteModifer)
                set = eliteModSetsMulti[Random.Range(0, eliteModSetsMulti.Count)];
        }


        SetTitle(mod, set);

    }

    void SetTitle(EnemyEventMod mod, TitleSet set)
    {
        mod.myModTitle = set.title;
        mod.myModSprite = set.sprite;
    }

}
