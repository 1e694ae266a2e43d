/*
 * Raises a tower's damage in stages while it keeps attacking, and drops it back to the first stage
 * when attacking stops. HandleTowerMod applies its own copy of damageMod, starts the RampLoop
 * coroutine and hooks the attack handler's start and stop events. It also begins ramping at once
 * if enough targets are already present. RampLoop adds a stage every incrementDelay seconds of
 * ramping, with each stage's damage read from damageArr, and events report each step, reaching the
 * last stage, and stopping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Damage/Damage While In Combat")]
public class GainDamageWhileInCombat : TowerModifier, IUniqueModifier
{
    public float incrementDelay = 1f;
    public DamageModifier damageMod;
    public int[] damageArr;

    private float counter = 0f;
    private bool ramping = false;
    private int stageIndex = 0;

    private WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    private AttackHandler myAttackHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        counter = 0f;
        ramping = false;
        // The field is reassigned to the copy, so later stage changes edit the instance that was
        // applied rather than the asset.
        damageMod = Instantiate(damageMod);
        mono.GetComponent<UpgradeHandler>().ApplyModifier(damageMod);
        myAttackHandler = mono.GetComponent<AttackHandler>();
        mono.StartCoroutine(RampLoop());
        myAttackHandler.onStartAttacking += BeginRamp;
        myAttackHandler.onStopAttacking += StopRamp;
        CheckIfAttacking(mono);
        mono.GetComponent<LaserModelUpgradeHandler>().laserVfxController.SetRampScript(this);
    }

    void BeginRamp()
    {
        counter = 0f;
        ramping = true;
    }
    public event System.Action onStopRamp;
    void StopRamp()
    {
        stageIndex = 0;
        SetDamageStage();
        ramping = false;
        onStopRamp?.Invoke();
    }

    public delegate void IncrementEvent(int index);
    public event IncrementEvent onIncrement;
    public event System.Action onMax;
    void IncrementStage()
    {
        // Stages stop at the last entry of damageArr: with 4 entries they run from 0 to 3, and
        // onMax fires when stage 3 is reached.
        if (stageIndex == damageArr.Length - 1) return;
        stageIndex++;
        SetDamageStage();
        onIncrement?.Invoke(stageIndex);
        if (stageIndex == damageArr.Length -1)
        {
            onMax?.Invoke();
        }
    }
    void SetDamageStage()
    {
        damageMod.damage = damageArr[stageIndex];
    }

    private IEnumerator RampLoop()
    {
        while (true)
        {
            while (ramping)
            {
                while (counter < incrementDelay)
                {
                    // Time advances by 0.02 per fixed step, so an incrementDelay of 1 adds a stage
                    // every 50 fixed steps while ramping lasts.
                    counter += 0.02f;
                    yield return fixedWait;
                    if (!ramping) break;
                }
                // Subtracting keeps any overshoot for the next stage. If ramping ended mid-count,
                // no stage is added, and BeginRamp resets the counter later.
                counter -= incrementDelay;
                if (ramping)
                {
                    IncrementStage();
                }
            }
            // While not ramping, the loop waits one frame per pass instead of spinning.
            yield return null;
        }
    }

    private void CheckIfAttacking(MonoBehaviour mono)
    {
        RangeHandler rangeHandler = mono.GetComponent<RangeHandler>();
        TargetingHandler targetingHandler = mono.GetComponent<TargetingHandler>();
        List<Enemy> enemies = rangeHandler.GetEnemies();
        // Ramping starts here only when more than one valid target is already in range.
        if (targetingHandler.GetAllValidTargets(enemies).Count > 1)
        {
            BeginRamp();
        }
    }

    private void OnDestroy()
    {
        myAttackHandler.onStartAttacking -= BeginRamp;
        myAttackHandler.onStopAttacking -= StopRamp;
    }
}
