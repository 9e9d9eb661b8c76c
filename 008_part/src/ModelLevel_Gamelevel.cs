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
}
