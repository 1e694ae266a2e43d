/*
 * This lifts a grounded enemy 10 units over one second, stuns it for the effect's time and marks
 * it as a flier. At the end it eases back to the stored ground position and clears the flag.
 * Enemies that already fly are left alone.
 */
using UnityEngine;

public class Knockup : Effect
{
    private Vector3 groundPos;
    private bool knockedUp;
    public Knockup(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
    }

    public override void HandleEffect()
    {
        if (targetEnemy.stats.isFlier)
        {
            return;
        }
        // This records that this instance made the changes, so EndEffect never clears the flag of
        // a real flier.
        knockedUp = true;
        targetEnemy.stats.isFlier = true;
        targetEnemy.movement.crowdControl.AddStun(timeLeft, false);

        groundPos = targetEnemy.colliderModel.transform.localPosition;

        Vector3 targetPos = targetEnemy.colliderModel.transform.localPosition + new Vector3(0, 10f, 0);

        AnimateKnockup(targetPos);

    }

    private void AnimateKnockup(Vector3 targetPos)
    {
        LeanTween.moveLocal(targetEnemy.colliderModel.gameObject, targetPos, 1f).setEaseOutCirc();
    }

    public override void EndEffect()
    {
        if (!knockedUp) return;

        targetEnemy.stats.isFlier = false;

        AnimateKnockup(groundPos);
    }
}
