/*
 * Registers itself as the shared instance in Awake; ResetValue blanks the progress label.
 */
using UnityEngine;

/// <summary>
/// 关卡模式一局的HUD（面板ModelLevelGamePanel）：关卡的目标和进度
/// </summary>
public class UI_ModelLevelGamePanel : MonoBehaviour
{
    public static UI_ModelLevelGamePanel instance;
    public UILabel progressLabel;

    void Awake()
    {
        instance = this;
    }

    public void ResetValue()
    {
        progressLabel.text = "";
    }
}
