/*
 * Test hooks that trigger the end-of-game victory or defeat handling; defeat first sets the stage
 * number to one below the given stage.
 */
using UnityEngine;

public class ExpTester : MonoBehaviour
{
    public void TestVictory()
    {
        GameEndHandler.I.HandleVictory();
    }

    public void TestDefeat(int stageLostAt)
    {
        WaveManager.I.selectedLevel.stageNumber = stageLostAt - 1;
        GameEndHandler.I.HandleDefeat();
    }
}
