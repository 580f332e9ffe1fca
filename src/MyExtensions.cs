/*
 * Climbs parent links recursively and returns the topmost transform of the hierarchy.
 */
using UnityEngine;

public static class MyExtensions
{
    public static Transform GetPerent(this Transform tr)
    {
        if (tr.parent == null)
            return tr;

        return GetPerent(tr.parent);
    }
}
