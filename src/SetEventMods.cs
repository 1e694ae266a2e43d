/*
 * A tutorial action that replaces the player mod collections, the enemy mod collections or both.
 * The target is the EventModSelector on the same object as EventWaveManager, and the new contents
 * come from the lists configured on this asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Deactivate Upgrade Panel", menuName = "Tutorial/Actions/Set Event Mods")]
public class SetEventMods : TutorialAction
{
    public bool setPlayer, setEnemy;
    public List<PlayerModCollection> pMods;
    public List<EnemyModCollection> eMods;
    public override void DoAction()
    {
        EventModSelector selector = EventWaveManager.I.GetComponent<EventModSelector>();

        // Each flagged side is cleared and refilled in order, so an empty list leaves it with
        // none; an unflagged side keeps its contents. Items go into the selector's own lists,
        // which remain separate list objects from pMods and eMods.
        if (setPlayer)
        {
            selector.playerModCollections.Clear();
            for(int i = 0; i < pMods.Count; i++)
            {
                selector.playerModCollections.Add(pMods[i]);
            }
        }

        if (setEnemy)
        {
            selector.enemyModCollections.Clear();
            for (int i = 0; i < eMods.Count; i++)
            {
                selector.enemyModCollections.Add(eMods[i]);
            }
        }
    }
}
