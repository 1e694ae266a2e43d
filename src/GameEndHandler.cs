/*
 * Singleton that ends a game: victory or defeat sets the matching EndGameManager state, then
 * raises its outcome event followed by onGameEnd. Defeat also clears playerIsAlive and stops enemy
 * movement.
 */
using System;
using UnityEngine;

public class GameEndHandler : MonoBehaviour
{
    public static GameEndHandler I;
    public bool playerIsAlive;
    public event Action onGameEnd;
    public event Action onVictory;
    public event Action onDefeat;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public void SetGameInProgress()
    {
        playerIsAlive = true;
    }

    public void HandleVictory()
    {
        if (TutorialDirector.I.isTutorial)
        {
            EndGameManager.I.SetEndGameState(EndGameState.Tutorial);
        }
        else
        {
            EndGameManager.I.SetEndGameState(EndGameState.Victory);
        }
        // With no selected level, victory stops here: save data is not reset and neither event is
        // raised.
        if (LevelSelector.I.selectedLevel == null) return;

        LevelSelector.I.selectedLevel.saveData.Reset();
        onVictory?.Invoke();
        onGameEnd?.Invoke();
    }

    public void HandleDefeat()
    {
        EndGameManager.I.SetEndGameState(EndGameState.Defeat);
        playerIsAlive = false;
        EnemyCollection.StopEnemyMovement();
        onDefeat?.Invoke();
        onGameEnd?.Invoke();
    }
}
