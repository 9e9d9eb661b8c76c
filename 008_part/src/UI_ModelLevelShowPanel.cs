/*
 * Fills the pre-level panel from message; Flush must run after message is set and requires a
 * non-null rewards list.
 */
using UnityEngine;

/// <summary>
/// 开始之前的关卡（面板ModelLevelShowPanel）：关卡的目标和奖励
/// </summary>
public class UI_ModelLevelShowPanel : MonoBehaviour
{
    public static UI_ModelLevelShowPanel instance;
    public ModelLevelShowMessage message;
    public UILabel targetLabel;
    public UILabel rewardLabel;

    void Awake()
    {
        instance = this;
    }

    public void Flush()
    {
        // E.g. level 3 with target 500 shows "第3关  目标: 500".
        targetLabel.text = "第" + message.levelId + "关  目标: " + message.targetPoint;
        string text = "";
        foreach (Item item in message.rewards)
        {
            text += item.name + "x" + item.Count + " ";
        }
        rewardLabel.text = text;
    }
}
