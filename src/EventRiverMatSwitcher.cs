using UnityEngine;
using SplineMesh;

/// <summary>
/// Swaps the spline river's material between its normal and event versions, then turns the river's
/// object off and on again, which reruns its disable and enable callbacks.
/// </summary>
public class EventRiverMatSwitcher : EventSwitcher
{
    public SplineMeshTiling riverSpline;
    public Material normalMat;
    public Material eventMat;

    protected override void SetEvent()
    {
        riverSpline.material = eventMat;

        riverSpline.gameObject.SetActive(false);
        riverSpline.gameObject.SetActive(true);
    }

    protected override void SetNormal()
    {
        riverSpline.material = normalMat;

        riverSpline.gameObject.SetActive(false);
        riverSpline.gameObject.SetActive(true);
    }

}
