using System.Collections.Generic;
using UnityEngine;

// The UI root: opens the panels by name and keeps them.
// A panel "X" is the prefab Resources/UI/X.prefab; it is made once, under UIRoot, as "X(Clone)" (the name
// CheckPetUI and UIActivityEnter look for), and kept:
// showing it again re-activates the same object. ShowPanel is synchronous: the panel's Awake and OnEnable
// have run when it returns. The depth passed to ShowPanel orders the panels (GetTopPanel, GetTopPanelZ).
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
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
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
            prefab.SetActive(false);
            panel = (GameObject)Instantiate(prefab);
            panel.transform.SetParent(UIRoot, false);
            panels[name] = panel;
        }
        depths[name] = depth;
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
        if (panels.TryGetValue(name, out panel) && panel != null)
        {
            return panel;
        }
        return null;
    }

    // The shown panel with the highest depth; of equal depths, the last shown.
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
            if (panel != null && panel.activeSelf && (top == null || depths[name] >= depths[top]))
            {
                top = name;
            }
        }
        return top;
    }

    // Puts the widgets of t (and of its children when withChildren) at depth, as the tutorials raise a button over their mask.
    public static void SetDepth(int depth, Transform t, bool raise, bool withChildren)
    {
        UIWidget[] widgets = withChildren ? t.GetComponentsInChildren<UIWidget>(true) : t.GetComponents<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.depth = depth;
        }
    }

    public void CallPanelFunction(string panel, string method, object arg)
    {
        GetPanel(panel).SendMessage(method, arg);
    }

    // A toast: the label "AlertTip" under the root shows the message for AlertTipTime seconds.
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
        alertTipHideTime = Time.realtimeSinceStartup + AlertTipTime;
    }
}
