/*
 * Applies the beam's support modifiers to towers on tiles around the beam and, when includeMyTiles
 * is set, around this tower as well. Shared modifiers go to every supported tower; centre
 * modifiers go only to a tower standing on the beam's own tile. Each change is
 * remove-then-reapply: RemoveModifiers strips the stored modifiers from the current tower list
 * before either the list or the modifiers change, so no modifier stacks twice on a tower. The
 * tower list rebuilds on beam moves, tile paints and tower sales, and the modifier copies rebuild
 * when either support group signals a change.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeamSupportHandler : MonoBehaviour
{
    public List<BuildingTile> supportedSpirits;

    [SerializeField] DivineBeam beam;
    private DivineVFXHandler vfxHandler;

    [SerializeField] HexTile beamTile;

    [SerializeField] public bool includeMyTiles;

    HexTile myTile;

    public DivineSupportGroup sharedSupportGroup;
    public DivineSupportGroup mySupportGroup;
    public List<Modifier> modifiers;
    public List<Modifier> centerModifiers;


    private void Awake()
    {
        // This subscription runs before SetTile, which is added in Start. On a move the list is
        // first rebuilt for the old tile and then again once SetTile updates beamTile.
        if (beam != null) beam.onMove += SetSpirits;
        TilePainter.I.onBuildingPainted += SetSpirits;
        TowerSeller.I.onSellTower += SetSpirits;
        vfxHandler = GetComponent<DivineVFXHandler>();
        myTile = GetComponentInParent<HexTile>();
    }

    private void Start()
    {
        // The beam's groups are read here rather than in Awake because DivineBeamHandler assigns
        // them after Instantiate, which runs Awake before that assignment and Start after it.
        sharedSupportGroup = beam.sharedSupportGroup;
        mySupportGroup = beam.centerSupportGroup;
        sharedSupportGroup.onModifierChange += SetModifiers;
        mySupportGroup.onModifierChange += SetModifiers;

        beamTile = beam.tile;
        beam.onMove += SetTile;
        SetSpirits();
        SetModifiers();
    }

    private void ApplyModifiers()
    {
        RemoveModifiers();
        for (int i = 0; i < supportedSpirits.Count; i++)
        {
            UpgradeHandler u = supportedSpirits[i].upgradeHandler;
            for (int j = 0; j < modifiers.Count; j++)
            {
                u.ApplyModifier(modifiers[j]);
            }

            // Only a tower on the beam's own tile also gets the centre modifiers.
            if (supportedSpirits[i].myTile == beamTile)
            {
                for (int j = 0; j < centerModifiers.Count; j++)
                {
                    u.ApplyModifier(centerModifiers[j]);
                }
            }
        }
    }

    public void SetSpirits()
    {
        // Until a beam tile is known, paint and sale events collect nothing.
        if (beamTile == null) return;
        RemoveSpirits();

        List<HexTile> supportTiles = HexGrid.inst.TilesInRange(beamTile, 1);

        for (int i = 0; i < supportTiles.Count; i++)
        {
            if (supportTiles[i].buildingTile != null && !supportedSpirits.Contains(supportTiles[i].buildingTile)) supportedSpirits.Add(supportTiles[i].buildingTile);
        }

        if (includeMyTiles)
        {
            var myTiles = HexGrid.inst.TilesInRange(myTile, 1);
            // The tower's own tile is left out of this ring.
            myTiles.Remove(myTile);
            for (int i = 0; i < myTiles.Count; i++)
            {
                // A tower near both the beam and this tower is listed once.
                if (myTiles[i].buildingTile != null && !supportedSpirits.Contains(myTiles[i].buildingTile)) supportedSpirits.Add(myTiles[i].buildingTile);
            }
        }

        ApplyModifiers();
    }

    public void SetTile()
    {
        beamTile = beam.tile;
        SetSpirits();
    }

    public void RemoveSpirits()
    {
        RemoveModifiers();
        supportedSpirits.Clear();
    }

    private void SetModifiers()
    {
        RemoveModifiers();

        // Copies are kept so that a later change to a group's list cannot alter what
        // RemoveModifiers strips. If modifier M is added, the old copy without M is removed, then
        // the new copy with M is applied.
        this.modifiers = new List<Modifier>(sharedSupportGroup.modifiers);

        this.centerModifiers = new List<Modifier>(mySupportGroup.modifiers);

        ApplyModifiers();
    }

    private void RemoveModifiers()
    {
        for (int i = 0; i < supportedSpirits.Count; i++)
        {
            UpgradeHandler u = supportedSpirits[i].upgradeHandler;
            for (int j = 0; j < modifiers.Count; j++)
            {
                u.RemoveModifier(modifiers[j]);
            }

            for (int j = 0; j < centerModifiers.Count; j++)
            {
                u.RemoveModifier(centerModifiers[j]);
            }
        }
    }

    public void ActivateMyTiles()
    {
        includeMyTiles = true;
        SetSpirits();
    }

    private void OnDestroy()
    {
        sharedSupportGroup.onModifierChange -= SetModifiers;
        mySupportGroup.onModifierChange -= SetModifiers;
        TilePainter.I.onBuildingPainted -= SetSpirits;
        TowerSeller.I.onSellTower -= SetSpirits;
        // Supported towers lose this beam's modifiers when the handler is destroyed.
        RemoveSpirits();
    }
}
