/*
 * Sets a layer on an object and, recursively, on every descendant beneath it.
 */
using UnityEngine;

public class GameUtil
{
    public static void SetGameObjectLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform child in obj.transform)
        {
            SetGameObjectLayer(child.gameObject, layer);
        }
    }
}
