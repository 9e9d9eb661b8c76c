/*
 * Fills the rule text from the current mode's config each time the panel is enabled, and hides
 * itself on close.
 */
using UnityEngine;

/// <summary>
/// 怪兽大乱斗规则说明
/// </summary>
public class MonsterModelAboutPanel : MonoBehaviour
{
    public const string Name = "MonsterModelAboutPanel";
    public UILabel contentLabel; //规则页面

    void OnEnable()
    {
        MonsterModelConfig config = MonsterTypeManager.instance.GetMonsterConfig();
        contentLabel.text = config.RuleIntroduction;
    }
    /// <summary>
    /// 关闭规则说明
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(MonsterModelAboutPanel.Name, false);
    }
}
