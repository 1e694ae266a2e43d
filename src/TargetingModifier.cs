/*
 * Empty base class that marks modifiers as targeting-related.
 */
using UnityEngine;

public abstract class TargetingModifier : Modifier
{
}
