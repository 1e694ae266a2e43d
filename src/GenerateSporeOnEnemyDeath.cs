/*
 * Ties spore generation to enemy deaths. Once HandleTowerMod has run, every enemy that dies inside
 * the tower's range makes each of the tower's mushroom traps generate amount spores.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Generate Spores on Enemy Death")]
public class GenerateSporeOnEnemyDeath : TowerModifier, IUniqueModifier
{
    public int amount;

    private MushroomTrapHandler myTrapHandler;
    private RangeHandler myRangeHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myTrapHandler = mono.GetComponentInChildren<MushroomTrapHandler>();

        if (myTrapHandler == null)
        {
            Debug.LogError("Error: Mushroom trap handler not found!");
            return;
        }
        

        myRangeHandler = mono.GetComponent<RangeHandler>();

        // HandleGeneration runs once for each death event from this listener, and OnDestroy
        // detaches it from the same listener.
        myRangeHandler.deathListener.onEnemyDiedInRange += HandleGeneration;
    }

    private void HandleGeneration(Enemy e)
    {
        for (int i = 0; i < myTrapHandler.traps.Count; i++)
        {
            myTrapHandler.traps[i].sporeGenerator.GenerateSpore(amount);
        }
    }

    private void OnDestroy()
    {
        myRangeHandler.deathListener.onEnemyDiedInRange -= HandleGeneration;
    }


}
