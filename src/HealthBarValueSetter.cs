/*
 * Scales the health fill horizontally to current health over max health on each damage and heal
 * event. For example, 30 of 120 health gives an x scale of 0.25. On damage it also passes the old
 * and new widths to the damage animator.
 */
using UnityEngine;

public class HealthBarValueSetter : MonoBehaviour
{
    [SerializeField] EnemyHealth healthScript;
    [SerializeField] Transform healthFillTransform;
    [SerializeField] HealthBarDamageAnimator damageAnimator;

    void Awake()
    {
        healthScript.onDamage += UpdateValueDamage;
        healthScript.onHeal += UpdateValueHeal;
    }

    void UpdateValueDamage()
    {
        // Both values are cast to float so the division does not truncate to 0.
        float num = (float)healthScript.currentHealth / (float)healthScript.maxHealth;
        // The old width is read here, before the scale is changed on the next line.
        damageAnimator.BeginAnimation(healthFillTransform.localScale.x, num);
        healthFillTransform.localScale = new Vector3(num, 1f, 1f);
    }

    void UpdateValueHeal()
    {
        float x = (float)healthScript.currentHealth / (float)healthScript.maxHealth;
        healthFillTransform.localScale = new Vector3(x, 1f, 1f);
    }

    void OnEnable()
    {
        // The bar starts full each time it is enabled.
        healthFillTransform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        healthScript.onDamage -= UpdateValueDamage;
        healthScript.onHeal -= UpdateValueHeal;
    }
}
