/*
 * Builds one challenge for a day offset and shows it as a menu entry. InitializeChallenge first
 * asks the constructor for the challenge using dayModifier, then waits until the end of the frame
 * before filling the UI from it, so SetupUI always sees myChallenge already set. Selecting the
 * entry passes it to both the LevelSelector and the ChallengeSelectionManager.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeMenuItem : MonoBehaviour, IGameMenuItem
{
    public ChallengeData myChallenge;
    public int dayModifier;

    [SerializeField] Image myImage;
    [SerializeField] GameObject selectedObj;
    [SerializeField] GameObject savedGameObj;
    [SerializeField] List<GameObject> completedObjs;
    [SerializeField] TextMeshProUGUI scoreTmp;
    [SerializeField] TextMeshProUGUI endlessTmp;

    [SerializeField] ChallengeConstructor constructor;

    public void InitializeChallenge()
    {
        GetChallenge();
        // The coroutine is hosted by LevelSelector.I, so it depends on that object staying active
        // rather than this one.
        LevelSelector.I.StartCoroutine(DelayedUISetup());
    }

    void GetChallenge()
    {
        myChallenge = constructor.ConstructChallenge(dayModifier);
    }

    IEnumerator DelayedUISetup()
    {
        yield return new WaitForEndOfFrame();

        SetupUI();
    }

    void SetupUI()
    {
        myImage.sprite = myChallenge.shrineType.shrineSprite;

        bool isInProgress = myChallenge.saveData.isInProgress;
        savedGameObj.SetActive(isInProgress);

        bool isCompleted = ProgressionManager.I.challengeCompletionHandler.ChallengeIsCompleted(myChallenge);

        for (int i = 0; i < completedObjs.Count; i++)
        {
            completedObjs[i].SetActive(isCompleted);
        }
        
        // Score and endless text are filled only for completed challenges; otherwise those fields
        // keep whatever they showed before.
        if(!isCompleted)
        {
            return;
        }

        scoreTmp.SetText(myChallenge.saveData.highScore.ToString("N0"));

        if(myChallenge.saveData.endlessScore != null)
        {
            // Stage and wave are stored zero-based and shown one-based, so stage 2, wave 0
            // displays as "3-1".
            endlessTmp.SetText($"{myChallenge.saveData.endlessScore.stage + 1}-{myChallenge.saveData.endlessScore.wave + 1}");
        }
    }

    public void SetSelected(bool val)
    {
        selectedObj.SetActive(val);
    }

    public void SelectLevel()
    {
        LevelSelector.I.SetChallenge();
        ChallengeSelectionManager.I.SetChallenge(this);
    }

    public void FinalizeSelection()
    {

    }

    public void SelectLoadedGame()
    {
    }
}
