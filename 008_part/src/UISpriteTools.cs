/*
 * Provides a static quality-to-sprite lookup that returns null for every input.
 */
using UnityEngine;

public class UISpriteTools {

    public static string GetQualitySprite(int quality)
    {
        return null;
    }
}
