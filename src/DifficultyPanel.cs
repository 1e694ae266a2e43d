/*
 * Runs the difficulty selection screen. Choosing a difficulty shows its panel, outline and
 * animator state and plays its particle effect. It then shows the endless scoreboard, or the
 * modifier tabs and list for the Diablo difficulty. Chosen modifiers live in selectedModifiers,
 * mirrored by each selector's active state and by the select-all or deselect-all button.
 * Confirming passes both to the level selector. SetChaosOrbs fills completion markers and scores
 * from saved map progress.
 */
using System.Collections.Generic;
using CerberusPub;
using MEC;
using UnityEngine;

public class DifficultyPanel : MonoBehaviour
{
  public MoveablePanel diffPanel;
  public List<GameObject> panelObjs;
  public List<GameObject> outlineObjs;
  public List<Animator> animators;
  public GameObject confirmGo;
  public ToggleableGameobjectSet diabloModLockSet;
  private DifficultySettings selectedDiff;
  public List<DifficultyModifier> selectedModifiers;
  public List<DifficultyModSelector> modSelectors;
  [SerializeField] private AnarchyUiIndicator anarchyIndicator;
  [SerializeField] private List<ToggleableGameobjectSet> impSets;
  [SerializeField] private List<ToggleableGameobjectSet> marauderSets;
  [SerializeField] private List<ToggleableGameobjectSet> baronSets;
  [SerializeField] private List<ToggleableGameobjectSet> diabloSets;
  [SerializeField] private List<ToggleableGameobjectSet> diabloModSets;
  [SerializeField] private MoveablePanel diabloModPanel;
  [SerializeField] private List<ParticleSystem> selectionPsList;
  [SerializeField] private MoveablePanel scoreBoardPanel;
  [SerializeField] private List<EndlessScoreDisplayer> scoreBoard;

  public GameObject modsTabs;
  public GameObject modsSelectedOutline;
  public GameObject scoreSelectedOutline;
  
  public GameObject selectAllButton;
  public GameObject deselectAllButton;
  
  private void Start()
  {
    ClearDifficulty();
  }

  public void SetDifficulty(DifficultySettings diff, int index)
  {
    // The main panel animates in only on the first choice after a clear.
    if (selectedDiff == null)
    {
      diffPanel.AnimateIn();
    }

    confirmGo.SetActive(true);
    selectedDiff = diff;
    SetPanelIndex(index);
    // Any other difficulty drops the chosen modifiers, since the modifier tabs are shown only for
    // Diablo.
    if (diff.difficultyType != DifficultyType.Diablo)
    {
      SetToScoreboard();
      ClearModifiers();
    }
    else
    {
      SetToDiabloMods();
    }

    modsTabs.SetActive(diff.difficultyType == DifficultyType.Diablo);
    ResetSelectionPs();
    // index must be valid for panelObjs, outlineObjs, animators and selectionPsList alike.
    selectionPsList[index].Play();
  }

  public void SetModifier(DifficultyModifier mod, DifficultyModSelector selector)
  {
    // Works as a toggle: clicking a chosen modifier again removes it and deactivates its selector.
    if (selectedModifiers.Contains(mod))
    {
      selector.SetInactive();
      selectedModifiers.Remove(mod);
      SetModSelectionButtons();
      return;
    }
    selectedModifiers.Add(mod);
    selector.SetActive();
    SetModSelectionButtons();

  }

  public void ClearModifiers()
  {
    for (int i = 0; i < modSelectors.Count; i++)
    {
      modSelectors[i].SetInactive();
    }
    selectedModifiers.Clear();
    // Clearing modifiers also animates the modifier panel out.
    diabloModPanel.AnimateOut();
  }

  public void SetPanelIndex(int index)
  {
    for (int i = 0; i < panelObjs.Count; i++)
    {
      panelObjs[i].SetActive(false);
    }

    for (int i = 0; i < outlineObjs.Count; i++)
    {
      outlineObjs[i].SetActive(false);
    }

    for (int i = 0; i < animators.Count; i++)
    {
      animators[i].SetBool("Selected", false);
    }

    // Everything is switched off first, so exactly one entry stays shown.
    panelObjs[index].SetActive(true);
    outlineObjs[index].SetActive(true);
    animators[index].SetBool("Selected", true);
  }

