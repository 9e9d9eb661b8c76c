// Stand-in for NGUI's EventDelegate, UIButtonColor and UIButton: a button fires its onClick delegates on the OnClick message.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            // Only a method with no parameters is found here, while NGUI's EventDelegate can also
            // fill a method's parameters.
            MethodInfo m = t.GetMethod(mMethodName, flags, null, System.Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mTarget, null); return true; }
        }
        Debug.LogError("EventDelegate: " + mTarget.GetType().Name + "." + mMethodName + "() not found");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del == null) continue;
            try { del.Execute(); }
            catch (System.Exception ex) { Debug.LogError((ex.InnerException ?? ex).ToString()); }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
            if (d != null && d.mCallback != null && d.mCallback.Equals(callback)) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }
}

public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>
/// There are no hover, pressed or disabled colors and no color tweening here; only the default
/// color is kept, on the button's own widget.
/// </summary>
public class UIButtonColor : UIWidgetContainer
{
    bool mInit;
    Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set
        {
            Init();
            mDefaultColor = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
        }
    }

    void Init()
    {
        if (mInit) return;
        mInit = true;
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) mDefaultColor = w.color;
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool mIsEnabled = true;
    string mNormalSprite;

    /// <summary>
    /// A plain flag in this stub; NGUI's UIButton reads and sets this through the enabled state of
    /// the button's collider.
    /// </summary>
    public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null) { UISprite s = GetComponent<UISprite>(); mNormalSprite = s != null ? s.spriteName : ""; }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite s = GetComponent<UISprite>();
            if (s != null) s.spriteName = value;
        }
    }

    void OnClick()
    {
        // UIButton.current is not set around these calls, unlike NGUI.
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
