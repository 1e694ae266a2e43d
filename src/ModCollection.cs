/*
 * Picks a random group of enemy event mods in which every mod reports valid, then initialises
 * titles for all three mod lists of that group before returning it.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Enemy Mod Collection", menuName = "Enemy Mod Collection/Collection")]
public class EnemyModCollection : ScriptableObject
{
    public EmodTitleInitializer eModTitleInit;

    public List<EnemyModGroup> groups;

    public EnemyModGroup GetRandomModGroup()
    {
        bool validGroup = false;

        EnemyModGroup group = null;

        // Every mod's ModIsValid runs even after another one fails. In the shown mods that call
        // also re-rolls values, so the chosen group's mods keep the rolls from its last pass. The
        // loop repeats until a group passes, so groups must contain at least one group that can
        // pass.
        do
        {
            validGroup = true;

            EnemyModGroup possible = groups[Random.Range(0, groups.Count)];

            for(int i = 0; i < possible.mods1.Count; i++)
            {
                if(!possible.mods1[i].ModIsValid())
                {
                    validGroup = false;
                }
            }

            for(int i = 0; i < possible.mods2.Count; i++)
            {
                if(!possible.mods2[i].ModIsValid())
                {
                    validGroup = false;
                }
            }

            for(int i = 0; i < possible.mods3.Count; i++)
            {
                if(!possible.mods3[i].ModIsValid())
                {
                    validGroup = false;
                }
            }

            if(validGroup)
            {
                group = possible;
            }
        }while(group == null);


        eModTitleInit.InitializeModTitles(group.mods1);
        eModTitleInit.InitializeModTitles(group.mods2);
        eModTitleInit.InitializeModTitles(group.mods3);

        return group;
    }
}

[System.Serializable]
public class EnemyModGroup
{
    public List<EnemyEventMod> mods1;
    public List<EnemyEventMod> mods2;
    public List<EnemyEventMod> mods3;
}
