/*
 * Shows a tracker's total and last-wave damage in two text fields, refreshing about every 0.1 s
 * while a tracker is set and the object is active.
 */
using UnityEngine;
using TMPro;
public class TowerDamageTrackerUI : MonoBehaviour
{
    public TextMeshProUGUI totalTmp, lastTmp;

    TowerDamageTracker myTracker;

    float f;
    private void Update()
    {
        f += Time.deltaTime;
        if(f > .1f)
        {
            UpdateTmp();
            // Subtracting instead of resetting keeps the remainder, so 0.13 leaves 0.03 and the
            // interval doesn't drift.
            f -= .1f;
        }
    }

    public void SetTracker(TowerDamageTracker tracker)
    {
        myTracker = tracker;
        UpdateTmp();
    }
    public void RemoveTracker()
    {
        myTracker = null;
    }

    public void UpdateTmp()
    {
        if(myTracker == null) { return; }
        if(gameObject.activeSelf == false) { return; }
        totalTmp.SetText(myTracker.TotalDamageString);
        lastTmp.SetText(myTracker.PrevDamageString);
    }



}
