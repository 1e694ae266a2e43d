/*
 * Applies a list of modifiers to the parent upgrade handler while the tower has no enemy in range,
 * and removes them once one appears. A coroutine started in Start polls the range handler every
 * 0.2 seconds. modsAreApplied stops repeat applications, while removal runs on every poll that
 * finds enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ApplyModsWhenIsolated : MonoBehaviour
{
    public List<Modifier> isolatedModifiers;

    UpgradeHandler myUpgradeHandler;

    RangeHandler myRangeHandler;

    WaitForSeconds waitTime = new WaitForSeconds(0.2f);

    bool modsAreApplied;

    Coroutine checkCo;

    private void Start()
    {
        SetReferences();
        checkCo = StartCoroutine(CheckForEnemies());
        
    }

    IEnumerator CheckForEnemies()
    {
        while (true)
        {
            if(myRangeHandler.GetEnemies().Count == 0)
            {
                ApplyMods();
            }
            else
            {
                RemoveMods();
            }
            yield return waitTime;
        }
    }

    void ApplyMods()
    {
        if (modsAreApplied) { return; }
        // AddNewModifier can run before Start, so references are fetched on demand here and in
        // RemoveMods.
        if (myUpgradeHandler == null)
        {
            SetReferences();
        }
        for (int i = 0; i < isolatedModifiers.Count; i++)
        {            
            myUpgradeHandler.ApplyModifier(isolatedModifiers[i]);
        }
        modsAreApplied = true;
    }

    void RemoveMods()
    {
        if (myUpgradeHandler == null)
        {
            SetReferences();
        }
        for (int i = 0; i < isolatedModifiers.Count; i++)
        {
            myUpgradeHandler.RemoveModifier(isolatedModifiers[i]);
        }
        modsAreApplied = false;
    }

    public void AddNewModifier(Modifier newMod)
    {
        // Removing the set and reapplying it with the new entry leaves every modifier applied, the
        // new one included. The next poll removes them again if enemies are in range.
        RemoveMods();
        isolatedModifiers.Add(newMod);
        ApplyMods();
    }

    void SetReferences()
    {
        myRangeHandler = GetComponent<RangeHandler>();
        myUpgradeHandler = GetComponentInParent<UpgradeHandler>();
    }

    private void OnDestroy()
    {
        StopCoroutine(checkCo);
    }



}
