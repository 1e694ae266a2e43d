/*
 * Editor-created asset describing one enemy kind: base stats, optional per-stage stat tables,
 * flags, abilities, display data and model prefab, read by EnemyStatSetter when an enemy spawns.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Enemy Stats", menuName = "Enemy/Stats")]
public class EnemyStats : ScriptableObject
{
    public string ID;
    public string enemyLabel;
    /// <summary>
    /// Looks up the translated name under the key prefix ENEMY.LABELS. followed by enemyLabel.
    /// </summary>
    public string EnemyLabelTranslated => I2.Loc.LocalizationManager.GetTranslation("ENEMY.LABELS." + this.enemyLabel);

    public int health;
    public float healthMulti = 1;
    public int regenPerSecond;
    public int armor;
    public float speed;

    public bool scalesToStage;
    public List<int> healthScales;
    public List<int> regenScales;
    public List<int> armorScales;

    public bool isFlier;
    public int soulValue;
    [HideInInspector] public bool isElite;
    public List<EnemyAbility> abilities;

    //Abilities
    public bool hasAbility;
    public string abilityName;
    [TextArea] public string abilityDesc;
    public Sprite abilityIcon;
    public int armorPerStage;
    public int regenPerStage;

    public EnemyCollider model;
    public RenderTexture portraitImage;


    public void ScaleToStage(int stage)
    {
        // Overwrites health, regen and armor on this instance; stage must be a valid index into
        // all three tables.
        health = healthScales[stage];
        regenPerSecond = regenScales[stage];
        armor = armorScales[stage];
    }
   

}
