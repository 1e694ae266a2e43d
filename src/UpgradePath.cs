/*
 * Serializable list of upgrades with a flag, hidden in the inspector, that marks whether the path
 * is invested.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UpgradePath
{
    public List<Upgrade> upgrades = new List<Upgrade>();

    [HideInInspector] public bool isInvested = false;

}
