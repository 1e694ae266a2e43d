/*
 * Base asset for a player-side event mod with a description, an effect and a validity check.
 */
using UnityEngine;

public abstract class PlayerEventMod : ScriptableObject
{
    [HideInInspector] public string myModTitle;
    [HideInInspector] public Sprite myModSprite;

    public abstract string ModDesc { get; }
    

    public abstract void ApplyPlayerMod();

    public abstract bool ModIsValid();
}
