/*
 * Serializable data for one placement bonus tier: its modifiers, description text and model
 * upgrade.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlacementBonusTier
{
    public List<Modifier> modifiers;
    [TextArea]
    public string tierDesc;
    public ModelUpgrade modelUpgrade;
}
