/*
 * Makes one of every attackCount attacks reach every enemy in range. It counts onAttack events
 * from the AttackHandler. At attackCount−1 counted attacks it raises TargetingHandler.targetCount
 * by 999, and it lowers the count again on the next counted attack. Applying the modifier again to
 * a tower that already has one updates the existing instance, so a second listener is not
 * subscribed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Attack Every Enemy In Range After X Attacks")]
public class AttackAllAfterXAttacks : TowerModifier, IUniqueModifier
{
    TargetingHandler tar;
    AttackHandler atk;

    public int attackCount;
    int counter;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        AttackAllAfterXAttacks oldMod = CheckForOldMod(mono);
        if (oldMod != null)
        {
            // When the old instance has its bonus active, because its counter sits at
            // attackCount−1, the bonus is taken off before the counter resets. Otherwise the extra
            // 999 targets would remain.
            if (oldMod.counter > 0 && oldMod.counter == oldMod.attackCount - 1)
            {
                oldMod.RemoveTargetCount();
            }
            oldMod.attackCount = attackCount;
            oldMod.counter = 0;
            return;
        }

        InitializeMod(mono);
    }

    public void InitializeMod(MonoBehaviour mono)
    {
        tar = mono.GetComponent<TargetingHandler>();
        atk = mono.GetComponent<AttackHandler>();
        atk.onAttack += TrackAttack;
    }

    void TrackAttack(Enemy e)
    {
        // Example: with attackCount 4, the third counted attack adds the bonus, and the fourth
        // removes it and sets the counter back to 0.
        counter++;
        if(counter == attackCount - 1)
        {
            AddTargetCount();
        }
        else if(counter >= attackCount)
        {
            RemoveTargetCount();
            counter = 0;
        }
    }

    void AddTargetCount()
    {
        tar.targetCount += 999;
    }
    void RemoveTargetCount()
    {
        tar.targetCount -= 999;
    }

    AttackAllAfterXAttacks CheckForOldMod(MonoBehaviour mono)
    {
        UpgradeHandler upHandler = mono.GetComponent<UpgradeHandler>();

        for (int i = 0; i < upHandler.towerModifiers.Count; i++)
        {
            // Returns the first AttackAllAfterXAttacks found in the handler's modifier list.
            AttackAllAfterXAttacks mod = upHandler.towerModifiers[i] as AttackAllAfterXAttacks;

            if(mod != null)
            {
                return mod;
            }
        }

        return null;
    }

    private void OnDestroy()
    {
        atk.onAttack -= TrackAttack;
    }
}
