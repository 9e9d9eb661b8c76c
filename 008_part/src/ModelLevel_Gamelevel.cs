/*
 * Level selection panel. A level button passes its id as a string to StartLevel, which records it
 * in ModelLevelManager and switches to the game scene.
 */
using UnityEngine;

/// <summary>
/// 选关界面
/// </summary>
public class ModelLevel_Gamelevel : MonoBehaviour
{
    public static ModelLevel_Gamelevel self;
    public const string Name = "ModelLevelGamelevelPanel";

    void Awake()
    {
        self = this;
    }

    public static void Show(bool fromGame)
    {
        UIManager.instance.ShowPanel(Name);
    }

    /// <summary>
    /// 选中一关开始游戏（关卡按钮）
    /// </summary>
    public void StartLevel(string levelId)
    {
        // int.Parse throws FormatException on a non-numeric id.
        ModelLevelManager.instance.CurLevelID = int.Parse(levelId);
        UIManager.instance.HidePanel(Name);
        LTUIInterface.instance.GotoGameScene();
    }
}
