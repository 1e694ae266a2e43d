/*
 * Asset data for a gatling upgrade: flags and replacements for the max-speed effect object, its
 * element, and the muzzle flash.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Model Upgrade", menuName = "Model Upgrade/Gatling")]
public class GatlingModelUpgrade : ModelUpgrade{
    [Space]
    public bool changeMaxSpeedVfx;
    public bool setMaxHellemental;
    public GameObject newMaxVfx;
    public ElementType element;

    [Space]
    public bool changeMuzzleFlash;
    public GameObject newMuzzle;
}
