/*
 * Tracks a sequence of element inputs during a tutorial. When the full sequence in steps is
 * entered in order, it spawns the skip prompt under canvasTransform. Outside tutorials, every
 * method returns at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialSkipSetup : MonoBehaviour
{
    public GameObject skipperPrefab;
    public List<ElementType> steps = new List<ElementType>();
    public Transform canvasTransform;

    private void Start()
    {
        if (!TutorialDirector.I.isTutorial) return;
        ResetSkip();
    }

    void CreatePrefab()
    {
        if (!TutorialDirector.I.isTutorial) return;
        GameObject g = Instantiate(skipperPrefab, canvasTransform);
    }

    /// <summary>
    /// The index of the next expected step in steps.
    /// </summary>
    int i = 0;
    void ResetSkip()
    {
        if (!TutorialDirector.I.isTutorial) return;
        i = 0;
    }

    public void IncrementElement(int e)
    {
        if (!TutorialDirector.I.isTutorial) return;
        // A wrong element resets progress to the start and does not count as a new first step.
        // With steps Fire, Wind, the input Fire, Fire, Wind does not match, while Fire, Wind does.
        if(e != (int)steps[i])
        {
            ResetSkip();
            return;
        }
        i++;
        if(i == steps.Count)
        {
            // After a full match, the prompt spawns and progress resets, so entering the sequence
            // again spawns another prompt.
            CreatePrefab();
            ResetSkip();
        }
    }
}
