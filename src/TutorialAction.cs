/*
 * An abstract ScriptableObject base for tutorial step assets. The director runs its setupActions,
 * and each segment runs its start and end actions, by calling DoAction.
 */
using UnityEngine;

public abstract class TutorialAction : ScriptableObject
{
    public abstract void DoAction();
}
