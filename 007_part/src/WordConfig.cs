using UnityEngine;


/// <summary>
/// Holds string constants only. Of its members, only PLAYER_MODEL_RESOURCE_PATH is computed.
/// </summary>
public class WordConfig  {
    /// <summary>
    /// 复活失败时显示文字
    /// </summary>
	public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";

    /// <summary>
    /// 复活失败时显示文字
    /// </summary>
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";

    /// <summary>
    /// GameRunUI饼干
    /// </summary>
    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "binggan";

    /// <summary>
    /// GameRunUI汉堡
    /// </summary>
    public const string GAMERUNUI_HANBAO_SPRITENAME = "hanbao";

    /// <summary>
    /// GameRunUI雪糕
    /// </summary>
    public const string GAMERUNUI_XUEGAO_SPRITENAME = "xuegao";

    /// <summary>
    /// 宠物模型的资源路径，一定是In Resource下的模型
    /// </summary>
    public const string PET_MODEL_RESOURCE_PATH = "Players/Pets/Pet_";

    /// <summary>
    /// 滑板模型的资源路径，一定是In Resource下的模型
    /// </summary>
    public const string SKAKEBOARD_MODEL_RESOURCE_PATH = "Players/Skateboard/Skateboard_";

    /// <summary>
    /// 车模型的资源路径，一定是In Resource下的模型
    /// </summary>
    public const string DRIVER_MODEL_RESOURCE_PATH = "Players/Driver/Driver_";

    /// <summary>
    /// NPC模型的资源路径，一定是In Resource下的模型
    /// </summary>
    public const string NPC_MODEL_RESOURCE_PATH = "Npc/Npc_";

    /// <summary>
    /// 角色模型的资源路径，一定是In Resource下的模型
    /// </summary>
    public static string PLAYER_MODEL_RESOURCE_PATH { 
        // Evaluated on every read, so the prefix follows IsWeaponShow at call time, not at
        // startup.
        get {
            // Without a ProjectControl instance, this falls back to the Players/Player_ prefix.
            if (ProjectControl.instance != null)
            {
                if (ProjectControl.instance.IsWeaponShow) return "ATMWeaponPrefab/Player_";
                else return "Players/Player_";
            }
            else return "Players/Player_";
        } 
    }

}
