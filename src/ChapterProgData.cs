/*
 * Asset holding a chapter's unlock flag, its ordered maps and how many maps open with it, saved
 * under saveFileKey; DeleteKey erases that saved entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName ="New Ch Prog Data", menuName = "Progression/Chapter Prog Data")]
public class ChapterProgData : ScriptableObject
{
    public string saveFileKey;
    public bool isUnlocked;
    public List<MapProgData> maps;

    public int initialMapCt;

    private void DeleteKey()
    {
        ES3.DeleteKey(saveFileKey);
    }
}
