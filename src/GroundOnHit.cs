/*
 * On hit, grounds a flying enemy through Grounder, then refuses further grounding until cooldown
 * seconds have passed.
 */
using UnityEngine;
using System.Collections;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Ground")]
public class GroundOnHit : OnHitModifier
{
    public float cooldown;
    bool ready = true;
    float readyTime;

    public override void HandleHit(Enemy enemy)
    {
        if (ready || Time.time >= readyTime)
        {
            Grounder.I.GroundFlier(enemy);
            ready = false;
            readyTime = Time.time + cooldown;
            // The asset cannot run coroutines itself, so it borrows its on-hit group's
            // MonoBehaviour.
            onHitGroup.StartCoroutine(Cooldown());
        }
    }

    IEnumerator Cooldown()
    {
        yield return new WaitForSeconds(cooldown);
        // A later grounding has started a new cooldown, which this one must not cut short.
        if (Time.time >= readyTime)
            ready = true;
    }

    /// <summary>
    /// Clears any leftover cooldown flag when the asset is enabled.
    /// </summary>
    private void OnEnable()
    {
        ready = true;
    }
}
