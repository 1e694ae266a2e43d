/*
 * A placed beam that holds its tile and the upgrade groups its handler assigns, and stays
 * registered with BeamTileManager for its lifetime. MoveBeam raises onMove, which the enemy
 * finder, support handler and spirit finders listen to so they can rebuild. AddSecondaryBeam
 * spawns child beams wired to this beam's enemy finder, and SetBeamPositions spaces a transform's
 * children evenly on a circle.
 */
using System.Collections.Generic;
using UnityEngine;

public class DivineBeam : MonoBehaviour
{
    public HexTile tile;

    public GameObject secBeamPf;

    public Transform secBeamTransform;

    public BeamRotator beamRotator;

    public DamageGroup sharedDamageGroup;
    public AttackSpeedGroup sharedAttackSpeedGroup;
    public DivineSupportGroup sharedSupportGroup;
    public DivineSupportGroup centerSupportGroup;
    public OnHitGroup sharedOnHitGroup;

    public DamageGroup secDamageGroup;
    public AttackSpeedGroup secAttackSpeedGroup;
    public DivineSupportGroup secSupportGroup;

    public DivineUpgradeHandler mainUpgradeHandler;
    public DivineUpgradeHandler secUpgradeHandler;

    BeamEnemyDamager enemyDamager;

    [SpaceAttribute][SerializeField] public BeamSupportHandler supportHandler;

    public event System.Action onMove;

    BeamEnemyFinder myEnemyFinder;

    private void Awake()
    {
        BeamTileManager.beams.Add(this);
        enemyDamager = GetComponent<BeamEnemyDamager>();
        supportHandler = GetComponent<BeamSupportHandler>();
        myEnemyFinder = GetComponent<BeamEnemyFinder>();
    }

    private void Start()
    {
        BeamTileManager.SetOccupiedTiles();
    }

    public void MoveBeam(HexTile hexTile)
    {
        tile = hexTile;
        transform.position = tile.transform.position;
        onMove?.Invoke();
    }

    public void ResimulateParticles()
    {

    }

    public void AddSecondaryBeam(int ct, Transform beamTransform = null)
    {
        
        if (beamTransform == null) beamTransform = secBeamTransform;

        for (int i = 0; i < ct; i++)
        {

            GameObject b = Instantiate(secBeamPf, beamTransform);

            // The secondary prefab shares targets through this beam's enemy finder.
            var finder = b.GetComponent<SecondaryFinder>();
            finder.primaryFinder = myEnemyFinder;
        }

        // Even with a count of 0, this lays out the existing children again.
        SetBeamPositions(beamTransform, false);
    }

    public void SetBeamPositions(Transform beams, bool resetSupportHandlers = false, float beamDistance = 7.5f, int beamCountOverride = 0)
    {
        int ct;


        // An override above zero replaces the child count and must not exceed it, since GetChild
        // is called for indices 0 to ct−1. With no children the loop never runs.
        if (beamCountOverride > 0)
        {
            ct = beamCountOverride;
        } else
        {
            ct = beams.childCount;
        }

        // The first child sits at 20 degrees from local +Z toward +X, and each next one is 360/ct
        // further on. For 3 children at distance 7.5 the angles are 20, 140 and 260, and the first
        // lands at x ≈ 2.57, z ≈ 7.05.
        float ninety = 360f / ct;
        float max = 20;

        for (int i = 0; i < ct; i++)
        {
            float xPos = Mathf.Sin(max * Mathf.PI / 180) * beamDistance;
            float zPos = Mathf.Cos(max * Mathf.PI / 180) * beamDistance;

            beams.GetChild(i).transform.localPosition = new Vector3(xPos, 0, zPos);

            max += ninety;
        }
    }

    private void OnDestroy()
    {
        BeamTileManager.beams.Remove(this);
        // Recomputed after removal so this beam's footprint becomes free again.
        BeamTileManager.SetOccupiedTiles();
    }
}
