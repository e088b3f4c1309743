/*
 * Stand-in for NGUI's NGUITools: the two helpers the game calls.
 */
using UnityEngine;

public static class NGUITools
{
    /* Sets the layer of the object and of everything under it. */
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    /* The first component of type T on the object or on one of its parents. */
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null)
            {
                return c;
            }
        }
        return null;
    }
}
