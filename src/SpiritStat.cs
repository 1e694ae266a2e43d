/*
 * Base asset for one spirit stat, holding labels, an icon, two formatted value texts and a hook
 * that binds upgrade modules.
 */
using UnityEngine;

public abstract class SpiritStat : ScriptableObject
{
    public string statLabelShort;
    public string statLabelLong;
    public Sprite statIcon;

    public abstract string GetStatValueLong();

    public abstract string GetStatValueShort();

    public abstract void InitializeReferences(UpgradeHandler modules);
}
