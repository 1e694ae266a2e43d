/*
 * Holds, as an editor-created asset, the base stats, per-stage armor and regen increments, display
 * data, model prefab and abilities of one endless-mode enemy type; it has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Endless Enemy", menuName = "Endless Mode Data/Enemy Type")]
public class EndlessEnemyType : ScriptableObject
{
    [Header("Base Stats")]
    public float healthMultiplier;
    public float baseSpeed;
    public int baseArmor;
    public int baseRegen;

    [Header("Stage Scaling")]
    public int armorPerStage;
    public int regenPerStage;

    [Header("Model")]
    public string label;
    public RenderTexture portraitImage;
    public EnemyCollider model;

    [Header("Abilities")]
    public List<EnemyAbility> abilities;

    public bool hasAbility;
    public string abilityName;
    [TextArea] public string abilityDesc;
    public Sprite abilityIcon;

}
