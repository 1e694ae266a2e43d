/*
 * Asset holding a spirit's unlock flag and three tier-four seal flags, saved under saveFileKey;
 * DeleteKey erases that saved entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Spirit Prog Data", menuName = "Progression/Spirit Prog Data")]
public class SpiritProgData : ScriptableObject
{
    public string saveFileKey;
    public bool isUnlocked;

    public bool t4LeftSealed;
    public bool t4MidSealed;
    public bool t4RightSealed;


    private void DeleteKey()
    {
        ES3.DeleteKey(saveFileKey);
    }
}
