/*
 * Flashes a green sprite when the enemy heals. Each heal sets alpha back to 1, and every physics
 * step lowers it by alphaAdjustmentValue.
 */
using UnityEngine;

public class HealthBarRegenAnimator : MonoBehaviour
{
    public SpriteRenderer ren;
    public float alphaAdjustmentValue;
    public EnemyHealth healthScript;

    float alpha;

    void Awake()
    {
        healthScript.onHeal += StartRegenAnim;
    }

    void FixedUpdate()
    {
        // With a value of 0.05, a flash fades out over 20 fixed steps.
        alpha -= alphaAdjustmentValue;
        ren.color = new Color(0f, 0.5f, 0f, alpha);
    }

    void StartRegenAnim()
    {
        alpha = 1f;
    }

    void OnDisable()
    {
        alpha = 0f;
    }

    void OnDestroy()
    {
        healthScript.onHeal -= StartRegenAnim;
    }
}
