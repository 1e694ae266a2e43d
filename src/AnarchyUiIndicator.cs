/*
 * Shows a map's saved anarchy level by marking one toggle set complete and writing the level as
 * text. It runs on Start and again whenever a map is passed in.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class AnarchyUiIndicator : MonoBehaviour
{
    public MapProgData myMap;
    
    public TextMeshProUGUI indicatorTmp;
    
    public List<ToggleableGameobjectSet> objSets;
    
    private void Start()
    {
        SetAnarchyLevel();
    }

    private void SetAnarchyLevel()
    {
        if (myMap == null)
            return;

        for (int i = 0; i < objSets.Count; i++)
        {
            objSets[i].SetIncomplete();
        }
        
        // The saved level is used directly as an index: level 2 marks objSets[2] complete and
        // shows "2", so it must be below objSets.Count.
        int lastLevel = MapProgLoader.LoadData(myMap).anarchyLevel;
        
        objSets[lastLevel].SetComplete();

        if (indicatorTmp != null)
        {
            indicatorTmp.SetText(lastLevel.ToString());
        }
    }

    public void SetAnarchyLevel(MapProgData map)
    {
        myMap = map;
        
        SetAnarchyLevel();
    }
}
