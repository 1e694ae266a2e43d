/*
 * Owns the traps that one building tile supplies and walks the player through placing them one at
 * a time. Start hooks the tile's select and deselect events for highlighting. After a short delay
 * it opens the picker at index 0 through EnterTrapPickerAtIndex. MushroomTrapState then calls
 * PickTrapLocation on each valid click, which creates or moves the trap at currentTrapIndex and
 * advances the index until it reaches trapCount. When no free tile exists within trapRange, the
 * owed traps are built on parentTile and flagged invalid instead. Every new trap is handed this
 * handler's damage, attack-speed, on-hit and spore-rate groups.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class MushroomTrapHandler : MonoBehaviour

{

    /// <summary>
    /// Instantiated by CreateTrap for each trap, parented under this handler.
    /// </summary>
    [SerializeField] private GameObject trapPf;

    [SerializeField] private GameObject megaTrapPf;

    public HexTile parentTile;

    /// <summary>
    /// Traps in creation order. currentTrapIndex indexes into this list, and Count compared with
    /// trapCount tells how many traps are still owed.
    /// </summary>
    public List<MushroomTrap> traps;

    public MegaTrap megaTrap;

    /// <summary>
    /// Hex range around parentTile in which free tiles are counted and offered to the picker.
    /// </summary>
    public int trapRange;

    /// <summary>
    /// Number of traps this handler should own. IncreaseMaxTrapCountBy raises it, and the picker
    /// keeps running until currentTrapIndex reaches it.
    /// </summary>
    public int trapCount;



    /// <summary>
    /// Raised by InvokeSporeRelease.
    /// </summary>
    public event System.Action onTrapTrigger;



    [Header("Mod Groups")]

    #region Mod Groups

    public DamageGroup damageGroup;

    public OnHitGroup onHitGroup;

    public AttackSpeedGroup attackSpeedGroup;

    public AttackSpeedGroup sporeGenRateGroup;

    public ArcherAllAttacker allAttacker;

    public RangeHandler archerRangeHandler;

    public int initialSporeCount;

    public int sporesPerGeneration;

    public int maxSporeReleasePerTrigger;

    public SporeProjectile sporeProjPf;

    public bool shootSporesAtFliers;

    public bool releaseAllSpores;



    /// <summary>
    /// GetSporeDamageRange adds bonusRangePerSpore once per released spore to this base value.
    /// </summary>
    public float baseReleaseDamageRange;

    public float bonusRangePerSpore;

    #endregion

    [Header("Other Upgrades")] public bool attackAllOnMaxTrapTrigger; //Brood Emperor

    private TrapGeneratorAnimator genAnimator;

    public Material[] newTrapMat = null;

    public VFX newTrapExp = null;

    public VFX newTrapHit = null;



    private bool deathCloudEnabled;



    /// <summary>
    /// Slot the picker is currently placing. It equals trapCount once every placement is done,
    /// which is what MushroomTrapState checks to reset.
    /// </summary>
    public int currentTrapIndex;



    /// <summary>
    /// While set, IncreaseMaxTrapCountBy and the startup coroutine return without opening the
    /// picker.
    /// </summary>
    [HideInInspector] public bool isBeingLoaded; //SERIALIZATION LISTENER



    private void Awake() {

        parentTile = GetComponentInParent<HexTile>();

        genAnimator = GetComponent<TrapGeneratorAnimator>();

    }



    private void Start()

    {

        // Both subscriptions are removed again in OnDestroy.
        parentTile.buildingTile.onSelected += HighlightTrapLocations;

        parentTile.buildingTile.onDeselected += DisableHighlights;

        StartCoroutine(InitTrapLocation());

    }



    /// <summary>
    /// Appends the new trap to traps, so callers can find it at index traps.Count - 1. Callers that
    /// set currentTrapIndex to traps.Count first can then address it through currentTrapIndex.
    /// </summary>
    public void CreateTrap(HexTile tile)

    {

        MushroomTrap trap = Instantiate(trapPf, transform).GetComponent<MushroomTrap>();

        trap.myTile = tile;

        trap.damager.damageGroup = damageGroup;

        trap.damager.attackSpeedGroup = attackSpeedGroup;

        trap.damager.onHitGroup = onHitGroup;

        trap.sporeGenerator.genRateGroup = sporeGenRateGroup;

        trap.sporeGenerator.trapHandler = this;

        trap.MoveTo(tile);



        // Material and VFX overrides apply only when set. A null or empty material array leaves
        // the prefab's materials.
        if(newTrapMat != null && newTrapMat.Length > 0)

        {

            trap.GetComponentInChildren<MeshRenderer>().materials = newTrapMat;

        }



        if(newTrapExp != null)

        {

            trap.damager.triggerVfx = newTrapExp;

        }

        

        if(newTrapHit != null)

        {

            trap.damager.hitVfx = newTrapHit;

        }



        // Registered with the generator animator before being added to the list.
        genAnimator.AddTrap(trap);



        traps.Add(trap);

    }



    public void CreateMegaTrap()

    {

        // Gives both the mega trap and its debuffer a back-reference to this handler.
        megaTrap = Instantiate(megaTrapPf, transform).GetComponent<MegaTrap>();

        megaTrap.myTrapHandler = this;

        megaTrap.debuffer.myTrapHandler = this;

    }



    /// <summary>
    /// A missing trap is created on the clicked tile first. The trap at currentTrapIndex is then
    /// moved there and marked valid. Example: trapCount 2, no traps, index 0. The click creates
    /// trap 0, the index becomes 1, and the picker reopens for slot 1.
    /// </summary>
    public void PickTrapLocation(HexTile tile) //Upon selecting tile for replanting trap

    {

        if(traps.Count < trapCount)

        {

            CreateTrap(tile);

        }



        traps[currentTrapIndex].MoveTo(tile);

        traps[currentTrapIndex].SetLocationValidityTo(true);

        

        // Once every owed trap exists, the input state may be reset again.
        if(traps.Count == trapCount)

        {

            InputStateManager.resettable = true;

        }



        if(currentTrapIndex < trapCount)

        {

            currentTrapIndex++; //So we don't fire again

            // An index equal to trapCount means every slot is placed, so the method returns
            // without reopening the picker.
            if(currentTrapIndex >= trapCount)

                return;



            // When the next owed trap has no free tile to go to, it is built on parentTile,
            // flagged invalid, and picking stops.
            if(traps.Count < trapCount && MushroomTrapState.GetAvailableTileCount(parentTile, trapRange) == 0)

            {

                CreateTrap(parentTile);

                traps[currentTrapIndex].SetLocationValidityTo(false);

                InputStateManager.resettable = true;

                return;

            }



            InputStateManager.EnterMushroomTilePicker(this);



            // The guide arrow is shown only when a trap already exists at this slot, which is the
            // case when relocating rather than creating.
            if(traps.Count > 0 && currentTrapIndex < traps.Count)

            {

                TilePainter.I.uiArrowController.EnableController(traps[currentTrapIndex].transform, TilePainter.I.mushTrapGhost.transform);

            }

        }

    }



    //If in Release All Spores mode, release all spores. Otherwise, release either the determined max # or the # of spores present - whichever is lower

    public int GetSporeReleaseCount(int currentSporeCt) => releaseAllSpores ? currentSporeCt : Mathf.Clamp(currentSporeCt, 0, maxSporeReleasePerTrigger);



    //Get the damage range upon release, based on base range and the number of spores consumed

    public float GetSporeDamageRange(float spores) => baseReleaseDamageRange + (bonusRangePerSpore * spores);



    #region Trap Logic

    public void IncreaseMaxTrapCountBy(int ct)

    {

        // Does nothing while isBeingLoaded is set.
        if(isBeingLoaded)

            return;



        trapCount += ct;

        // Blocks input reset until the new traps are placed. PickTrapLocation and the no-free-tile
        // path set it back to true.
        InputStateManager.resettable = false;

        // Opens the picker at the first new slot, so existing traps stay put. Example: 2 traps, ct
        // 1, gives trapCount 3 and the picker opens at index 2.
        EnterTrapPickerAtIndex(traps.Count);

    }



    public void HandleNoValidTiles() //If we're not near enough to a valid tile, the movement controller will return the tile the trap is powering

    {

        if (parentTile == null)

        {

            parentTile = GetComponentInParent<HexTile>();

        }



        // An index past the list means there is no trap to move yet.
        if (currentTrapIndex >= traps.Count)

            return;



        traps[currentTrapIndex].MoveTo(parentTile);

        traps[currentTrapIndex].SetLocationValidityTo(false);

    }



    public void CreateInvalidTrap() //Create a wonky trap that uses trap tiles and can't generate

    {

        CreateTrap(parentTile);

        // Works because callers set currentTrapIndex to traps.Count beforehand, so the indexed
        // trap is the one just created.
        traps[currentTrapIndex].SetLocationValidityTo(false);

    }

    #endregion



    #region Action Invokers

    public void InvokeMaxSporeRelease() //If Brood Emperor's Hull's supply is maxed, invoke max spore release

    {

        if(attackAllOnMaxTrapTrigger)

        {

            // Runs only when the Brood Emperor flag is set.
            allAttacker.AttackAll(true, true);

        }

    }



    public void InvokeSporeRelease() => onTrapTrigger?.Invoke();



    /// <summary>
    /// Sets the slot to place. It then either fills all owed traps as invalid ones, when no free
    /// tile exists, or opens the tile picker.
    /// </summary>
    public void EnterTrapPickerAtIndex(int index)

    {

        currentTrapIndex = index;



        // No free tile means the owed traps are built on parentTile and marked invalid instead of opening
        // the picker.
        if (traps.Count < trapCount && MushroomTrapState.GetAvailableTileCount(parentTile, trapRange) == 0)

        {

            // Each pass points the index at the next empty slot before CreateInvalidTrap, which
            // marks traps[currentTrapIndex]. Example: 1 of 3 traps placed creates invalid traps at
            // indices 1 and 2.
            while (traps.Count < trapCount)

            {

                currentTrapIndex = traps.Count;

                CreateInvalidTrap();

            }

            InputStateManager.resettable = true;

            return;

        }



        InputStateManager.EnterMushroomTilePicker(this);



        if (traps.Count > 0 && currentTrapIndex < traps.Count)

        {

            TilePainter.I.uiArrowController.EnableController(traps[currentTrapIndex].transform, TilePainter.I.mushTrapGhost.transform);

        }

    }



    public void AllGenerate() //Invoked when queen is purchased

    {

        for(int i = 0; i < traps.Count; i++)

        {

            // Each trap's generator adds one generation of sporesPerGeneration spores.
            traps[i].sporeGenerator.GenerateSpore();

        }

    }



    public void EnableDeathClouds()

    {

        for(int i = 0; i < traps.Count; i++)

        {

            traps[i].GetComponent<DeathCloud>().EnableDeathCloud();

        }



        // Recorded so OnDestroy unregisters from DeathCloudManager only if this handler was
        // registered.
        deathCloudEnabled = true;

        DeathCloudManager.I.AddActiveCloud(this);

    }

    #endregion



    #region Tile Logic



    //Wait briefly to make sure all building tiles are filled out

    private IEnumerator InitTrapLocation()

    {

        yield return new WaitForSeconds(0.05f);



        // While loading, no picker is opened at all.
        if(isBeingLoaded)

        {

            yield break;

        }



        EnterTrapPickerAtIndex(0);



        // With no traps the picker is waiting for the first placement, so resetting input is
        // blocked. Otherwise the input state is reset.
        if(traps.Count == 0)

        {

            InputStateManager.resettable = false;

        }

        else

        {

            InputStateManager.ResetState();

        }

    }



    private void HighlightTrapLocations() //While the building tower's upgrade panel is open, we want to highlight all its trap locations

    {

        // Marks each trap's tile with the range highlight.
        for (int i = 0; i < traps.Count; i++)

        {

            TileHighlighter.I.SpecialHighlight(TileSpecialType.RANGETILE, traps[i].myTile);

        }

    }



    private void DisableHighlights()

    {

        TileHighlighter.I.ClearAllSpecialsOf(TileSpecialType.RANGETILE);

    }



    private void OnDestroy()

    {

        if (deathCloudEnabled)

        {

            DeathCloudManager.I.RemoveActiveCloud(this);

        }



        // The tile events are unsubscribed only if the tile and its building are still present.
        if (parentTile == null || parentTile.buildingTile == null)

            return;



        parentTile.buildingTile.onSelected -= HighlightTrapLocations;

        parentTile.buildingTile.onDeselected -= DisableHighlights;

    }



    #endregion

}
