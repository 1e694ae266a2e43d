/*
 * Owns a tower's clones and the placement flow for them. BeginCloneCreation puts input into
 * cloning state at the next free slot. Each chosen tile then goes to HandleCloneTileSelection,
 * which creates a clone while below cloneCt, moves the clone at currentCloneIndex and advances the
 * index. InputStateManager.resettable stays false until the clone count reaches cloneCt. Each
 * clone's onMove is forwarded as onCloneMoved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiritCloneHandler : MonoBehaviour
{
    

    public int placementRange;
    public GameObject clonedModel;
    public int cloneCt;
    public bool checkForInstantiatedPrefabs;
    public List<string> prefabNames;
    public bool isBeingLoaded;

    public List<SpiritClone> clones;
    public HexTile mainTile;

    public int currentCloneIndex;
    SpiritCloneCreator cloneCreator;

    private void Start()
    {
        mainTile = GetComponentInParent<HexTile>();
        cloneCreator = new SpiritCloneCreator(this);
    }
    public void BeginCloneCreation()
    {
        // Starting at clones.Count targets the slot that the next new clone will fill.
        EnterCloneMoverAtIndex(clones.Count);
        InputStateManager.resettable = false;
    }

    public event System.Action onCloneAdded;
    public void AddNewClone(SpiritClone newClone)
    {
        if(checkForInstantiatedPrefabs)
        {
            // Copies children of this handler whose names are listed into the clone's module
            // object, which exists by now because InitializeClone built it before calling here.
            CheckForPrefabs(newClone);
        }

        newClone.onMove += CallCloneMoved;

        clones.Add(newClone);
        onCloneAdded?.Invoke();
    }
    void CheckForPrefabs(SpiritClone newClone)
    {
        for (int i = 0; i < prefabNames.Count; i++)
        {
            Transform prefab = transform.Find(prefabNames[i]);
            if(prefab != null)
            {
                var obj = Instantiate(prefab, newClone.transform.Find("Clone Tower Modules"));
                obj.name = prefabNames[i];
            }
        }
    }
    /// <summary>
    /// Creates a clone only while under the cap. Either way, the clone at currentCloneIndex is then
    /// moved, if that index is still a clone's; once it reaches cloneCt every slot is filled.
    /// </summary>
    public void HandleCloneTileSelection(HexTile tile)
    {
        // Example with cloneCt 2, one clone and index 1: a clone is created (count 2) and moved
        // onto the same tile, resettable becomes true and the index becomes 2. No arrow is shown,
        // since 2 is not below 2.
        if(clones.Count < cloneCt)
        {
            cloneCreator.CreateCloneAt(tile);
        }
        if(currentCloneIndex < clones.Count)
        {
            clones[currentCloneIndex].MoveTo(tile);
        }

        if(clones.Count == cloneCt)
        {
            InputStateManager.resettable = true;
        }

        if(currentCloneIndex < cloneCt)
        {
            currentCloneIndex++;

            if (!isBeingLoaded)
            {
                InputStateManager.EnterCloningState(this);
                
                // The arrow appears only when the next index names an existing clone, which means
                // repositioning rather than creating.
                if (clones.Count > 0 && currentCloneIndex < clones.Count)
                {
                    TilePainter.I.uiArrowController.EnableController(clones[currentCloneIndex].transform, TilePainter.I.ghostHandler.selectedFollower.transform);
                }
            }
        }
    }
    public void IncreaseMaxCloneCt()
    {
        // During loading the cap is not raised here.
        if (isBeingLoaded) { return; }
        cloneCt++;
        BeginCloneCreation();
    }
    public void EnterCloneMoverAtIndex(int index)
    {
        
        currentCloneIndex = index;
        InputStateManager.EnterCloningState(this);

        // The arrow is shown only when every clone exists, so it marks moving an existing clone.
        if (clones.Count > 0 && currentCloneIndex < clones.Count && cloneCt == clones.Count)
        {
            TilePainter.I.uiArrowController.EnableController(clones[currentCloneIndex].transform, TilePainter.I.ghostHandler.selectedFollower.transform);
        }
    }

    public event System.Action onCloneMoved;
    public void CallCloneMoved()
    {
        onCloneMoved?.Invoke();
    }

    public void BeginDelayedCloneCreation()
    {
        StartCoroutine(DelayedCloneCreation());
    }
    /// <summary>
    /// Waits ten frames before starting placement.
    /// </summary>
    IEnumerator DelayedCloneCreation()
    {
        for (int i = 0; i < 10; i++)
        {
            yield return null;
        }
        BeginCloneCreation();
    }

    private void OnDestroy()
    {
        for (int i = 0; i < clones.Count; i++)
        {
            clones[i].onMove -= CallCloneMoved;
        }
    }
}
