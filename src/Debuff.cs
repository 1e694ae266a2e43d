/*
 * This empty abstract Buff subtype is the base for the debuff assets here.
 */
using UnityEngine;

public abstract class Debuff : Buff
{
}
