// Stand-in for NGUI's containers and controls (UIGrid, UIProgressBar, UISlider, UIScrollView, SpringPanel, UIAnchor, UIInput, UICamera, RealTime).
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public bool repositionNow { set { if (value) enabled = true; } }

    void Start() { Reposition(); enabled = false; }

    void Update() { Reposition(); enabled = false; }

    public void Reposition()
    {
        int x = 0, y = 0;
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            float z = c.localPosition.z;
            c.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    float mValue = 1f;

    /// <summary>
    /// Only the clamped number is kept; NGUI's bar also redraws its foreground and fires onChange.
    /// </summary>
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

/// <summary>
/// An empty body: no dragging, momentum or bounds in this stub.
/// </summary>
public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        float delta = Mathf.Min(RealTime.deltaTime, 1f);
        int ms = Mathf.RoundToInt(delta * 1000f);
        float f = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, f);
        if ((after - target).sqrMagnitude < 0.01f) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector2 cr = panel.clipOffset;
            cr.x -= after.x - before.x;
            cr.y -= after.y - before.y;
            panel.clipOffset = cr;
        }
    }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset = Vector2.zero;
}

public class UIInput : MonoBehaviour
{
    string mValue = "";

    /// <summary>
    /// A null value becomes empty, with no validation, character limit or onChange as in NGUI's
    /// UIInput.
    /// </summary>
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Awake()
    {
        if (currentCamera == null) currentCamera = GetComponent<Camera>();
    }
}

public class RealTime : MonoBehaviour
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
