/*
 * Tower modifier asset whose HandleTowerMod looks up a DivineBeamHandler on the tower and logs an
 * error if the tower has none.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Divine/Add Secondary Beam")]
public class AddSecBeam : TowerModifier
{
    public enum BeamLocation
    {
        MainBeam,
        Spirit
    }

    public int beamsToAdd = 1;
    public BeamLocation beamLocation;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var b = mono.GetComponent<DivineBeamHandler>();

        if(b == null)
        {
            Debug.LogError("Error! Attempting to add a divine modifier to a tower other than the divine tower");
        }
    }
}
