/*
 * Challenge shrine that turns souls into gold each time a progress save begins. Initialization
 * sets gold to startingGold, spawns a gold tracker and four coin particle systems, and subscribes
 * HandleGoldGain to the save event after a ten-frame delay. HandleGoldGain stores the target total
 * in greedStatus, then AnimateGoldGain adds the gold over fixed updates with particles and a
 * looping sound. Loading a save restores gold from that status, and restarting restores
 * startingGold.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Shrine", menuName = "Challenge Shrines/Greed Shrine")]
public class GreedShrine : ModifierShrine
{
    public GameObject psObj;
    /// <summary>
    /// Filled by AddParticleSystems; AnimateGoldGain plays and stops every entry together.
    /// </summary>
    private List<ParticleSystem> coinPsList;



    public int startingGold;
    public float conversionPercentage;
    public Resource gold;
    public int goldPerFixedFrame;

    [SerializeField] private GameObject goldTracker;

    private GreedStatus greedStatus;

    public override void HandleInitialization(ChallengeShrine parentMono)
    {
        base.HandleInitialization(parentMono);

        gold.SetTo(startingGold);

        Instantiate(goldTracker, parentMono.transform);

        AddParticleSystems(parentMono.transform);

        //subscribe to after save
        parentMono.StartCoroutine(DelayedListenerSet());

        greedStatus = new GreedStatus();
    }

    public override void LoadSavedState()
    {
        base.LoadSavedState();

        ShrineStatus status = LoadShrineStatus();
        // The saved status must be a GreedStatus holding the total written by HandleGoldGain.
        greedStatus = status as GreedStatus;
        gold.SetTo(greedStatus.goldCount);

    }

    /// <summary>
    /// Only the gold resource is reset here; greedStatus keeps its last goldCount until the next
    /// conversion overwrites it.
    /// </summary>
    public override void HandleGameRestart()
    {
        base.HandleGameRestart();

        gold.SetTo(startingGold);
    }

    public override ShrineStatus GetShrineStatus()
    {
        return greedStatus;
    }

    private void AddParticleSystems(Transform parent)
    {
        List<ParticleSystem> psList = new List<ParticleSystem>();
        for (int i = 0; i < 4; i++)
        {
            // Expects scene objects with suffixes 0 to 3. Each one gets its own particle instance
            // parented under it.
            Transform psTransform = GameObject.Find($"Shrine of Greed Coin Ps {i}").transform;
            ParticleSystem psInst = Instantiate(psObj, psTransform).GetComponent<ParticleSystem>();
            psList.Add(psInst);
        }

        coinPsList = psList;
    }

    #region Gold Adding Stuff
    /// <summary>
    /// After a 0.35 s pause, adds g gold in chunks of DetermineGoldPerFrame(g) per fixed update and
    /// ends early once gold reaches total. Example: g = 3000 gives a chunk of 20, or 150 steps if
    /// goldPerFixedFrame is 20 or less.
    /// </summary>
    private IEnumerator AnimateGoldGain(int g,int total)
    {
        yield return new WaitForSeconds(0.35f);
        MasterAudio.PlaySound("Greed Coin Loop");
        WaitForFixedUpdate wait = new WaitForFixedUpdate();

        for (int i= 0;i < coinPsList.Count; i++)
        {
            coinPsList[i].Play();
        }

        int goldLeft = g;
        int goldPerFrame = DetermineGoldPerFrame(goldLeft);

        while(goldLeft > 0)
        {
            if (gold.Count >= total)
            {
                for (int i = 0; i < coinPsList.Count; i++)
                {
                    coinPsList[i].Stop();
                }
                MasterAudio.FadeOutAllOfSound("Greed Coin Loop", 3f);
                yield break;
            }

            // The clamp stops the last chunk from overshooting: with 25 left and a chunk of 20, it
            // adds 20, then 5.
            int toAdd = Mathf.Clamp(goldLeft, 0, goldPerFrame);
            goldLeft -= toAdd;
            gold.Add(toAdd);
            yield return wait;
        }
        for(int i = 0; i < coinPsList.Count; i++)
        {
            coinPsList[i].Stop();
        }
        MasterAudio.FadeOutAllOfSound("Greed Coin Loop", 3f);
    }

    private void HandleGoldGain()
    {
        // The cast truncates toward zero: conversionPercentage 0.1 with 57 souls gives 5.7, which
        // becomes 5 gold. Souls are read but not spent here.
        int goldToAdd = (int)(conversionPercentage * ResourceManager.I.souls.Count);
        int targetGoldPercentage = gold.Count + goldToAdd;

        // The target is stored before the animation starts, so a status read after this call
        // already holds the full total while gold is still counting up.
        greedStatus.goldCount = targetGoldPercentage;

        // Runs on WaveManager because a ScriptableObject cannot start coroutines itself.
        WaveManager.I.StartCoroutine(AnimateGoldGain(goldToAdd, targetGoldPercentage));
    }

    #endregion

    #region Utility

    /// <summary>
    /// Waits ten frames before subscribing; CheckpointLoader's level loader and progress saver must
    /// exist by then.
    /// </summary>
    private IEnumerator DelayedListenerSet()
    {
        for(int i = 0; i < 10; i++)
        {
            yield return null;
        }

        CheckpointLoader.I.levelLoader.progressSaver.onBeginSave += HandleGoldGain;


    }

    /// <summary>
    /// Spreads the amount over about 150 fixed steps, with goldPerFixedFrame as the floor. For
    /// example, 600 gold gives 4, which is raised to goldPerFixedFrame if that is larger.
    /// </summary>
    private int DetermineGoldPerFrame(int goldToAdd)
    {
        int i = Mathf.RoundToInt(goldToAdd / 150f);

        Debug.Log($"i is {i}");
        if (i < goldPerFixedFrame)
        {
            i = goldPerFixedFrame;
        }

        return i;
    }
    #endregion

    /// <summary>
    /// Unsubscribes from the save event so later saves do not call into a destroyed asset.
    /// </summary>
    private void OnDestroy()
    {
        CheckpointLoader.I.levelLoader.progressSaver.onBeginSave -= HandleGoldGain;
    }


}
