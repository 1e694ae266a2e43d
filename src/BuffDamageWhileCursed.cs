/*
 * Tower upgrade that raises the damage of the spirits this tower supports in proportion to how
 * many enemies currently carry its curse. It builds private copies of a support modifier, a damage
 * multiplier and an energy-drain debuff, and hangs the debuff on the tower's CurseApplier. That
 * debuff calls ApplyBuff and RemoveBuff as enemies gain or lose it. A second copy of the upgrade
 * only updates the per-curse value of the one already installed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Buff Damage While Cursed")]
public class BuffDamageWhileCursed : TowerModifier, IUniqueModifier
{
    public float multiPerCurse;
    public VFX buffVfx;
    public SupportModifier blankSuppMod;
    public DamageMultiplier blankDamageMulti;
    public EnergyDrainDebuff blankDrainDebuff;
    /// <summary>
    /// Number of enemies currently holding the drain debuff; ApplyBuff raises it and RemoveBuff
    /// lowers it.
    /// </summary>
    private int curseCounter = 0;
    private SupportModifier suppMod;
    private DamageMultiplier damageMulti;
    private EnergyDrainDebuff drainDebuff;
    private SupportGroup mySupportGroup;
    private UpgradeHandler myUpgradeHandler;
    private CurseApplier myApplier;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();

        // This check runs before the applier and group lookups, so a repeat upgrade exits without
        // creating a second debuff.
        if (OldModModified())
            return;

        myApplier = mono.GetComponent<CurseApplier>();
        mySupportGroup = mono.GetComponent<SupportGroup>();

        SetupDebuff();
        // Passing false stores the exact instance that SetupDebuff has just wired to this script,
        // rather than a fresh copy of it.
        myApplier.AddDebuff(drainDebuff, false);
        // Keeps the multiplier current whenever the handler reports a modifier change.
        myUpgradeHandler.onModifierChange += CalculateDamage;
    }

    private void CalculateDamage()
    {
        // For example, 0.05 per curse with 4 cursed enemies gives 0.2.
        damageMulti.damageMultiplier = multiPerCurse * curseCounter;
    }

    public void ApplyBuff()
    {
        curseCounter++;
        CalculateDamage();
        HandleBuffVfx();
    }

    public void RemoveBuff()
    {
        curseCounter--;
        CalculateDamage();
    }

    private void HandleBuffVfx()
    {
        // Plays the effect 3 units above each supported spirit, and only when a curse is added,
        // not when one ends.
        for (int i = 0; i < mySupportGroup.supportedSpirits.Count; i++)
        {
            buffVfx.Play(mySupportGroup.supportedSpirits[i].transform.position + new Vector3(0f, 3f, 0f));
        }
    }

    private void SetupDebuff()
    {
        // Copies are made so that the shared assets are not edited; mySupportGroup must already be
        // set before this runs.
        damageMulti = Instantiate(blankDamageMulti);
        drainDebuff = Instantiate(blankDrainDebuff);
        suppMod = Instantiate(blankSuppMod);

        suppMod.supportMod = damageMulti;
        drainDebuff.damageScript = this;
        mySupportGroup.AddModifier(suppMod);
    }

    private bool OldModModified()
    {
        var mods = myUpgradeHandler.towerModifiers;

        for (int i = 0; i < mods.Count; i++)
        {
            // If any BuffDamageWhileCursed is already in the handler's list, that one takes the
            // new per-curse value and recomputes its multiplier.
            if (mods[i] is BuffDamageWhileCursed m)
            {
                m.multiPerCurse = multiPerCurse;
                m.CalculateDamage();
                return true;
            }
        }

        return false;
    }

    private void OnDestroy()
    {
        // Removes the subscription made in HandleTowerMod.
        myUpgradeHandler.onModifierChange -= CalculateDamage;
    }
}
