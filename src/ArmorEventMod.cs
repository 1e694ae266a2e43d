/*
 * Rolls an armor bonus for enemies and applies it to EnemyStatSetter for the current event. When
 * marked permanent, ApplyPermanently also feeds the bonus into EndlessScaler. ModIsValid must run
 * first so that armorMod and the description hold the rolled value.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "Armor Mod", menuName = "Event Mods/Enemy/Armor")]
public class ArmorEventMod : EnemyEventMod, IPermanentEnemyMod
{
    public Vector2 range;

    public int armorMod;

    public bool isPermanent = false;

    public override string ModDesc
    {
        get
        {
            if(isPermanent)
            {
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ARMOR.PERMANENT"), armorMod);
            }
            else
            {
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ARMOR.TEMP"), armorMod);
            }
        }
    }

    public override void ApplyEnemyMod()
    {
        EnemyStatSetter.I.armorModifier = armorMod;
    }

    public void ApplyPermanently()
    {
        if(!isPermanent)
        {
            return;
        }

        EndlessScaler.I.ScaleArmorBy(armorMod);
    }

    public override void ClearEnemyMod()
    {
        EnemyStatSetter.I.armorModifier = 0;
    }

    public override bool ModIsValid()
    {
        // The cast truncates the float roll toward zero, so a roll of 3.8 gives armor 3.
        armorMod = (int)Random.Range(range.x, range.y);

        return true;
    }
}
