/*
 * Extends TowerStatus with the grid indices of a divine tower's beams and its beam count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DivineTowerStatus : TowerStatus
{
    public List<CubeIndex> beamIndeces = new List<CubeIndex>();
    public int beamCt;

    public void SetBeamIndex(DivineBeamHandler beamHandler)
    {
        // The list is cleared first so that repeated saves don't pile up old indices.
        beamIndeces.Clear();

        beamCt = beamHandler.beamCt;

        for(int i = 0; i < beamHandler.beams.Count; i++)
        {
            beamIndeces.Add(beamHandler.beams[i].tile.index);
        }
    }
}
