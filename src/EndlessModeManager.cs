using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using I2.Loc;

public class EndlessModeManager : MonoBehaviour
{
    public bool initOnStart;

    [Header("Seeding")]
    public int mySeed;

    [Header("References")]
    [SerializeField]
    private StageConstructor stageConstructor;
    [SerializeField]
    private ProgressSaver progSaver;
    [SerializeField]
    private StageData endlessStageData;
    [SerializeField]
    private WaveTracker waveTracker;
    [SerializeField]
    private EnemyPreview enemyPrev;

    [SerializeField]
    private int baseStageCount;

    [SerializeField]
    private List<GameObject> checkpointObjs;

    [SerializeField]
    private GameObject recordObj;
    [SerializeField]
    private GameObject scoringObj;
    [SerializeField]
    private TextMeshProUGUI recordTmp;

    [HideInInspector]
    public int EndlessStageNumber
    {
        // Counts only the stages played since endless mode began on top of baseStageCount.
        get => stageNumber - baseStageCount;
    }

    [HideInInspector]
    public bool isInEndlessMode = false;

    public int stageNumber;
    
    public event System.Action onNewEndlessStage;

    public static EndlessModeManager I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Called externally to start endless mode
    /// </summary>
    public void InitializeEndlessMode()
    {
        // REMOVE BLESSING TILE COUNT //
        TileBlesser.I.blessingsPerStage = 0;

        // SET STAGE NUMBER TO TOTAL //
        stageNumber = baseStageCount;

        // SET THE STAGE //
        HandleNewStage();

        // ACTIVATE ENDLESS MODE //
        isInEndlessMode = true;

        // SET SELECTED LEVEL TO ENDLESS MODE //
        WaveManager.I.selectedLevel = endlessStageData;

        waveTracker.UpdateTracker();

        // SAVE PROGRESS //
        progSaver.SaveProgress();

        // DO CHECKPOINTS //
        DisableCheckpoints();

        // SCORING UI //
        SetupScoringUI();
    }

    /// <summary>
    /// Restores a saved run: the stage is rebuilt from the stored seed, and the stage number is not
    /// incremented.
    /// </summary>
    public void InitializeEndlessMode(int seed, int stageNum)
    {
        TileBlesser.I.blessingsPerStage = 0;
        stageNumber = stageNum;
        mySeed = seed;
        stageConstructor.ConstructStage(endlessStageData, mySeed);
        enemyPrev.FillPanel();

        // ACTIVATE ENDLESS MODE //
        isInEndlessMode = true;
        WaveManager.I.selectedLevel = endlessStageData;

        waveTracker.UpdateTracker();

        // DO CHECKPOINTS //
        DisableCheckpoints();

        // SCORING UI //
        SetupScoringUI();
    }

    public void HandleNewStage()
    {
        // RANDOMIZE STAGE SEED //
        SetSeed();

        // CONSTRUCT NEW STAGE //
        stageConstructor.ConstructStage(endlessStageData, mySeed);

        // INCREASE STAGE NUMBER //
        stageNumber++;
        // The endless stage data always reports stage 0, wave 0, so elite mods indexed by
        // stageNumber use their first entry.
        endlessStageData.stageNumber = 0;
        endlessStageData.waveNumber = 0;
        enemyPrev.FillPanel();

        // CALL STAGE DIFFICULTY SCALING EVENT //
        onNewEndlessStage?.Invoke();
    }

    #region RANDOMIZATION

    /// <summary>
    /// Sets a random seed for this run.
    /// </summary>
    private void SetSeed()
    {
        // The maximum is exclusive for the int overload of Random.Range, so seeds run from 0 to
        // 9999998.
        mySeed = Random.Range(0, 9999999);
    }
    #endregion

    /// <summary>
    /// Disables all checkpoints
    /// </summary>
    private void DisableCheckpoints()
    {
        for (int i = 0; i < checkpointObjs.Count; i++)
        {
            checkpointObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets up the stat-tracking UI window
    /// </summary>
    private void SetupScoringUI()
    {
        StartCoroutine(DelayedScoringSetup());
    }

    IEnumerator DelayedScoringSetup()
    {
        // Waits a frame so the UI is switched after the other setup done this frame.
        yield return new WaitForEndOfFrame();

        scoringObj.SetActive(false);
        recordObj.SetActive(true);

        EndlessScore score = EndlessScore.GetCurrentHighScore();

        string result = LocalizationManager.GetTranslation("UI.ENDLESSMODE.CURRENTRECORD");

        if(score == null)
            result += " " + LocalizationManager.GetTranslation("UI.ENDLESSMODE.CURRENTRECORD.NORECORD");
        else
            result += string.Format(" {0}-{1}", score.stage + 1, score.wave + 1);

        recordTmp.SetText(result);
    }
}
