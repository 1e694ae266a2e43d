/*
 * Serializable base type for each shrine's saved state, which ShrineSaveData stores as its
 * shrineStatus.
 */
using UnityEngine;

[System.Serializable]
public class ShrineStatus
{
    public ShrineStatus()
    {

    }
}
