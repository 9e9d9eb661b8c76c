/*
 * Opens, hides and ranks UI panels that are loaded by name from Resources under "UI/". Each panel
 * is created once under the root and cached in panels; depths keeps the depth it was last shown
 * with and showOrder the order of showing, and these two decide which active panel is top. Hiding
 * only deactivates unless destroy is set, which removes the panel from all three collections. A
 * single floating tip label is created on demand and hidden by Update once its time has passed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI根节点：按名称打开面板并保留它们。
/// 面板"X"是预设Resources/UI/X.prefab；只创建一次，放在UIRoot下，名为"X(Clone)"（CheckPetUI和
/// UIActivityEnter查找的就是这个名称），并保留：
/// 再次显示时重新激活同一个对象。ShowPanel是同步的：返回时面板的Awake和OnEnable
/// 已经执行。传给ShowPanel的depth决定面板的顺序（GetTopPanel、GetTopPanelZ）。
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public const string PanelFolder = "UI/";
    public const float AlertTipTime = 2f;

    public Transform UIRoot;

    Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    Dictionary<string, int> depths = new Dictionary<string, int>();
    List<string> showOrder = new List<string>();
    UILabel alertTip;
    float alertTipHideTime;

    void Awake()
    {
        instance = this;
        UIRoot = transform;
        // Keeps the root, and every panel parented under it, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // Uses real time, so the tip still disappears while Time.timeScale is 0; e.g. shown at
        // 10.0s, it hides on the first frame at or after 12.0s.
        if (alertTip != null && alertTip.gameObject.activeSelf && Time.realtimeSinceStartup >= alertTipHideTime)
        {
            alertTip.gameObject.SetActive(false);
        }
    }

    public void ShowPanel(string name, int depth = 0)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
        {
            GameObject prefab = Resources.Load(PanelFolder + name, typeof(GameObject)) as GameObject;
            // The clone starts inactive, so its Awake and OnEnable run only at the SetActive(true)
            // below, after it is parented and registered.
            prefab.SetActive(false);
            panel = (GameObject)Instantiate(prefab);
            panel.transform.SetParent(UIRoot, false);
            panels[name] = panel;
        }
        depths[name] = depth;
        // Remove then Add keeps each name once, with the latest shown last; TopPanelName relies on
        // this to break depth ties.
        showOrder.Remove(name);
        showOrder.Add(name);
        panel.SetActive(true);
    }

    public void HidePanel(string name, bool destroy = false)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
        {
            return;
        }
        if (destroy)
        {
            panels.Remove(name);
            depths.Remove(name);
            showOrder.Remove(name);
            Destroy(panel);
        }
        else
        {
            panel.SetActive(false);
        }
    }

    public GameObject GetPanel(string name)
    {
        GameObject panel;
        // A destroyed Unity object compares equal to null, so a stale entry yields null and
        // ShowPanel creates the panel again.
        if (panels.TryGetValue(name, out panel) && panel != null)
        {
            return panel;
        }
        return null;
    }

    /// <summary>
    /// 显示中的depth最高的面板；depth相同时取最后显示的
    /// </summary>
    public GameObject GetTopPanel()
    {
        string top = TopPanelName();
        return top == null ? null : panels[top];
    }

    public int GetTopPanelZ()
    {
        string top = TopPanelName();
        return top == null ? 0 : depths[top];
    }

    string TopPanelName()
    {
        string top = null;
        foreach (string name in showOrder)
        {
            GameObject panel = GetPanel(name);
            // Hidden panels are skipped; >= lets a later-shown panel win a tie, e.g. A then B both
            // at 100 gives B.
            if (panel != null && panel.activeSelf && (top == null || depths[name] >= depths[top]))
            {
                top = name;
            }
        }
        return top;
    }

    /// <summary>
    /// 把t（withChildren时连同子节点）的控件设为depth，新手引导就这样把按钮提到遮罩之上
    /// </summary>
    public static void SetDepth(int depth, Transform t, bool raise, bool withChildren)
    {
        // The true argument includes inactive descendants.
        UIWidget[] widgets = withChildren ? t.GetComponentsInChildren<UIWidget>(true) : t.GetComponents<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.depth = depth;
        }
    }

    public void CallPanelFunction(string panel, string method, object arg)
    {
        // The panel must already exist, because GetPanel returns null otherwise.
        GetPanel(panel).SendMessage(method, arg);
    }

    /// <summary>
    /// 浮动提示：根节点下的标签"AlertTip"显示消息AlertTipTime秒
    /// </summary>
    public void showAlertTip(string message)
    {
        if (alertTip == null)
        {
            GameObject go = new GameObject("AlertTip");
            go.transform.SetParent(UIRoot, false);
            alertTip = go.AddComponent<UILabel>();
        }
        alertTip.text = message;
        alertTip.gameObject.SetActive(true);
        // Each call restarts the timer, so a new message stays the full AlertTipTime.
        alertTipHideTime = Time.realtimeSinceStartup + AlertTipTime;
    }
}
