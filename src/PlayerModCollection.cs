/*
 * Holds groups of three player mod lists and returns a random group whose mods all pass
 * ModIsValid, after setting up their titles.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Player Mod Collection", menuName = "Player Mod Collection/Collection")]
public class PlayerModCollection : ScriptableObject
{
    public PmodTitleInitializer pModTitleInit;

    public List<PlayerModGroup> groups;

    public virtual PlayerModGroup GetRandomModGroup()
    {
        bool foundValidGroup;           // is group valid (no invalid mods)
        PlayerModGroup chosenGroup = null;

        // Redraws at random until a group passes, so at least one group must have every mod valid
        // for the loop to end; a group may be drawn again after failing.
        while (chosenGroup == null)
        {
            foundValidGroup = true;
            PlayerModGroup cGroup = groups[Random.Range(0, groups.Count)];

            // Every mod in the group is checked even after one fails, so each mod's ModIsValid
            // runs; some mods pick their targets inside that call.
            for (int mod = 0; mod < cGroup.mods1.Count; mod++)
            {
                if (!cGroup.mods1[mod].ModIsValid())
                {
                    foundValidGroup = false;
                }
            }
            for (int mod = 0; mod < cGroup.mods2.Count; mod++)
            {
                if (!cGroup.mods2[mod].ModIsValid())
                {
                    foundValidGroup = false;
                }
            }
            for (int mod = 0; mod < cGroup.mods3.Count; mod++)
            {
                if (!cGroup.mods3[mod].ModIsValid())
                {
                    foundValidGroup = false;
                }
            }

            if (foundValidGroup)
                chosenGroup = cGroup;
        }

        pModTitleInit.InitializeModTitles(chosenGroup.mods1);
        pModTitleInit.InitializeModTitles(chosenGroup.mods2);
        pModTitleInit.InitializeModTitles(chosenGroup.mods3);

        return chosenGroup;
    }
}

[System.Serializable]
public class PlayerModGroup
{
    public List<PlayerEventMod> mods1;
    public List<PlayerEventMod> mods2;
    public List<PlayerEventMod> mods3;
}
