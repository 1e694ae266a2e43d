/*
 * Owns a divine tower's beams: how many it may have (beamCt), the DivineBeam instances, and the
 * picking flow that places them. Start registers with BeamTileManager and, after a short delay,
 * opens the picker at index 0 unless the tower is being loaded. Each PickBeamLocation creates a
 * beam if fewer than beamCt exist, moves the current beam, refreshes occupied tiles and advances
 * currentBeamIndex, then re-enters the picker for the next index. New beams receive this tower's
 * shared damage, attack-speed, support and on-hit groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DivineBeamHandler : MonoBehaviour
{
    [SerializeField] private GameObject beamPf;

    public int beamCt = 1;

    [SerializeField] public HexTile tile;
    public List<DivineBeam> beams;

    public Transform spiritBeamTransform;

    public Transform spiritObj;

    DamageGroup sharedDamageGroup;
    AttackSpeedGroup sharedAttackSpeedGroup;
    public DivineSupportGroup sharedSupportGroup;
    public DivineSupportGroup centerSupportGroup;
    OnHitGroup sharedOnHitGroup;

    public int currentBeamIndex;

    public bool isBeingLoaded;

    private void Awake()
    {
        tile = GetComponentInParent<HexTile>();
        sharedDamageGroup = GetComponent<DamageGroup>();   
        sharedAttackSpeedGroup = GetComponent<AttackSpeedGroup>();  
        sharedOnHitGroup = GetComponent<OnHitGroup>();    
    }

    private void Start()
    {
        BeamTileManager.beamHandlers.Add(this);
        BeamTileManager.SetOccupiedTiles();
        StartCoroutine(InitBeamLocation());

        tile.buildingTile.onSelected += HighlightBeamLocations;
        tile.buildingTile.onDeselected += DisableHighlights;
    }

    public void EnterBeamPickerAtIndex(int index)
    {
        currentBeamIndex = index;
		InputStateManager.EnterDivineBeamState(this);
		// The arrow appears only when a beam already exists at this index; a new index opens the
		// picker without it.
		if (beams.Count > 0 && currentBeamIndex < beams.Count)
        {
            TilePainter.I.uiArrowController.EnableController(beams[currentBeamIndex].transform, TilePainter.I.divineBeamGhost.transform);
        }
    }

    public void PickBeamLocation(HexTile tile)
    {
        // At most one beam is created per pick, and it must land at currentBeamIndex. With beamCt
        // 2 and one beam, the picker opens at 1, and this pick creates beams[1] and moves it.
        if (beams.Count < beamCt)
        {
            CreateBeam();
        }

        beams[currentBeamIndex].MoveBeam(tile);
        HighlightBeamLocations();
        BeamTileManager.SetOccupiedTiles();

        if (beams.Count == beamCt)
        {
            InputStateManager.resettable = true;
        }

        RotateTowardsBeam(tile);

        // After the last placement the index equals beamCt, which is the condition
        // BeamMover.OpenUpgrades waits for. With beamCt 1, the first pick moves the index from 0
        // to 1.
        if (currentBeamIndex < beamCt)
        {
            currentBeamIndex++;
            if (!isBeingLoaded)
            {
                InputStateManager.EnterDivineBeamState(this);
                if (beams.Count > 0 && currentBeamIndex < beams.Count)
                {
                    TilePainter.I.uiArrowController.EnableController(beams[currentBeamIndex].transform, TilePainter.I.divineBeamGhost.transform);
                }
            }
        }
    }

    public event Action onBeamCreated;

    public void CreateBeam()
    {
        DivineBeam b = Instantiate(beamPf, transform).GetComponent<DivineBeam>();



        // Assigned before the new beam's Start, where its damager and support handler read these
        // groups.
        b.sharedDamageGroup = sharedDamageGroup;
        b.sharedAttackSpeedGroup = sharedAttackSpeedGroup;
        b.sharedSupportGroup = sharedSupportGroup;
        b.centerSupportGroup = centerSupportGroup;
        b.sharedOnHitGroup = sharedOnHitGroup;

        // A count of 0 spawns no secondary beams but lays out any children already present.
        b.AddSecondaryBeam(0);

        beams.Add(b);

        onBeamCreated?.Invoke();
    }

    IEnumerator InitBeamLocation()
    {
        yield return new WaitForSeconds(.05f);

        if (isBeingLoaded) yield break;

        

        EnterBeamPickerAtIndex(0);
        // With no beams yet, resetting is blocked so the player has to place the first one.
        if (beams.Count == 0)
        {

            InputStateManager.resettable = false;
        }
        else
        {

            InputStateManager.ResetState();
        }
    }

    private void RotateTowardsBeam(HexTile tile)
    {
		// Atan2(dx, dz) gives the yaw from +Z toward +X, the same convention as a Y rotation, and
		// the turn is tweened over 0.5 s.
		float angle = Mathf.Atan2((tile.transform.position.x - spiritObj.position.x), (tile.transform.position.z - spiritObj.position.z)) * Mathf.Rad2Deg;
        LeanTween.rotateY(spiritObj.gameObject, angle, .5f).setEaseInOutCubic();
	}

    public void IncreaseBeamCountBy(int ct)
    {

        if (isBeingLoaded) return;

        beamCt += ct;
        
        InputStateManager.resettable = false;
        // The picker opens at the first unplaced index, and resetting stays blocked until
        // PickBeamLocation brings the count up to beamCt.
        EnterBeamPickerAtIndex(beams.Count);
    }

    private void HighlightBeamLocations()
    {
        for (int i = 0; i < beams.Count; i++)
        {
            TileHighlighter.I.SpecialHighlight(TileSpecialType.RANGETILE, beams[i].tile);
        }
    }

    private void DisableHighlights()
    {
        TileHighlighter.I.ClearAllSpecialsOf(TileSpecialType.RANGETILE);
    }

    private void OnDestroy()
    {
        BeamTileManager.beamHandlers.Remove(this);
        BeamTileManager.SetOccupiedTiles();
        // The tile or its building may already be gone during teardown, so unsubscribing is
        // skipped.
        if (tile == null || tile.buildingTile == null) return;
        tile.buildingTile.onSelected -= HighlightBeamLocations;
        tile.buildingTile.onDeselected -= DisableHighlights;
    }
}
