/*
 * Shrine status that saves a single gold count.
 */
using UnityEngine;

public class GreedStatus : ShrineStatus
{
    public int goldCount;
}
