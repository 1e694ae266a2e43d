/*
 * Asset type whose subclasses build a new Wave on each call.
 */
using UnityEngine;

public abstract class EndlessWave : ScriptableObject
{
    public abstract Wave CreateWave();
}
