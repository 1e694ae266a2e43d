/*
 * Adds FindInChildren to Transform. It searches depth-first in pre-order, starting with the
 * transform itself, and returns the first match by name, or null if none is found.
 */
using UnityEngine;

public static class ExtensionMethods
{
    private static Transform _findInChildren(Transform trans, string name)
    {
        if (trans.name == name) return trans;

        for (int i = 0; i < trans.childCount; i++)
        {
            Transform found = _findInChildren(trans.GetChild(i), name);
            // Stopping on the first non-null result means an earlier sibling's subtree wins over
            // later siblings.
            if (found != null) return found;
        }

        return null;
    }

    public static Transform FindInChildren(this Transform trans, string name)
    {
        return _findInChildren(trans, name);
    }
}
