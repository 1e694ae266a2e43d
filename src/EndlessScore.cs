/// <summary>
/// Records an endless-mode best as a stage and wave pair, compares two such pairs, and looks up the
/// stored best. When a challenge is running the best comes from that challenge's save data;
/// otherwise it comes from the selected map's dictionary, under a key derived from the chosen
/// difficulty.
/// </summary>
[System.Serializable]
public class EndlessScore
{
    public int stage;
    public int wave;

    public bool IsGreaterThan(EndlessScore comp)
    {
        // A null comp counts as beaten, and equal scores give false; stage 3 wave 5 beats stage 3
        // wave 4.
        if (comp == null || comp.stage < stage || (comp.stage == stage && comp.wave < wave))
        {
            return true;
        }

        return false;
    }

    public static EndlessScore GetCurrentHighScore()
    {
        if(ChallengeManager.I.isChallenge)
        {
            return ChallengeManager.I.shrine.myChallenge.saveData.endlessScore;
        }

        MapProgData map = ProgressionManager.I.mapCompletionHandler.selectedMap;
        if (map == null)
        { return null; }

        var dict = map.endlessScoreDict;
        int key = EndlessScoreKey();
        if (dict.ContainsKey(key))
        {
            return dict[key];
        }
        return null;
    }

    public static int EndlessScoreKey()
    {
        // The base settings map to -3, -2 and -1, so their keys never collide with modifier counts
        // of zero or more.
        switch(DifficultyManager.I.selectedSettings.difficultyType)
        {
            case DifficultyType.Imp:
                return -3;
            case DifficultyType.Marauder:
                return -2;
            case DifficultyType.Baron:
                return -1;
            case DifficultyType.Diablo:
                return DifficultyManager.I.selectedDifficultyMods.Count;
            default:
                return DifficultyManager.I.selectedDifficultyMods.Count;
        }
    }
}
