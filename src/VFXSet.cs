/*
 * Asset that groups the three effects used at the start, during and at the end.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New VFX Set", menuName = "VFX Set")]
public class VFXSet : ScriptableObject
{
    public VFX startVFX;
    public VFX whileVFX;
    public VFX endVFX;
}
