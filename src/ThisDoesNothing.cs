/*
 * Holds four DifficultySettings references assigned in the inspector; its private method only logs
 * a message.
 */
using UnityEngine;

public class ThisDoesNothing : MonoBehaviour
{
    public DifficultySettings imp;
    public DifficultySettings marauder;
    public DifficultySettings baron;
    public DifficultySettings diablo;

    private void DoNothing()
    {
        Debug.Log("Doing nothing]");
    }
}
