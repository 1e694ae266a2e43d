using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif // UNITY_EDITOR

public class RenderCubemapWizard
#if UNITY_EDITOR
    : ScriptableWizard
#endif // UNITY_EDITOR
{
}
