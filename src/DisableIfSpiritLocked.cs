using UnityEngine;

public class DisableIfSpiritLocked : MonoBehaviour
{
    [SerializeField]
    private SpiritProgData myProgData;
    [SerializeField]
    private GameObject toDisable;

    private void Start()
    {
        myProgData = SpiritProgLoader.LoadData(myProgData);
        CheckIfSpiritIsLocked();
    }

    /// <summary>
    /// Debug builds leave the object's state unchanged.
    /// </summary>
    void CheckIfSpiritIsLocked()
    {
        // On debug builds, always show the spirits
        if (Debug.isDebugBuild) { return; }

        // Falls back to this component's own GameObject when toDisable is not set.
        GameObject objectToDisable = gameObject;
        if (toDisable != null)
        {
            objectToDisable = toDisable;
        }

        // When spirit is locked, set self to false
        objectToDisable.SetActive(myProgData.isUnlocked);
    }
}
