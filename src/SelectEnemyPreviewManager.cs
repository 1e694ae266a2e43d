/*
 * Shows the enemies of a given wave in a fixed list of preview items, after enabling the video
 * player object and animating the panel in. DisablePreviews hides the panel, and turns the video
 * players off only once a wave has started.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectEnemyPreviewManager : MonoBehaviour
{
    [SerializeField] private EnemyPreview              enemyPrev;
    [SerializeField] private MoveablePanel             prevPanel;
    [SerializeField] private List<SelectEnemyPrevItem> prevItemList;

    public void EnableAtWave(int waveNum)
    {
        enemyPrev.SetVideoPlayers(true);

        prevPanel.AnimateIn();

        Dictionary<EnemyStats, int> enemyTypeCt = WaveManager.I.selectedLevel.GetEnemyTypeCount(waveNum);

        int prevItemCt = 0;
        foreach (KeyValuePair<EnemyStats, int> item in enemyTypeCt)
        {
            prevItemList[prevItemCt++].FillItem(item.Key, item.Value);

            // When every item is in use, any remaining types are dropped with a warning and the
            // method returns; there are no unused items left to hide.
            if (prevItemCt == prevItemList.Count) { Debug.LogWarning("Not enough enemy preview cards!"); return; }
        }

        // Hides the items left over, so 3 types with 5 items hides items 3 and 4.
        while (prevItemCt < prevItemList.Count)
        {
            prevItemList[prevItemCt++].DisableItem();
        }
    }

    public void DisablePreviews()
    {
        // Before a wave has started, the video players are left on.
        if (WaveManager.I.waveHasStarted) enemyPrev.SetVideoPlayers(false);
        prevPanel.AnimateOut();
    }
}
