using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A class to generated lists of enemies that only persist for the adjustable static class time.
/// This class exists to avoid using one list of enemies for AoE aura conditions that overwrites itself
/// often and is sometimes set to null.
/// </summary>
public class AoeListPooler : MonoBehaviour
{
    public int initializeCt = 20;
    public static AoeListPooler I;
    List<List<Enemy>> lists;
    int listIndex = 0;


    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
    private void Start()
    {
        InitializeLists();
    }
    public void InitializeLists()
    {
        lists = new List<List<Enemy>>();
        // Always builds 20 lists regardless of initializeCt.
        for(int i = 0; i < 20; i++)
        {
            lists.Add(new List<Enemy>(100));
        }
    }
    /// <summary>
    /// Hands out the lists in rotation, so a list stays untouched only until the rotation comes
    /// back to it; the first call returns index 1.
    /// </summary>
    public List<Enemy> PickList()
    {
        listIndex++;
        if(listIndex == lists.Count)
        {
            listIndex = 0;
        }
        List<Enemy> list = lists[listIndex];
        // The list is cleared on pickup, so earlier holders of the same slot lose their contents.
        list.Clear();        
        return list;
    }
}
