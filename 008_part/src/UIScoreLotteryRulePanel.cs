/*
 * Static wrapper that opens and hides the score lottery rule panel through UIManager by its fixed
 * name; the close button simply hides it.
 */
using UnityEngine;

public class UIScoreLotteryRulePanel : MonoBehaviour
{
    private const string Name = "UIScoreLotteryRulePanel";
    private static UIScoreLotteryRulePanel instance = null;
    
    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnClose()
    {
        Hide();
    }
}
