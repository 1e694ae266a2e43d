/*
 * Asset data for a laser upgrade: flags for beam, extra hit, muzzle, ramp effect and bracer
 * material changes, together with the objects, name and materials those changes use.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Model Upgrade", menuName = "Model Upgrade/Laser")]
public class LaserModelUpgrade : ModelUpgrade{
    public bool changeLaserBeam;
    public bool addLaserHit;
    public bool removeLaserHit;
    public bool changeLaserMuzzle;
    public bool addRampVfx;

    public GameObject newBeamObj;
    public GameObject newHitObj;
    public string hitToRemoveName;
    public GameObject newMuzzle;
    public GameObject rampVfx;

    public bool changeBracerMat;
    public Material[] bracerMats;
}
