/*
 * Defines the alignment choices used by the sprite-based labels, plus extension helpers for
 * clearing children, resetting transforms, toggling active state, fitting a UISprite into a square
 * and setting layers recursively.
 */
using UnityEngine;

public enum AlignmentType
{
    left,
    center,
    right
}
/// <summary>
/// 这里定义一个静态类
/// </summary>
public static class UI_TransformExtension
{
    /// <summary>
    /// 删除transform下所有子物体
    /// </summary>
    /// <param name="t"></param>
    public static void DeleteAllChild(this Transform t)
    {
        GameObject go;
        // Object.Destroy is deferred to the end of the frame, so childCount stays the same during
        // the loop and indexing by i reaches every child, and the children still exist until then.
        for (int i = 0; i < t.childCount; i++)
        {
            go = t.GetChild(i).gameObject;
            GameObject.Destroy(go);
        }
    }

    /// <summary>
    /// 重置transform坐标缩放角度
    /// </summary>
    /// <param name="t"></param>
    public static void ResetTransform(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
    public static void UIResetActive(this GameObject g, bool objectActive)
    {
        // Compares activeSelf, the object's own flag, not activeInHierarchy, so an object under an
        // inactive parent still counts as active here.
        if (g.activeSelf == objectActive)
        {
            return;
        }
        g.SetActive(objectActive);
    }
    /// <summary>
    /// Fits the sprite's longer side to scale while keeping the pixel-perfect aspect ratio. For 200
    /// x 100 and scale 50, the height becomes 100 / 200 * 50 = 25, giving 50 x 25. A square sprite
    /// takes the else branch and becomes scale x scale.
    /// </summary>
    public static void SetMaxScale(this UISprite s, int scale)
    {
        s.type = UISprite.Type.Simple;
        s.MakePixelPerfect();
        if (s.height < s.width)
        {
            int _height = (int)((float)s.height / s.width * scale);
            s.SetDimensions(scale, _height);
        }
        else
        {
            int _width = (int)((float)s.width / s.height * scale);
            s.SetDimensions(_width, scale);
        }
    }
    // 设置所有层次下子物体的layer值
    public static void SetRecursivelyLayer(this GameObject go, int layer)
    {
        go.layer = layer;
        if (go.transform.childCount == 0) return;
        // Recurses depth-first, so every descendant gets the layer.
        foreach (Transform child in go.transform)
        {
            SetRecursivelyLayer(child.gameObject, layer);
        }
    }
}
