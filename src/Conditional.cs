/*
 * Base asset for per-enemy tests, compared against conditionType.
 */
using UnityEngine;

public abstract class Conditional : ScriptableObject
{
    public abstract bool ConditionFulfilled(Enemy enemy);
    public bool conditionType = true;

}
