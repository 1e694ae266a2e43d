/*
 * Asset listing the upgrades of one tier; upgrades lead onward through their nextTier.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Upgrade Tier", menuName = "Upgrades/Tier")]
public class UpgradeTier : ScriptableObject
{ 
    public List<Upgrade> upgrades = new List<Upgrade>();
 
}
