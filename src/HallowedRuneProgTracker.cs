/*
 * Shows the saved hallowed rune count in whichever text fields are assigned, and hides an optional
 * object when the count is below 1. It refreshes at Start and on every modify event of the
 * progression manager's rune handler, and it unsubscribes on destroy.
 */
using TMPro;
using I2.Loc;
using UnityEngine;

public class HallowedRuneProgTracker : MonoBehaviour
{ 
    public TextMeshProUGUI runeCtTmpGui;
    public TextMeshPro runeCtTmp;
    public GameObject disableIf0;

    [SerializeField]
    private PlayerProgData refPlayerData;

    private void Start()
    {
        UpdateTracker();
        ProgressionManager.I.runeHandler.onModify += UpdateTracker; ;
    }

    public void UpdateTracker()
    {
        int runeAmount = PlayerProgLoader.LoadData(refPlayerData).hallowedRuneCount;
        if(runeCtTmp != null)
        {
            runeCtTmp.SetText($"{runeAmount}");
        }
        if(runeCtTmpGui != null)
        {
            runeCtTmpGui.SetText($"{runeAmount}");
        }
        if(disableIf0 != null)
        {
            // A count of 0, or any negative count, hides the object.
            if(runeAmount < 1)
            {
                disableIf0.SetActive(false);
            }
            else
            {
                disableIf0.SetActive(true);
            }
        }
        
    }

    private void OnDestroy()
    {
        ProgressionManager.I.runeHandler.onModify -= UpdateTracker; ;
    }
}
