/*
 * Tracks which of the six tiles around the beam's centre this rotating child currently sits over.
 * Every quarter second it measures the angle from itself to the parent position. When that angle
 * passes the threshold stored for the current neighbour, it steps angleIndex one slot and updates
 * thisTile. The neighbour list and parent position refresh on Start and whenever the parent beam
 * raises onMove; with no parent beam, the enclosing HexTile is used as the centre.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeamSpiritFinder : MonoBehaviour
{
    WaitForSeconds waitTime;

    DivineBeam parentBeam;
    BeamSupportHandler supportHandler;
    BeamRotator rotator;
    Vector3 parentPos;

    public List<HexTile> tiles;

    HexTile thisTile;

    [SerializeField] int angleIndex;

    BeamRotator.Direction direction = BeamRotator.Direction.clockwise;

    /// <summary>
    /// Entry i is the threshold angle in degrees for tiles[i]. Both tables hold the same values,
    /// and InitializeAngleIndex selects the clockwise one.
    /// </summary>
    float[] anglesClockwise = { 90f, 150f, -150f, -90, -30, 30 };
    float[] anglesCounter = { 90f, 150f, -150, -90, -30, 30 };
    float[] arrayToCheck;
    public float angleTest;

    private void Awake()
    {
        parentBeam = transform.parent.GetComponentInParent<DivineBeam>();
        if (parentBeam != null) parentBeam.onMove += HandleBeamReposition;
        supportHandler = GetComponent<BeamSupportHandler>();
        rotator = GetComponentInParent<BeamRotator>();
    }

    private void Start()
    {
        waitTime = new WaitForSeconds(.25f);
        HandleBeamReposition();
        InitializeAngleIndex();
        StartCoroutine(CheckTilePlacement());
    }

    IEnumerator CheckTilePlacement()
    {
        while (true)
        {
            if (BeamHasPassed()) MoveTile();
            yield return waitTime;
        }
    }

    bool BeamHasPassed()
    {
        float angle = DetermineAngle();
        // Relies on InitializeAngleIndex having set angleIndex to a valid neighbour index.
        float arrayAngle = arrayToCheck[angleIndex];

        angleTest = angle;

        switch (direction)
        {
            case BeamRotator.Direction.counter:
                if (angleIndex == 1 && angle > 0)
                {
                    return false;
                }
                if (angle > arrayAngle) { return true; }
                break;
            case BeamRotator.Direction.clockwise:
                // Index 1's threshold of 150 sits next to Atan2's ±180 wrap. An angle that has
                // wrapped to −170 is below 150 but is treated as not yet passed, while 140 counts
                // as passed.
                if (angleIndex == 1 && angle < 0)
                {
                    return false;
                }
                if (angle < arrayAngle) { return true; }
                break;
            default:
                return false;
        }

        return false;
    }

    private void MoveTile()
    {
        switch (direction)
        {
            case BeamRotator.Direction.counter:
                angleIndex++;
                if (angleIndex > 5) angleIndex = 0;
                break;
            case BeamRotator.Direction.clockwise:
                // Clockwise steps down and wraps, so index 0 moves to 5.
                angleIndex--;
                if (angleIndex < 0) angleIndex = 5;
                break;
        }

        SetSupportHandler();
    }

    public void InitializeAngleIndex()
    {
        thisTile = HexTile.GetClosestTileFrom(transform.position, false, false);
        angleIndex = tiles.IndexOf(thisTile);
        // When the nearest tile is not a neighbour, the nearest neighbour by distance is used, so
        // angleIndex starts in range as long as the neighbour list is not empty.
        if (angleIndex < 0)
        {
            angleIndex = ClosestNeighbourIndex();
            thisTile = tiles[angleIndex];
        }
        arrayToCheck = anglesClockwise;
    }

    private int ClosestNeighbourIndex()
    {
        int best = 0;
        for (int i = 1; i < tiles.Count; i++)
        {
            // Squared distances give the same ordering as real distances; on a tie the lower index
            // is kept.
            if ((tiles[i].transform.position - transform.position).sqrMagnitude <
                (tiles[best].transform.position - transform.position).sqrMagnitude) best = i;
        }
        return best;
    }

    private void SetSupportHandler()
    {
        thisTile = tiles[angleIndex];
    }

    private float DetermineAngle()
    {
        // Atan2(dz, dx) is the direction from this object toward the parent, in degrees from −180
        // to 180, measured from +X toward +Z.
        return Mathf.Atan2((parentPos.z - transform.position.z), (parentPos.x - transform.position.x)) * Mathf.Rad2Deg;
    }

    private void HandleBeamReposition()
    {
        HexTile pTile;

        if (parentBeam != null)
        {
            parentPos = parentBeam.transform.position;
            pTile = parentBeam.tile;
        }
        else
        {
            pTile = GetComponentInParent<HexTile>();
            parentPos = pTile.transform.position;
        }

        // angleIndex is kept across moves and now indexes the new neighbour list.
        tiles = HexGrid.inst.Neighbours(pTile);
        SetSupportHandler();
    }

    private void OnDestroy()
    {
        if (parentBeam != null) parentBeam.onMove -= HandleBeamReposition;
    }
}
