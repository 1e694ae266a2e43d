/*
 * Single persistent holder, reached through I, for the progression handlers; a later copy destroys
 * itself, and the first survives scene loads.
 */
using UnityEngine;

public class ProgressionManager : MonoBehaviour
{

    public static ProgressionManager I;
    public HallowedRuneHandler runeHandler;
    public SpiritUnlocker spiritUnlocker;
    public PlayerExpHandler expHandler;
    public MapCompletionHandler mapCompletionHandler;
    public ChallengeCompletionHandler challengeCompletionHandler;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);
    }
}
