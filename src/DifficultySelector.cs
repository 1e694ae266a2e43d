/*
 * Button handler that passes its difficulty settings and index to the difficulty panel.
 */
using UnityEngine;

public class DifficultySelector : MonoBehaviour
{
  public DifficultyPanel diffPanel;
  public DifficultySettings myDifficulty;
  public int difficultyIndex;

  public void SelectDifficulty()
  {
    diffPanel.SetDifficulty(myDifficulty,difficultyIndex);
  }
}
