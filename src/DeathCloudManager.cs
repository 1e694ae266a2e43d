/*
 * Singleton that tracks which enemies are inside death clouds and which trap handlers currently
 * have an active cloud.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeathCloudManager : MonoBehaviour
{
    /// <summary>
    /// Counts overlapping cloud applications per enemy. AddEnemy twice and then RemoveEnemy once
    /// leaves a count of 1, so the enemy still counts as inside a cloud; the entry is removed only
    /// when the count drops below 1.
    /// </summary>
    public Dictionary<Enemy, int> dict = new Dictionary<Enemy, int>(); //More solid to add value +*IF* death cloud stuff was changed we couldnt unstun someone stunned by multiple clouds

    HashSet<MushroomTrapHandler> activeClouds;
    public static DeathCloudManager I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        // The set is created in Start, so registering clouds works only after Start has run.
        activeClouds = new HashSet<MushroomTrapHandler>();
    }


    public void AddEnemy(Enemy e)
    {
        if (dict.ContainsKey(e))
        {
            dict[e]++;
        }
        else
        {
            dict.Add(e, 1);
        }
    }
    /// <summary>
    /// Removing an enemy that has no entry does nothing.
    /// </summary>
    public void RemoveEnemy(Enemy e)
    {
        if(dict.ContainsKey(e))
        {
            dict[e]--;
            if (dict[e] < 1)
            {
                dict.Remove(e);
            }    
            
        }
    }

    public void AddActiveCloud(MushroomTrapHandler trap)
    {
        activeClouds.Add(trap);
    }
    public void RemoveActiveCloud(MushroomTrapHandler trap) 
    { 
       activeClouds.Remove(trap); 
    }

    public bool IsThereADeathCloud()
    {
       return activeClouds.Count > 0;
    }
}
