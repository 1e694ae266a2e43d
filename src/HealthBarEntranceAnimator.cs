/*
 * Shows an enemy's health bar once the enemy starts moving, and hides it on death or when
 * disabled. On showing, it sizes the fill for elite or normal enemies. A separate parent object
 * follows the global show-health-bars setting, so the bar is visible only when both allow it.
 * Subscriptions made in Awake are removed in OnDestroy.
 */
using UnityEngine;

public class HealthBarEntranceAnimator : MonoBehaviour
{
    [SerializeField] Enemy enemy;
    [SerializeField] EnemyHealth healthScript;
    [SerializeField] EnemyMovement movementScript;
    [SerializeField] GameObject parentObj;
    [SerializeField] GameObject settingsParentObj;
    [SerializeField] Transform fillsTransform;
    [SerializeField] Vector3 normalScale;
    [SerializeField] Vector3 eliteScale;

    void Awake()
    {
        movementScript.onMovementStart += EnableHealthBar;
        healthScript.onDeath += DisableHealthBar;

        CanvasPanelManager.I.settingsManager.onShowHpBarToggled += CheckVisibilitySettings;
        // Applies the setting immediately so visibility is right before any toggle.
        CheckVisibilitySettings();
    }

    void EnableHealthBar()
    {
        parentObj.SetActive(value: true);
        // The scale is chosen again each time the bar appears, reading the enemy's current elite
        // flag.
        SetSize();
    }

    void SetSize()
    {
        if (enemy.stats.isElite)
        {
            fillsTransform.localScale = eliteScale;
        }
        else
        {
            fillsTransform.localScale = normalScale;
        }
    }

    void DisableHealthBar()
    {
        parentObj.SetActive(value: false);
    }

    void CheckVisibilitySettings()
    {
        settingsParentObj.SetActive(SettingsManager.showHealthBars);
    }

    void OnDestroy()
    {
        movementScript.onMovementStart -= EnableHealthBar;
        healthScript.onDeath -= DisableHealthBar;

        CanvasPanelManager.I.settingsManager.onShowHpBarToggled -= CheckVisibilitySettings;
    }

    void OnDisable()
    {
        // The bar stays hidden after a disable until the next onMovementStart.
        DisableHealthBar();
    }
}
