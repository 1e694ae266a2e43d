/*
 * Scene singleton that applies a built challenge. It shows only the chosen spirits in the spirit
 * bar, creates the shrine as a child and initializes it from the challenge. BeginChallenge also
 * applies the difficulty modifiers; LoadSavedChallenge skips that step and has the shrine restore
 * its saved state instead. A second instance destroys its own GameObject in Awake.
 */
using UnityEngine;

public class ChallengeManager : MonoBehaviour
{
    public int testDayMod;

    [SerializeField] private Transform spiritBar;
    [SerializeField] private GameObject shrinePf;

    public DifficultySettings challengeDifficulty;

    public ChallengeShrine shrine;
    public bool isChallenge;
    public static ChallengeManager I;
    public bool testOnStart;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    private void Start()
    {

    }
    private void TestChallenge()
    {
        var constructor = GetComponentInChildren<ChallengeConstructor>();
        var challenge = constructor.ConstructChallenge(testDayMod);
        constructor.LogChallenge(challenge);
        BeginChallenge(challenge);

        // The test run starts at the first stage and wave with a very large life count.
        WaveManager.I.selectedLevel.stageNumber = 0;
        WaveManager.I.selectedLevel.waveNumber = 0;
        LifeTracker.I.Count = 999999;
    }

    public void BeginChallenge(ChallengeData challenge)
    {
        SetAvailableSpirits(challenge);
        SetDifficultyMods(challenge);
        CreateShrine();
        shrine.InitializeShrine(challenge);
        isChallenge = true;
    }

    public void LoadSavedChallenge(ChallengeData challenge)
    {
        SetAvailableSpirits(challenge);
        CreateShrine();
        shrine.InitializeShrine(challenge);
        shrine.LoadSavedState();
        isChallenge = true;
    }
    void SetAvailableSpirits(ChallengeData challenge)
    {
        var spirits = challenge.spirits;
        // A spirit slot is shown when its sibling index is in the challenge's set; slot 0 is
        // always in that set.
        foreach (Transform t in spiritBar)
        {
            var index = t.GetSiblingIndex();
            t.gameObject.SetActive(spirits.Contains(index));
        }
    }

    void SetDifficultyMods(ChallengeData challenge)
    {
        DifficultyManager.I.ApplyDifficultyModifier(challenge.diabloMods);
    }

    void CreateShrine()
    {
        shrine = Instantiate(shrinePf, transform).GetComponent<ChallengeShrine>();
    }
}
