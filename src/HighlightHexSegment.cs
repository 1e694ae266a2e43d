/*
 * A tutorial segment variant that adds only one world position field, hexPos, to TutorialSegment.
 */
using UnityEngine;

public class HighlightHexSegment : TutorialSegment
{
    public Vector3 hexPos;
}
