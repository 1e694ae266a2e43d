/*
 * Shows the angle arrow only while the tower's current targeting mode is angled. It refreshes the
 * arrow on tile selection, mode cycling and range changes, and hides it on deselection.
 */
using UnityEngine;

public class SniperAngleDisplayer : MonoBehaviour
{
    public SniperTargetingHandler targetingHandler;

    public RangeGroup ranGroup;
    public GameObject targeterArrow;

    public BuildingTile myBuildingTile;

    public Material arrowMat;

    private void Start()
    {
        myBuildingTile.onSelected += DisplayArrow;
        myBuildingTile.onDeselected += HideArrow;
        targetingHandler.onModeCycled += DisplayArrow;
        ranGroup.onModifierChange += DisplayArrow;
    }

    void DisplayArrow()
    {
        if(!(targetingHandler.modes[targetingHandler.modeIndex] is AngledTargetingMode))
        {
            targeterArrow.SetActive(false);
            return;
        }
        targeterArrow.SetActive(true);

        // For example, a final range of 1 gives -0.4 times 3, which is -1.2. The offset is written
        // to a shared material, so every renderer using it changes.
        float newOffset = -0.4f * ((1 + (2 * ranGroup.finalValue)));

        arrowMat.mainTextureOffset = new Vector2(-19.3f, newOffset);
    }

    void HideArrow()
    {
        targeterArrow.SetActive(false);
    }

    private void OnDestroy()
    {
        myBuildingTile.onSelected -= DisplayArrow;
        myBuildingTile.onDeselected -= HideArrow;
        targetingHandler.onModeCycled -= DisplayArrow;
        ranGroup.onModifierChange -= DisplayArrow;
    }

}
