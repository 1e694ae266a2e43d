/*
 * A tutorial action whose DoAction loads nothing; it only registers this asset with
 * EndGameManager. StartLoad then selects nextLevel and begins loading it with the stored
 * difficulty.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Action", menuName = "Tutorial/Actions/Set Next Level")]
public class SetNextLevel : TutorialAction
{
    public LevelData nextLevel;
    public DifficultySettings difficulty;

    public override void DoAction()
    {
        EndGameManager.I.setNextLevelAction = this;
    }

    public void StartLoad()
    {
        LevelSelector.I.SetLevel(nextLevel);
        LevelSelector.I.StartLoading(difficulty);
    }
}
