/*
 * On each hit, adds one spore to every trap of myTrapHandler, a public field that must be assigned
 * before HandleHit runs.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Generate Spore On Hit")]
public class GenerateSporeOnHit : OnHitModifier, IUniqueModifier
{
    public MushroomTrapHandler myTrapHandler;

    public override void HandleHit(Enemy enemy)
    {
        for (int i = 0; i < myTrapHandler.traps.Count; i++)
        {
            myTrapHandler.traps[i].sporeGenerator.GenerateSpore(1);
        }
    }
}
