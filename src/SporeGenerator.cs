/*
 * Per-trap spore counter; trapHandler must be assigned before Start, as CreateTrap does. During a
 * wave, FixedUpdate adds a generation every genRateGroup.secondsPerAttack of fixed time, and the
 * global generation event adds more. All changes pass through ChangeCountBy, which refreshes the
 * label and raises onCountChange. The count resets to the handler's initialSporeCount at the start
 * and end of each wave.
 */
using TMPro;

using UnityEngine;

using UnityEngine.UI;



public class SporeGenerator : MonoBehaviour

{

    public AttackSpeedGroup genRateGroup;

    public MushroomTrapHandler trapHandler;

    private float timeSinceLastGeneration;



    [Space]

    public int sporeCount;

    /// <summary>
    /// Reset to the initial count, so it includes the starting spores as well as those generated.
    /// SporeBasedDamage reads it.
    /// </summary>
    public int sporesGeneratedThisWave;

    public TextMeshProUGUI countTmp;



    string invalidTileString = "!";



    private MushroomTrap myTrap;



    public delegate void GetTransform(Transform t);

    public GetTransform onGenerateGetTransform;





    public delegate void SporeGeneration(int amt);

    public SporeGeneration onGenerateSpore;



    private void Awake()

    {

        myTrap = GetComponent<MushroomTrap>();

    }



    private void Start()

    {

        ResetSporeCount();

        GlobalSporeGenerator.I.onGlobalGeneration += GenerateSpore;

        WaveManager.I.onStartWave += ResetSporeCount;

        WaveManager.I.onEndWave += ResetSporeCount;

    }



    private void FixedUpdate()

    {

        if(!WaveManager.I.waveHasStarted)

            return;



        // The while loop catches up when one step spans several intervals. With an interval of 0.5
        // and 1.2 seconds elapsed, two generations run and the timestamp advances by 1.0, carrying
        // 0.2 over.
        while (Time.fixedTime - timeSinceLastGeneration > genRateGroup.secondsPerAttack)

        {

            GenerateSpore();

            timeSinceLastGeneration += genRateGroup.secondsPerAttack;

        }

    }



    public event System.Action onCountChange;



    public void ChangeCountBy(int ct)

    {

        sporeCount += ct;

        UpdateTmp();

        onCountChange?.Invoke();

    }



    public void GenerateSpore(int multiplier = 1)

    {

        int amt = trapHandler.sporesPerGeneration * multiplier;

        ChangeCountBy(amt);

        // Counts the added amount even when a multiplier is used.
        sporesGeneratedThisWave += amt;

        onGenerateSpore?.Invoke(amt);

        onGenerateGetTransform?.Invoke(transform);

    }



    private void ResetSporeCount()

    {

        sporeCount = trapHandler.initialSporeCount;

        sporesGeneratedThisWave = sporeCount;

        UpdateTmp();

        // Restarts the generation clock, so time spent between waves produces no backlog of
        // spores.
        timeSinceLastGeneration = Time.fixedTime;

    }



    public void UpdateTmp()

    {

        // On an invalid location the label shows invalidTileString in red instead of the count.
        if(myTrap.locationIsValid)

        {

            countTmp.SetText(sporeCount.ToString());

            countTmp.color = Color.white;

            return;

        }



        countTmp.SetText(invalidTileString);

        countTmp.color = Color.red;

    }



    private void OnDestroy()

    {

        WaveManager.I.onStartWave -= ResetSporeCount;

        WaveManager.I.onEndWave -= ResetSporeCount;

        GlobalSporeGenerator.I.onGlobalGeneration -= GenerateSpore;

    }

}