  public void ClearDifficulty()
  {
    selectedDiff = null;
    diffPanel.AnimateOut();
    for (int i = 0; i < panelObjs.Count; i++)
    {
      panelObjs[i].SetActive(false);
    }

    for (int i = 0; i < outlineObjs.Count; i++)
    {
      outlineObjs[i].SetActive(false);
    }

    for (int i = 0; i < animators.Count; i++)
    {
      animators[i].SetBool("Selected", false);
    }

    confirmGo.SetActive(false);
    ClearModifiers();
  }

  public void ConfirmDifficulty()
  {
    // Nothing happens until a difficulty has been chosen.
    if (selectedDiff == null)
      return;
    // Modifiers are handed over before loading starts.
    LevelSelector.I.SetDifficultyModifiers(selectedModifiers);
    LevelSelector.I.StartLoading(selectedDiff);
  }

  public void SetChaosOrbs(MapProgData refData)
  {
    var data = MapProgLoader.LoadData(refData);
    SetToggleableSets(impSets, data.impCompleted);
    SetToggleableSets(marauderSets, data.marauderCompleted);
    SetToggleableSets(baronSets, data.baronCompleted);
    SetToggleableSets(diabloSets, data.diabloCompleted);
    // diabloModSets is indexed by the saved completion list, so that list must be no longer than
    // diabloModSets.
    for (int i = 0; i < data.diabloModCompletion.Count; i++)
    {
      diabloModSets[i].SetTo(data.diabloModCompletion[i]);
    }
    anarchyIndicator.SetAnarchyLevel(data);

    SetScores(data);

  }

  private void SetToggleableSets(List<ToggleableGameobjectSet> set, bool val)
  {
    for (int i = 0; i < set.Count; i++)
    {
      set[i].SetTo(val);
    }
  }

  public void SelectAllMods()
  {
    // Rebuilds the selection from scratch and adds only the modifiers of unlocked selectors.
    selectedModifiers.Clear();
    for (int i = 0; i < modSelectors.Count; i++)
    {
      if (modSelectors[i].unlocked)
      {
        modSelectors[i].SetActive();
        selectedModifiers.Add(modSelectors[i].myDifficultyMod);
      }
      else
      {
        modSelectors[i].SetInactive();
      }
    }
    SetModSelectionButtons();
  }

  public void DeselectAllMods()
  {
    for (int i = 0; i < modSelectors.Count; i++)
    {
      modSelectors[i].SetInactive();
    }
    selectedModifiers.Clear();
    SetModSelectionButtons();
  }
  
  private void SetScores(MapProgData map)
  {
    var scores = map.endlessScoreDict;
    for (int i = 0; i < scoreBoard.Count; i++)
    {
      // Entry i is passed key i - 3, so four entries get -3, -2, -1 and 0.
      scoreBoard[i].DisplayScore(scores,i - 3, false);
    }
  }

  public void ResetSelectionPs()
  {
    for (int i = 0; i < selectionPsList.Count; i++)
    {
      selectionPsList[i].Stop();
    }
  }

  public void SetToScoreboard()
  {
    scoreBoardPanel.AnimateIn();
    diabloModPanel.AnimateOut();
    scoreSelectedOutline.SetActive(true);
    modsSelectedOutline.SetActive(false);
  }

  public void SetToDiabloMods()
  {
    scoreBoardPanel.AnimateOut();
    diabloModPanel.AnimateIn();
    scoreSelectedOutline.SetActive(false);
    modsSelectedOutline.SetActive(true);
  }

  private void SetModSelectionButtons()
  {
    // Everything counts as selected only when the count equals the number of selectors. While any
    // selector is locked, select all leaves the select-all button showing.
    var isAllSelected = selectedModifiers.Count == modSelectors.Count;
    selectAllButton.SetActive(!isAllSelected);
    deselectAllButton.SetActive(isAllSelected);
  }

}
